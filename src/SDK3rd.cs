using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Logic;
using Logic.LPC;
using System;
using Client;

public class Appsflyer
{
    static AndroidJavaClass agent;
    static string JAVA_CLASS = "com.wellevel.www.Wellevel";

    public static void Init(string key)
    {
    }

    public static void SendTracking()
    {
    }

    public static void SendTrackingWithEvent(string e, string v)
    {
    }
}

/// <summary>
/// 第三方平台SDK类
/// 采用接口方式处理，这样也方便第三方人员根据自己SDK的功能来实现这些功能
/// 同时为了app端代码的通用性，可以一套代码满足不同SDK的调用
/// </summary>
public class Sdk3rd : MonoBehaviour
{
    public static SdkBase instance;

    public static bool isLoad
    {
        get
        {
            if (instance == null)
            {
                return false;
            }
            return instance.bInit;
        }
    }


    void Awake()
    {
        DontDestroyOnLoad(gameObject);
		instance = gameObject.AddComponent<SDKDOWNJOY>();
    }
}

/// <summary>
/// 所有第三方SDK的子类都必须继承此基类，
/// 这样才可以写成一套代码供全部SDK使用
/// </summary>
public abstract class SdkBase : MonoBehaviour
{
    /// <summary>
    /// 返回某个SDK的平台名字
    /// 约定：平台名在app中必须是唯一的！
    /// </summary>
    /// <returns>The platform.</returns>
	public abstract string Platform();
    [NonSerialized]
    public string token = string.Empty;

    [NonSerialized]
    public string userId = string.Empty;

    [NonSerialized]
    public string account = string.Empty;

    [NonSerialized]
    public string password = string.Empty;

    //用于存储从第三方平台获取到的各种其它信息
    public Dictionary<string, string> loginInfos =  new Dictionary<string, string>();

    #region 第三方SDK接口定义
    //SDK初始化函数
    private bool _bInit = true;

    public virtual bool bInit
    {
        get { return _bInit; }
        set { _bInit = value; }
    }

    public virtual void Init()
    {
        try
        {
            if (config != null && config.ContainsKey("td_key") && config.ContainsKey("td_channel"))
            {
#if !UNITY_IPHONE || RELEASE
                TalkingDataGA.OnStart(config["td_key"], config["td_channel"]);
#endif
            }
        }
        catch { }
    }

    //查询是否已经登录，通过userId判断，userId在登录时被赋值
    //如果没有在Login时适用连接服务器的功能，则在此函数中要进行帐号服务器连接处理
    public virtual bool IsLogin()
    {
        if (!bInit)
        {
            return false;
        }
        return !string.IsNullOrEmpty(token);
    }

    //登录方法，将调用3rdPlatform的接口进行登录
    public virtual void Login()
    {
        if (!bInit)
        {
            return;
        }
        token = string.Empty;
        userId = string.Empty;
        account = string.Empty;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("login");
    }

    //再次登录方法，将调用3rdPlatform的接口进行登录
    public virtual void Relogin()
    {
        if (!bInit)
        {
            return;
        }
        token = string.Empty;
        userId = string.Empty;
        account = string.Empty;
    }
    //登出方法
    public virtual void Logout()
    {
    }
    //游戏内充值接口，将会调用3rdPlatform的接口进行充值操作
    //amount：需要充值的人民币额度（元角分都有）
    public virtual bool Charge(int amount)
    {
        if (!ME.isInGame)//如果不在游戏内，则不让用户充值
        {
            return false;
        }
        return true;
    }

    //进入某3rdPlatform的游戏平台，具体描述跟UC解释是一样的
    //其它平台如果提供类似功能，也要做相应的转换
    public virtual void EnterPlatform()
    {
    }

    //是否有用户中心
    public virtual bool HasUserCenter()
    {
        return false;
    }
    #endregion

    #region 通用的一些处理方法
    /// <summary>
    /// 获取所有帐号服务器的扩展参数，这个可以根据每例不同平台情况而定义
    /// </summary>
    /// <returns>The extra.</returns>
    protected virtual LPCValue GetExtra()
    {
        return Operation.PackArgs(
            "client", Login3rdUI.Platform,
            "token", token,
            "3rdplatform", Platform()
        );
    }

    /// <summary>
    /// 获取向登录服务器发送登录帐号的字符串
    /// </summary>
    /// <returns>The send account.</returns>
    protected virtual string GetSendAccount()
    {
        return userId;
    }

    /// <summary>
    /// 调用3rd平台的登录界面，完成后，连接服务器
    /// </summary>
    public virtual void Connect(GameObject button, bool relogin = false)
    {
        Coroutine.DispatchService(_Connect(button, relogin), button, null, string.Empty);
    }

    IEnumerator _Connect(GameObject button, bool relogin)
    {
        if (!relogin)
        {
            Login();
        }
        else
        {
            Relogin();
        }
        int startTick = GameUtil.Tick;
        while (GameUtil.Tick - startTick < 120000)
        {
            if (GameUtil.Tick - startTick < 5000)
            {
                GrayCtr.StopGray(button);
            }
            if (!IsLogin())
            {
                yield return null;
            }
            else
            {
                break;
            }
        }
        GrayCtr.StopGray(button);
        if (!IsLogin())
        {
            PhoneTool.OnLogin(string.Format("登录{0}帐号失败", Platform()));
            yield break;
        }
        PhoneTool.OnLogin(string.Format("登录到游戏服务器({0})", Platform()));
        string ip = GameSetting.GetAAAIp();
        int port = GameSetting.GetAAAPort();

        Operation.CmdLoginAAA.Go(GetSendAccount(), password, ip, port, App.debug ? string.Empty : App.ver, GetExtra());
        GrayCtr.StartGray(button);
        //3秒内要登上否则认为失败
        yield return new WaitForMSeconds(3000);

        //3秒后，还没有连接上，如果有Login界面的话，则解锁界面
        while (Communicate.IsConnected())
        {
            yield return null;
        }
        GrayCtr.StopGray(button);
    }


    /// <summary>
    /// 登录完成后，将会调用此函数来处理，具体处理见子类的处理
    /// </summary>
    /// <param name="result">The platform's answer: key=value pairs joined by "&amp;".</param>
    public virtual void OnLoginResult(string result)
    {
        Debug.LogWarning("登录完成");
        //下面是从字符串中获得各种值

        //先取出固定的
        string[] fixed3rds = GameUtil.Explode(result, "&");
        foreach (string f in fixed3rds)
        {
            int i = f.IndexOf("=");
            if (i < 0)
            {
                continue;
            }
            string key = f.Substring(0, i);
            string value = f.Substring(i + 1);
            if (key == "uid")
            {
                userId = value;
            }
            if (key == "token")
            {
                token = value;
            }
            if (key == "nick")
            {
                account = value;
            }
            loginInfos[key] = value;
        }
    }

    public virtual void OnLogout(string r)
    {
        //如果用户已经在游戏内 而且在玩游戏 则马上回到登录界面
        if (ME.isInGame && SceneM.currScene!="Login" && !SceneM.IsLoading)
        {
            Debug.Log("帐号注销了，退回到登录页面");
            ReconnectCtr.normalDisconnect = true;
            Operation.CmdLogout.Go();
        }
        else//如果用户不在游戏内，则稍后再退回
        {
            Coroutine.DispatchService(DelayLogout());
        }
    }

    IEnumerator DelayLogout()
    {
        while (SceneM.IsLoading)
        {
            yield return null;
        }
        yield return new WaitForMSeconds(100);
        Communicate.Disconnect();
    }

    public bool HasForum()
    {
        if (config == null)
        {
            return false;
        }
        if (config.ContainsKey("forum") && !string.IsNullOrEmpty(config["forum"]))
        {
            return true;
        }
        return false;
    }

    //有社区功能时，将会调用此方法来显示界面
    public void OpenForum()
    {
        if (!HasForum())
        {
            return;
        }
        Application.OpenURL(config["forum"]);
    }
    #endregion

    #region 公共方法，方便 外部针对某个具体的SDK进行处理
    public Dictionary<string, string> config
    {
        get { return GetConfig(Platform()); }
    }

    public string detailId
    {
        get
        {
            //只有GUID的时候处理：所有的服只有一个唯一的ID
            string r = System.Guid.NewGuid().ToString();
            r = r.Replace("-", string.Empty);
            if (config["detail"] == "0")
            {
                return r;
            }
            //有服务器ID的时候处理：防止不同服重复
            if (config["detail"] == "1")
            {
                return ME.serverID + "_" + r;
            }
            //有服务器ID和用户ID的时候处理：防止不同服，不同用户重复
            return string.Format("{0}_{1}_{2}", ME.serverID, userId, r);
        }

    }

    public static bool is3rd
    {
        get
        {
            return true;
        }
    }

    static Dictionary<string, Dictionary<string, string>> _config = null;

    public static void InitConfig()
    {
        _config = IniFile.ReadWholeIni(FileUtil2.ReadFile(Application.streamingAssetsPath + "/config3rd.ini"));
    }

    public static Dictionary<string, string> GetConfig(string platform)
    {
        if (_config == null)
        {
            InitConfig();
        }
        if (!_config.ContainsKey(platform))
        {
            return null;
        }
        return _config[platform];
    }
    #endregion

}
