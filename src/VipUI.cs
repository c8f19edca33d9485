using UnityEngine;

/// <summary>
/// VIP 界面（这里只有活动面板调用的充值）
/// </summary>
public class VipUI : MonoBehaviour
{
    /// <summary>
    /// 充值：打开平台的充值界面，金额由玩家在平台上选
    /// </summary>
    public static void Charge()
    {
        Sdk3rd.instance.Charge(0);
    }
}
