/*
 * Callback methods, one per platform event, most of which store the raw message in the static
 * mCallbackMsg so other code can read the latest reply. onExitPlatform stores nothing. Only
 * onSwitchAccount acts on its message.
 */
using UnityEngine;
using System;
using Logic;

public class DJGameListener : MonoBehaviour 
{
	public static string mCallbackMsg = string.Empty;
	public void onLogin(string msg)
	{
		mCallbackMsg = msg;
		Debug.LogWarning("onLogin Success："+msg);
	}
	
	/// <summary>
	/// A message starting with Logout while in game sets ReconnectCtr.normalDisconnect before the
	/// logout command is sent. Any other message, or one that arrives outside the game, only
	/// updates mCallbackMsg. A null msg throws at StartsWith.
	/// </summary>
	public void onSwitchAccount(string msg)
	{
        mCallbackMsg = msg;
        if (msg.StartsWith("Logout"))
        {
			Debug.LogWarning("退回到登录界面");
            if (ME.isInGame)
            {
                ReconnectCtr.normalDisconnect = true;
                Operation.CmdLogout.Go();
            }
        }
	}
	
	public void onExitPlatform(string msg)
	{
	}
	
	public void onRechargeSubmitted(string msg)
	{
		mCallbackMsg = msg;
	}
	
	public void onRechargeFinished(string msg)
	{
		mCallbackMsg = msg;
	}

	public void onGetAccountDetail(string msg)
	{
		mCallbackMsg = msg;
	}
	
	public void onGetMessage(string msg)
	{
		mCallbackMsg = msg;
	}
	
	public void onGetRechargeStatus(string msg)
	{
		mCallbackMsg = msg;
	}
	
	public void onConsumeGoods(string msg)
	{
		mCallbackMsg = msg;
	}
	
	public void onPurchaseGoods(string msg)
	{
		mCallbackMsg = msg;
	}
	
	public void onPurchaseCustomGoods(string msg)
	{
		mCallbackMsg = msg;
	}
	
	public void onGetPurchasedGoods(string msg)
	{
		mCallbackMsg = msg;
	}
	
	public void onGetGoodsOrderStatus(string msg)
	{
		mCallbackMsg = msg;
	}

}
