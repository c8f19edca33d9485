using System;
using System.Collections.Generic;

public partial class ScriptM
{
    /// <summary>
    /// The player's max HP at a level: 1000 at level 1, and each level above adds 100 up to level
    /// 20, 200 up to level 40, 300 up to level 60 and 400 past it. Level 30 gives 1000 + 19*100 +
    /// 10*200 = 4900. Levels below 1 count as level 1.
    /// </summary>
    private static object CALC_LEVEL_MAX_HP(int level)
    {
        level = Math.Max(1, level);
        int hp = 1000
            + Math.Min(19, level - 1) * 100
            + Math.Min(20, Math.Max(level - 20, 0)) * 200
            + Math.Min(20, Math.Max(level - 40, 0)) * 300
            + Math.Max(level - 60, 0) * 400;
        return hp;
    }

    /// <summary>
    /// Gem cost of the n-th bank exchange of the day, rising in bands: the 1st costs 10, the 2nd to
    /// 5th 20, the 6th to 10th 50, the 11th to 20th 100 and any later one 200. An n of 0 or below
    /// is no exchange and costs nothing.
    /// </summary>
    private static object CALC_BANK_EXCHANGE_COST(int n)
    {
        if (n <= 0)
        {
            return 0;
        }
        else if (n == 1)
        {
            return 10;
        }
        else if (n <= 5)
        {
            return 20;
        }
        else if (n <= 10)
        {
            return 50;
        }
        else if (n <= 20)
        {
            return 100;
        }
        return 200;
    }

    /// <summary>
    /// Money gained by the n-th bank exchange: its gem cost times a rate of 1000 + 100 per player
    /// level. At level 12 the 1st exchange gives 10 * 2200 = 22000 and the 2nd 20 * 2200 = 44000.
    /// Levels below 1 count as level 1; an n of 0 or below gives nothing, as it costs nothing.
    /// </summary>
    private static object CALC_BANK_EXCHANGE_GET(int n, int level)
    {
        int rate = 1000 + 100 * Math.Max(1, level);
        return Formula<int>("CALC_BANK_EXCHANGE_COST", n) * rate;
    }

    /// <summary>
    /// Money awarded for beating an alliance-invasion stage whose monsters are at that level: 100
    /// per level, so level 12 gives 1200. Levels below 1 count as level 1.
    /// </summary>
    private static object CALC_ALLIANCE_AWARD(int level)
    {
        return 100 * Math.Max(1, level);
    }

    /// <summary>
    /// The summon screen's info lines: the white summon (free while today's free pull is left,
    /// else its money price) and the blue summon (VIP only; free once the free pull is back, else
    /// its gem price).
    /// </summary>
    private static object CALC_EVOCATION_NEW(bool isVip, bool bFree, bool bBack)
    {
        List<string> desc = new List<string>();
        desc.Add(bFree ? L.CALC_EVOCATION_NEW_1 : L.CALC_EVOCATION_NEW_2);
        if (!isVip)
        {
            desc.Add(L.CALC_EVOCATION_NEW_3);
        }
        else
        {
            desc.Add(bBack ? L.CALC_EVOCATION_NEW_4 : L.CALC_EVOCATION_NEW_5);
        }
        return desc;
    }
}
