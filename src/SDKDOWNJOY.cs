/*
 * Android bridge for the downjoy platform. Awake adds the callback listener and initialises, and
 * Init and Charge call methods on the current Unity player activity.
 */
using UnityEngine;

/// <summary>
/// 当乐（DownJoy）平台 SDK
/// </summary>
public class SDKDOWNJOY : SdkBase
{
    public override string Platform()
    {
        return "downjoy";
    }

    void Awake()
    {
        // 平台的回调消息发到这个对象上，由 DJGameListener 接收
        gameObject.AddComponent<DJGameListener>();
        Init();
    }

    public override void Init()
    {
        base.Init();
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The Java side receives the name of this object, which carries the listener added in
        // Awake.
        jo.Call("init", gameObject.name);
    }

    /// <summary>
    /// 充值：打开平台的充值界面，结果由平台回调 onRechargeFinished
    /// </summary>
    public override bool Charge(int amount)
    {
        // When the base check refuses the charge, no platform call is made and false is returned.
        if (!base.Charge(amount))
        {
            return false;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("recharge", amount);
        return true;
    }
}
