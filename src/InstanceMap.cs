/*
 * The constructor builds one round per matching table row for the instance type and sets the
 * static InstanceMapRound.instance to this map's name, so the last map built wins. It then loads
 * the bonus states. UpdateRounds can be called again to refresh those states from the player data,
 * and the lookups find rounds by cn or by index.
 */
using System.Collections.Generic;
using Logic;

/// <summary>
/// 关卡面板上一个副本的各关
/// </summary>
public class InstanceMap
{
    public string EnName;
    public List<InstanceMapRound> rounds = new List<InstanceMapRound>();

    /// <summary>
    /// 深渊的关为配置表 abyss 的各层；其他副本的关为配置表 instance 中 en 为 副本_序号 的行，
    /// 节日活动的关为 InstanceNationalDay
    /// </summary>
    public InstanceMap(string enName, InstanceM.InstanceType type)
    {
        EnName = enName;
        InstanceMapRound.instance = enName;
        if (type == InstanceM.InstanceType.ABYSS)
        {
            List<IRow> floors = GameConfig_abyss.instance.Values;
            for (int i = 0; i < floors.Count; i++)
            {
                // The round index is the row position in abyss, and the row's step column is
                // passed with it.
                rounds.Add(new InstanceMapRound(true, i, floors[i].Query<int>("step")));
            }
        }
        else
        {
            foreach (IRow row in GameConfig_instance.instance.Values)
            {
                string en = row.Query<string>("en");
                // Example: enName "forest" matches "forest_3", but not "forest3" or "forestry_1".
                if (!en.StartsWith(enName + "_"))
                {
                    continue;
                }
                // "forest_3" gives index 3; a suffix that is not a number makes int.Parse throw.
                int index = int.Parse(en.Substring(enName.Length + 1));
                if (type == InstanceM.InstanceType.FestivalActivity)
                {
                    rounds.Add(new InstanceNationalDay(row.Query<string>("name"), index, enName));
                }
                else
                {
                    rounds.Add(new InstanceMapRound(false, index, -1));
                }
            }
        }
        UpdateRounds();
    }

    /// <summary>
    /// 各波次奖励的状态来自玩家数据 ins_bonus：奖励 id -> 1 可领取，再加 2 为已领取
    /// </summary>
    public void UpdateRounds()
    {
        foreach (InstanceMapRound r in rounds)
        {
            // Keys are copied first because changing a Dictionary while enumerating it can throw.
            foreach (int id in new List<int>(r.RoundBonusID.Keys))
            {
                // A bonus missing from ins_bonus reads as 0.
                r.RoundBonusID[id] = ME.user.dbase.Query("ins_bonus/" + id, 0);
            }
        }
    }

    /// <summary>
    /// 名为 cn 的关的奖励都已领取
    /// </summary>
    public bool HasRevAllBonus(string cn)
    {
        InstanceMapRound round = rounds.Find(delegate(InstanceMapRound r) { return r.Cn() == cn; });
        return round != null && round.HasRecvBonus();
    }

    public InstanceMapRound GetCurRound(int index)
    {
        // First round with this index, or null when none exists.
        return rounds.Find(delegate(InstanceMapRound r) { return r.index == index; });
    }

    public void RecvCurBonus(int index)
    {
        // An unknown index gives a null round here, so the call throws.
        GetCurRound(index).RecvBonus();
    }
}
