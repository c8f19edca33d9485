/*
 * Implements Logic.Alart: each message is written to the log with a prefix and shown on screen
 * through MessageM.
 */
using UnityEngine;

/// <summary>
/// 提示：在屏幕上飘出一条消息
/// </summary>
public class AlartImpl : Logic.Alart
{
    public void Show(string msg)
    {
        Debug.Log("提示：" + msg);
        MessageM.ShowMessage(msg);
    }
}
