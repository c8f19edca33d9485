/*
 * Logs device and login messages, and starts or ends the TalkingData session.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 手机相关：设备信息、登录过程提示、TalkingData 会话
/// </summary>
public static class PhoneTool
{
    public static void OnDevice()
    {
        Debug.Log("设备：" + SystemInfo.deviceModel);
    }

    public static void OnLogin(string msg)
    {
        Debug.Log("登录：" + msg);
    }

    public static void OnTDStart()
    {
        if (Sdk3rd.instance == null)
        {
            return;
        }
        Dictionary<string, string> config = Sdk3rd.instance.config;
        // The session starts only when the SDK config holds both td_key and td_channel; with no
        // SDK instance or no config, nothing happens.
        if (config != null && config.ContainsKey("td_key") && config.ContainsKey("td_channel"))
        {
            TalkingDataGA.OnStart(config["td_key"], config["td_channel"]);
        }
    }

    public static void OnTDEnd()
    {
        TalkingDataGA.OnEnd();
    }
}
