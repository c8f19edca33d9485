/*
 * Holds global app state: the log, the alert, the version and the fonts. It also runs one-time
 * game initialisation: it loads the message and packet descriptions, picks the quality level,
 * registers scene handlers and initialises the game managers. bInit is set only after every step
 * returns, so an exception midway leaves IsInit false and a later call starts again from the top.
 * Exit sets allowQuit before quitting, so OnApplicationQuit lets that quit through; any other quit
 * is cancelled and replaced by a confirmation dialog. Focus changes start and stop the analytics
 * and ad hooks.
 */
using UnityEngine;
using Logic;

public class App : MonoBehaviour
{
    /// <summary>
    /// 可能会被注入一个第三方游戏中心的帐号信息类
    /// </summary>
    public static TDGAAccount account;
    public static Log log = new LogImpl();
    public static Logic.Alart alart = new AlartImpl();
    /// <summary>
    /// Read lazily from ver.txt in streaming assets; while the stored value is empty, each access
    /// reads the file again.
    /// </summary>
    public static string ver
    {
        get
        {
            if (string.IsNullOrEmpty(_ver))
            {
                _ver = FileUtil2.ReadFile(Application.streamingAssetsPath + "/ver.txt");
            }
            return _ver;
        }
        set { _ver = value; }
    }
    static string _ver = string.Empty;
	/// <summary>
	/// Returns uiFont's dynamic font, so uiFont must be assigned before this is read.
	/// </summary>
	public static Font font
	{
		get
		{
			return uiFont.dynamicFont;
		}
	}
	public static UIFont uiFont { get; set;}
	public static UIFont artFont { get; set;}
	public static bool dynamicFont = true;
    /// <summary>
    /// Always false, so the MsgM.debug branch in Init never runs.
    /// </summary>
    public static bool debug
    {
        get
        {
            return false;
        }
    }
    static bool bInit = false;
    public static void Init()
    {
        if (bInit)//只能初始化一次
        {
            return;
        }

        log.To("App.cs", "开始初始化游戏。");

        if (debug)
        {
            MsgM.debug = true;
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The send definitions are split into lines before loading, while the communicate
        // description is passed as one string.
        string f = FileUtil2.ReadResourceFile("etc/game/send");
        MsgM.LoadMessageFile("send", GameUtil.Explode(f, "\n"));
        f = FileUtil2.ReadResourceFile("etc/game/communicate");
        PktAnalyser.LoadCommDescFile("communicate", f, PktAnalyser.EncapType.ET_MAPPING);
        (log as LogImpl).Init();

        // Only a level named Fastest is selected; if no name matches, the quality level stays
        // unchanged.
        string[] ss = QualitySettings.names;
        for (int i = 0; i < ss.Length; ++i)
        {
            string qName = "Fastest";
            if (ss[i] == qName)
            {
                log.Trace("App.cs", "设置画面质量为" + qName);
                QualitySettings.SetQualityLevel(i);
            }
        }

        RegisterScene();
        InstanceM.Init();
        Client.MsgCB.Init();
        BattleField.Init();
        AroundM.Init();
        TaskM.Init ();
        ArenaM.Init();
        ChatRoomM.Init();
        FriendM.Init();
        ModelM.Init();
        EffectM.Init();
        NewBie.Init();
        NpcM.Init();

		log.EnableTrace("MsgM.cs", false);
		log.EnableTrace("SQLiteDB.cs", false);
		log.EnableTrace("EffectM.cs", false);
		log.EnableTrace("ResourceCtr.cs", false);
		log.EnableTrace("SceneM.cs", false);
        log.EnableTrace("Scene.cs", false);
        log.EnableTrace("NpcGO.cs", false);
        log.EnableTrace("ActionFactory.cs", false);
        log.To("App.cs", "游戏初始化完毕。");

        bInit = true;
    }
    public static bool IsInit { get { return bInit; } }
	
    /// <summary>
    /// allowQuit is set first so the OnApplicationQuit raised by Application.Quit is not cancelled;
    /// an exception from the analytics end call is swallowed so quitting still happens.
    /// </summary>
    public static void Exit()
    {
        allowQuit = true;
        try
        {
            TalkingDataGA.OnEnd();
        }
        catch { }
        Application.Quit();
    }
    static bool allowQuit = false;
    void OnApplicationQuit()
    {
        if (allowQuit)
        {
            Exit();
            return;
        }
        // Cancels this quit and asks for confirmation; confirming calls Exit, which sets allowQuit
        // so the next quit goes through.
        Application.CancelQuit();
        MenuFactory.ShowBoolDialog(L.App_1, string.Empty, delegate(GameObject dialog) { Exit(); }, null);
    }
    void Awake()
    {
        PhoneTool.OnDevice();
    }

    void Start()
    {
        PhoneTool.OnTDStart();
    }

    void OnDestroy()
    {
        PhoneTool.OnTDEnd();
        Chartboost.Destroy();
    }

    /// <summary>
    /// The analytics session and the ad hooks follow focus: they start when focus is gained and
    /// stop when it is lost.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if(focus)
        {
            PhoneTool.OnTDStart();
            Chartboost.Start();
        }
        else
        {
            PhoneTool.OnTDEnd();
            Chartboost.Stop();
        }
    }

    /// <summary>
    /// Each scene handler is registered under a string key in SceneM.
    /// </summary>
    static void RegisterScene()
    {
        log.To("App.cs", "登记所有的场景处理器。");
        SceneM.RegisterScene("Splash", new SplashScene());
        SceneM.RegisterScene("Login", new LoginScene());
        SceneM.RegisterScene("CharList", new CharListScene());
        SceneM.RegisterScene("CharCreate", new CharCreateScene());
        SceneM.RegisterScene("Pathing", new PathingScene());
        SceneM.RegisterScene("Instance", new InstanceScene());
        SceneM.RegisterScene("Combat", new CombatScene());
        SceneM.RegisterScene("StaticMap", new StaticMapScene());
        SceneM.RegisterScene("Arena", new ArenaScene());
		SceneM.RegisterScene("TaskInstance", new TaskInstanceScene());
        SceneM.RegisterScene("Newbie", new NewbieScene());
		SceneM.RegisterScene("FullScreenUI", new FullScreenUIScene());
		SceneM.RegisterScene("WorldMap", new WorldMapScene());
        SceneM.RegisterScene("Empty", new EmptyScene());
    }
}
