/*
 * Prices tournament prayers and lists heraldry rewards by rank band. tournamentRanks holds each
 * band's worst rank, and tournamentHeraldry holds the matching award at the same index.
 */
using Logic;
using Logic.LPC;

/// <summary>
/// 竞技大赛的公式：祈祷的花费，奖励的说明
/// </summary>
public partial class ScriptM
{
    // 各档名次（第 1、2、3-4、5-8 名和其余参赛者）的纹章奖励
    static int[] tournamentRanks = { 1, 2, 4, 8, int.MaxValue };
    static int[] tournamentHeraldry = { 1000, 600, 300, 150, 50 };

    /// <summary>
    /// 第 count+1 次祈祷的花费：前两次用金币，之后用钻石；count 为 5 时是祈祷纳贡（五次）的钻石
    /// </summary>
    private static object CALC_TOURNAMENT_PRAY_COST(int count)
    {
        // Counts 0 and 1 cost 10000 and 20000 money; from count 2 on, the gem cost is
        // 20*(count-1), so count 2 costs 20 and count 5 costs 80.
        if (count < 2)
        {
            return Operation.PackArgs("money", 10000 * (count + 1));
        }
        return Operation.PackArgs("gem", 20 * (count - 1));
    }

    /// <summary>
    /// 大赛前：各档名次的奖励
    /// </summary>
    private static object CALC_TOURNAMENT_DESC()
    {
        LPCValue list = LPCValueFactory.CreateArray();
        for (int i = 0; i < tournamentRanks.Length; i++)
        {
            list.AsArray.Add(ActivityReward("heraldry", L._("CALC_TOURNAMENT_DESC_" + (i + 1)), RewardGoods("heraldry", tournamentHeraldry[i])));
        }
        return list;
    }

    /// <summary>
    /// 大赛后：玩家的名次（tournament/rank，0 为未参赛）所得的奖励
    /// </summary>
    private static object CALC_TOURNAMENT_REWARD()
    {
        LPCValue list = LPCValueFactory.CreateArray();
        int rank = ME.user.dbase.Query("tournament/rank", 0);
        if (rank == 0)
        {
            return list;
        }
        int i = 0;
        // Finds the first band whose upper rank is at least rank: rank 6 passes 1, 2 and 4, stops
        // at 8 and earns 150, and the int.MaxValue band ends the search for any larger rank.
        while (rank > tournamentRanks[i])
        {
            i++;
        }
        list.AsArray.Add(ActivityReward("heraldry", string.Format(L.CALC_TOURNAMENT_REWARD_1, rank), RewardGoods("heraldry", tournamentHeraldry[i])));
        return list;
    }
}
