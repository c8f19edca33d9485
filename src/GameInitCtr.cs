/*
 * Runs game startup. Awake starts the font check and the server-list download as coroutines, and
 * Start runs Init. Init plays the intro movie, loads fonts and config, and calls App.Init. It then
 * waits for the SDK, the object pool and the server list before setting the static init flag.
 * Because the coroutines share App.dynamicFont and serverlistGot, init becomes true only after the
 * list arrives. A failed download shows an alert and schedules an automatic exit instead. The
 * static instance lets the static AutoQuit start a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Logic;

public class GameInitCtr : MonoBehaviour
{
    static GameInitCtr instance = null;
    public static bool init;
    public bool serverlistGot;
    void Awake()
    {
        Scheduler.Add("游戏初始化开始");
        instance = this;
        StartCoroutine(CheckFont());
        StartCoroutine(LoadServerList());
    }

    void Start()
    {
        StartCoroutine(Init());
    }

    IEnumerator CheckFont()
    {
        Scheduler.Add("开始确认本机使用的字体");
        App.dynamicFont = false;
        string device = SystemInfo.deviceModel;
        // Spaces in the model name become underscores before the name goes into the query string.
        device = device.Replace(" ", "_");
        WWW www = new WWW("http://res.nssg.wellevel.example/font.php?device=" + device);
        while (!www.isDone)
        {
            yield return null;
        }
        if (string.IsNullOrEmpty(www.error))
        {
            App.dynamicFont = www.text == "0";
        }
        if (App.dynamicFont)
        {
            FontSwitchCtr.SwitchFont();
        }
        Scheduler.Add("字体确认完毕");
    }

    /// <summary>
    /// 游戏游戏一些初始化
    /// </summary>
    /// <returns></returns>
    IEnumerator Init()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Handheld.PlayFullScreenMovie("cg_480.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
        yield return new WaitForSeconds(0.5f);

        //播放加载界面
        ClientLogUtil.Log(101);

        Scheduler.Add("开始加载字体");
        App.artFont = (Resources.Load("font/artfont") as GameObject).GetComponent<UIFont>();
        FontSwitchCtr.SwitchFont();
        yield return null;
        yield return null;
        Scheduler.Add("字体加载结束");

        ClientLogUtil.Log(102);

        Scheduler.Add("开始加载配置");
        GameObject p = ResourceLoader<GameObject, DefaultParser>.RawObject("etc/GameConfig");
        Instantiate(p);
        Scheduler.Add("加载配置完成");

        ClientLogUtil.Log(103);
        Scheduler.Add("内置资源初始化开始");
        BuiltinResourceM.Init();
        ClientLogUtil.Log(104);

        Scheduler.Add("App初始化开始");
        App.Init();
        Scheduler.Add("App初始化完成");

        // Returns at once unless is3rd; otherwise it waits until Sdk3rd has created its instance
        // and that instance's bInit is true.
        yield return StartCoroutine(LoadSDK());

        while (!App.IsInit)
        {
            yield return null;
        }

        // The pool is initialised only after Pool.instance has been assigned.
        while (Pool.instance == null)
        {
            yield return null;
        }
        Pool.Init();
        // If the download failed, serverlistGot stays false and this coroutine waits here until
        // AutoQuit exits the app.
        while (!serverlistGot)
        {
            yield return null;
        }
        Scheduler.Add("服务器列表获取完毕");
        ClientLogUtil.Log(105);

        init = true;
        Scheduler.Add("游戏初始化全部完成");
        ADSupport.ActivateAD("init",string.Empty,string.Empty,string.Empty);
    }

    IEnumerator LoadServerList()
    {
        Scheduler.Add("开始获取服务器列表");
        // The app version goes into the query string of the list request.
        WWW www = new WWW(string.Format("{0}?ver={1}", GameSetting.ServerlistFilePath,App.ver));
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
			PhoneTool.OnLogin(L.GameInitCtr_1);
            App.alart.Show(L.GameInitCtr_2);
            // The timeout is passed to WaitForMSeconds; in SDK3rd, WaitForMSeconds(3000) is
            // described as 3 seconds.
            AutoQuit(5000f);
            yield break;
        }
        Debug.Log("服务器列表获取成功："+www.text);
        ServerListM.Set(www.text);
        serverlistGot= true;
    }

    IEnumerator LoadSDK()
    {
        if (SdkBase.is3rd)
        {
            while (!Sdk3rd.isLoad)
            {
                yield return null;
            }
        }
    }
    IEnumerator _AutoQuit(float timeout)
    {
        yield return new WaitForMSeconds(timeout);
        App.Exit();
    }

    /// <summary>
    /// Uses instance, which Awake assigns; if no GameInitCtr has woken, this throws.
    /// </summary>
    public static void AutoQuit(float timeout)
    {
        Coroutine.DispatchService(instance._AutoQuit(timeout));
    }
}
