// Stand-in for the TalkingData game analytics SDK: sessions are only written to the log.
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appID, string channelId) { Debug.Log("TalkingData session start " + appID + " " + channelId); }
    public static void OnEnd() { Debug.Log("TalkingData session end"); }
}

public class TDGAAccount
{
}
