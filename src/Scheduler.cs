/*
 * A persistent driver object. Each frame it pumps the network connectors and the message queue
 * once App is initialised, then timers and coroutines. Any exception is logged so that one failure
 * does not stop later frames. It also sets up the ad and tracking hooks at startup, offers Call
 * for exception-safe delegates, and sets the time scale from resize.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Logic;

/// <summary>
/// 调度器，负责切换场景逻辑，关闭连接，资源清理等操作的时机选择
/// </summary>
public class Scheduler : MonoBehaviour
{
    static List<string> logs = new List<string>();
    public bool resize = false;
    // Use this for initialization
    void Awake()
    {
		DontDestroyOnLoad (gameObject);
        Appsflyer.Init("YOUR_APPSFLYER_KEY");
        Chartboost.Init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
    }

    void Start()
    {
        Appsflyer.SendTracking();
        Chartboost.Start();
    }

    // Update is called once per frame
    void Update()
    {
        try
        {
            // The connectors and MsgM run only after App.Init completes, while Timer and Coroutine
            // run from the first frame, before that.
            if (App.IsInit)
            {
                Communicate.AAAConnector.Update(Time.deltaTime);
                Communicate.GSConnector.Update(Time.deltaTime);
                MsgM.Update();
            }
            // If any update throws, the remaining updates are skipped for this frame only.
            Timer.Update();
            Coroutine.Update();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
        // With resize set, game time runs 20 times faster than normal.
        if (resize)
        {
            Time.timeScale = 20f;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }


    public delegate void SafeCallFunc();
    /// <summary>
    /// An exception thrown by f is logged and swallowed, so the caller carries on.
    /// </summary>
    public static void Call(SafeCallFunc f)
    {
        try
        {
            f();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    public void didReceiveMemoryWarning(string para)
    {
    }

    public static void Add(string content, params object[] args)
    {
    }

    /// <summary>
    /// Writes the collected lines between start and end markers, then clears them.
    /// </summary>
    public static void Print()
    {
        Debug.LogWarning("===============start");
        foreach (string s in logs)
        {
            Debug.LogWarning(s);
        }
        logs.Clear();
        Debug.LogWarning("===============end");
    }
}
