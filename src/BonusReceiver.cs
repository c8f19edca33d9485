/*
 * IsOk is true only when the player's bonus_list is an array with at least one entry; ReceiveBonus
 * sends the claim command without checking that itself.
 */
using Logic;
using Logic.LPC;

/// <summary>
/// 领奖：玩家数据 bonus_list 中有待领的奖励时，向服务器领取
/// </summary>
public class BonusReceiver
{
    public bool IsOk
    {
        get
        {
            LPCValue list = ME.user.Query("bonus_list");
            return list != null && list.IsArray && list.AsArray.Count > 0;
        }
    }

    public void ReceiveBonus()
    {
        Operation.CmdReceiveBonus.Go();
    }
}
