/*
 * Subscribes to the login event and reports a login step through ActivateAD and TrackEvent. After
 * each login it also starts a timer of 180 that reports an online step if the player is still in
 * game. The handler is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using Client;
using Logic;

public class ADSupport : MonoBehaviour
{
    /// <summary>
    /// 登录成功订阅
    /// </summary>
    void Awake()
    {
        // Scheduler.Call logs any exception from the subscription instead of letting it break
        // Awake.
        Scheduler.Call(delegate()
        {
            ME.eventLoginOK += OnLoginOK;
        });
    }
    void OnDestroy()
    {
        ME.eventLoginOK -= OnLoginOK;
    }
    void OnLoginOK()
    {
        ActivateAD("LoginSuccess",ME.serverID.ToString(),Communicate.AccountInfo.Query("account",string.Empty),ME.user.GetRid());
		TrackEvent ("login", string.Empty, string.Empty);
        Timer.Delete("onlineTimeCheck");
        new Timer("onlineTimeCheck", 180, new Task(delegate(object para, object[] list)
        {
            // The timer callback is wrapped too, and it checks isInGame when it fires, so a player
            // who has left the game gets no online report.
            Scheduler.Call(delegate()
            {
                if (ME.isInGame)
                {
                    ActivateAD("Online180", ME.serverID.ToString(), Communicate.AccountInfo.Query("account", string.Empty), ME.user.GetRid());
                }
            });
        }));
    }
    public static void ActivateAD(string step, string serverID, string account, string rid)
    {
    }
	
	public static void TrackEvent(string trackEvent, string withValue, string desc)
	{
	}
}
