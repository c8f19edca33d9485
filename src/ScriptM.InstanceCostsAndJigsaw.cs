/*
 * Static formula methods of ScriptM that turn a few inputs into balance values, costs, counts and
 * reward text for instance runs, gamble draws, sweeps and jigsaw suits. Each returns its result
 * boxed as object, so callers must cast to the concrete type: an LPCValue array or mapping, an
 * int, or a string. Costs come back as LPCValue arrays of [type, amount] or as a mapping with
 * "cost" and "tag" keys, and the balance result is an array of [id, value] pairs. Inputs are the
 * arguments plus shared game state: the gamble-cost mapping from InstanceM, the OptionM.gappMode
 * switch, chip counts from JigsawM, the current user's level on ME.user, and the CALC_LEVEL_MAX_HP
 * formula called through Formula<int>. The jigsaw reward methods join localized strings from L and
 * choose a block by the own argument.
 */
using UnityEngine;
using Logic;
using Logic.LPC;
using System;

public partial class ScriptM {

    /// <summary>
    /// Builds the balance list as two [id, amount] pairs that carry the same amount. That amount is
    /// the user's max HP at user_level times a factor that grows with level. Only level is clamped;
    /// user_level goes to the HP formula unchanged.
    /// </summary>
    static object CALC_INSECT_TOXIC_SALIVA(int level, int user_level)
    {
        // Outer list whose entries are two-element arrays, so callers read [i][0] for the id and
        // [i][1] for the amount.
        LPCValue balanceDatas = LPCValueFactory.CreateArray();

        // Max HP is looked up by user_level, not by level, so the two arguments scale the result
        // independently of each other.
        int userMaxHp = Formula<int>("CALC_LEVEL_MAX_HP", user_level);

        // Clamp to 0-99 so the piecewise factor below stays in range: a negative level yields
        // factor 0, and anything above 99 is treated as 99.
        level = Math.Min(99, Math.Max(0, level));
        // Sum of five level bands with rising per-level rates (0.0015, 0.002, 0.0025, 0.003,
        // 0.0035). Each Max(level - start, 0) term stays zero until level passes that band's
        // start. Level 50 gives 20*0.0015 + 20*0.002 + 10*0.0025 = 0.095. Level 99 gives 0.2465,
        // the ceiling, and the last band holds only 19 levels because 99 is 19 past 80.
        float factor = Math.Min(20, level) * 0.0015f
            + Math.Min(20, Math.Max(level - 20, 0)) * 0.002f + 
            Math.Min(20, Math.Max(level - 40, 0)) * 0.0025f +
            Math.Min(20, Math.Max(level - 60, 0)) * 0.003f +
            Math.Min(19, Math.Max(level - 80, 0)) * 0.0035f
            ;

        LPCValue balanceData = LPCValueFactory.CreateArray();
        balanceData.AsArray.Add(LPCValueFactory.Create(2866));
        // The cast truncates toward zero: max HP 1000 at level 50 gives 1000 * 0.095, which is 95.
        balanceData.AsArray.Add(LPCValueFactory.Create((int)(userMaxHp * factor)));
        balanceDatas.AsArray.Add(balanceData);

        // The second pair starts from a new array and carries the same computed amount under the
        // other id.
        balanceData = LPCValueFactory.CreateArray();
        balanceData.AsArray.Add(LPCValueFactory.Create(2865));
        balanceData.AsArray.Add(LPCValueFactory.Create((int)(userMaxHp * factor))); 
        balanceDatas.AsArray.Add(balanceData);

        return balanceDatas;
    }

    /// <summary>
    /// Returns a mapping with "cost" and "tag" (a localized string from L) for the given draw
    /// number. It returns null when the gamble data is missing or times is outside 2-7.
    /// </summary>
    static object CALC_INSTANCE_GAMBEL_COST(int times)
    {
        // Created up front so valid draws can fill it. Unknown draw numbers replace it with null.
        LPCValue ret = LPCValueFactory.CreateMapping();
        
        // Without a mapping there is no level to price draws 2 and 3, so the whole call yields
        // null rather than a partial result.
        if (InstanceM.GetGambleCost() == null || !InstanceM.GetGambleCost().IsMapping)
        {
            return null;
        }

        // The level from the gamble data scales only draws 2 and 3; draws 4-7 use fixed amounts.
        int level = InstanceM.GetGambleCost().AsMapping["level"].AsInt;

        // Both defaults matter: the final guard adds keys only when a branch has set a non-empty
        // format and a positive cost.
        int gemCost = 0;
        bool isGapp = OptionM.gappMode;
        string cost_format = string.Empty;
        if (times == 2)
        {
            // The cost is linear in level: level 5 gives 500 here and 2000 for times 3.
            gemCost = 100 * level;
            cost_format = L.CALC_INSTANCE_GAMBEL_COST_1;
        }
        else if (times == 3)
        {
            gemCost = 400 * level;
            cost_format = L.CALC_INSTANCE_GAMBEL_COST_2;
        }
        else if (times == 4)
        {
            // From times 4 on, the amount depends on gappMode rather than level. Each gapp amount
            // is 10000 times the other (15 vs 150000), and in gapp mode draws 4-7 all use the
            // CALC_INSTANCE_GAMBEL_COST_1 tag.
            gemCost = isGapp ? 150000 : 15;
            cost_format = isGapp ? L.CALC_INSTANCE_GAMBEL_COST_1 : L.CALC_INSTANCE_GAMBEL_COST_3;
        }
        else if (times == 5)
        {
            gemCost = isGapp ? 450000 : 45;
            cost_format = isGapp ? L.CALC_INSTANCE_GAMBEL_COST_1 : L.CALC_INSTANCE_GAMBEL_COST_4;
        }
        else if (times == 6)
        {
            gemCost = isGapp ? 950000 : 95;
            cost_format = isGapp ? L.CALC_INSTANCE_GAMBEL_COST_1 : L.CALC_INSTANCE_GAMBEL_COST_5;
        }
        else if (times == 7)
        {
            gemCost = isGapp ? 1950000 : 195;
            cost_format = isGapp ? L.CALC_INSTANCE_GAMBEL_COST_1 : L.CALC_INSTANCE_GAMBEL_COST_6;
        }
        else
        {
            // Unknown draw numbers return null. cost_format is still empty at this point, so the
            // guard below never reaches AsMapping on the null ret.
            ret = null;
        }

        // A level of 0 or below makes draws 2 and 3 cost 0, so they return the empty mapping
        // rather than null; callers must handle both shapes.
        if(!string.IsNullOrEmpty(cost_format) && (gemCost > 0))
        {
            // The mapping is freshly created, so Add never meets an existing key.
            ret.AsMapping.Add("cost", LPCValueFactory.Create(gemCost));
            ret.AsMapping.Add("tag", LPCValueFactory.Create(cost_format));
        }

        return ret;
    }

    /// <summary>
    /// Returns [costType, costValue] for the iCurNum-th sweep. Runs 1-20 cost money scaled by
    /// instance level, and later runs cost gems in bands up to run 50.
    /// </summary>
    static object CALC_INSTANCE_MOP_UP_COST(int iCurNum, int iInstanceLv)
    {
        LPCValue cost = LPCValueFactory.CreateArray();
        // These defaults give ["money", 0] for any count outside 1-50, including 0 and negative
        // counts.
        string costType = "money";
        int costValue = 0;
        if (iCurNum >= 1 && iCurNum <= 20)
        {
            costType = "money";
            // Instance level 30 gives 3000 money per run, and the price stays the same across runs
            // 1-20.
            costValue = iInstanceLv * 100;
        }
        else if (iCurNum >= 21 && iCurNum <= 25)
        {
            // Gem prices step by band: 21-25 cost 1, 26-30 cost 5, 31-35 cost 10, 36-40 cost 15,
            // and 41-50 cost 20, a band twice as wide as the others.
            costType = "gem";
            costValue = 1;
        }
        else if (iCurNum >= 26 && iCurNum <= 30)
        {
            costType = "gem";
            costValue = 5;
        }
        else if (iCurNum >= 31 && iCurNum <= 35)
        {
            costType = "gem";
            costValue = 10;
        }
        else if (iCurNum >= 36 && iCurNum <= 40)
        {
            costType = "gem";
            costValue = 15;
        }
        else if (iCurNum >= 41 && iCurNum <= 50)
        {
            costType = "gem";
            costValue = 20;
        }
        // The order is fixed as [type, value], so the type sits at index 0 and the amount at index
        // 1.
        cost.AsArray.Add(LPCValueFactory.Create(costType));
        cost.AsArray.Add(LPCValueFactory.Create(costValue));
        return cost;
    }

    /// <summary>
    /// Returns [costType, costValue] for the n-th activity sweep of the day: runs 1-5 cost 5000
    /// money, 6-8 cost 10 gems and 9-10 cost 20 gems. Counts outside 1-10 give ["money", 0], as
    /// the day allows 10 runs.
    /// </summary>
    static object CALC_ACTIVITY_INSTANCE_MOP_UP_COST(int iCurNum)
    {
        LPCValue cost = LPCValueFactory.CreateArray();
        // Runs 1-5 set only the amount and rely on this default to keep the type as "money".
        string costType = "money";
        int costValue = 0;
        if (iCurNum >= 1 && iCurNum <= 5)
        {
            costValue = 5000;
        }
        else if (iCurNum >= 6 && iCurNum <= 8)
        {
            costType = "gem";
            costValue = 10;
        }
        else if (iCurNum >= 9 && iCurNum <= 10)
        {
            costType = "gem";
            costValue = 20;
        }
        cost.AsArray.Add(LPCValueFactory.Create(costType));
        cost.AsArray.Add(LPCValueFactory.Create(costValue));
        return cost;
    }

    /// <summary>
    /// The sweep allowance starts at 15 and grows by 5 per VIP level, stopping at VIP 7: VIP 0
    /// gives 15, VIP 3 gives 30, and VIP 7 and above give 50.
    /// </summary>
    static object CALC_INSTANCE_MOP_UP_VIPNUM(int iVipLv)
    {
        int iResult = 0;
        if (iVipLv == 0)
        {
            iResult = 15;
        }
        else
        {
            // Only the upper end is capped; a negative VIP level lowers the result, so -1 gives
            // 10.
            iResult = 15 + 5 * Math.Min(iVipLv, 7);
        }
        return iResult;
    }

    /// <summary>
    /// Gem price for a pick. A few suits have fixed prices, and the rest are priced by the suit's
    /// chip count from JigsawM.
    /// </summary>
    static object CALC_JIGSAW_PICK_GEM_COST(int suitID, int own)
    {
        // These suit IDs are checked first, so their price ignores the chip count entirely.
        if (suitID == 39 || suitID == 40 || suitID == 41)
        {
            return 200;
        }
        else if (suitID == 66)
        {
            return 150;
        }

        // For counts 9 to 100, the price is ten times the square root of the chip count, so 9
        // gives 30 and 64 gives 80. A count of 144, or any count not listed, falls to 100.
        int chip = JigsawM.GetJigsawChipNum(suitID);
        switch (chip)
        {
            case 9:
                return 30;
            case 16:
                return 40;
            case 25:
                return 50;
            case 36:
                return 60;
            case 64:
                return 80;
            case 100:
                return 100;
            case 144:
                return 100;
            default:
                return 100;
        }
    }

    /// <summary>
    /// Money price for a pick. It uses the same chip-count table as the gem price, with each price
    /// scaled by 1000.
    /// </summary>
    static object CALC_JIGSAW_PICK_MONEY_COST(int times, int suitID, int own)
    {
        // A times value of 0 is free and returns before the chip lookup. Any other value,
        // including a negative one, is priced.
        if (times == 0)
        {
            return 0;
        }

        // Unlike the gem price, there are no per-suit overrides here, so suits 39-41 and 66 are
        // also priced by chip count.
        int chip = JigsawM.GetJigsawChipNum(suitID);
        switch (chip)
        {
            case 9:
                return 30000;
            case 16:
                return 40000;
            case 25:
                return 50000;
            case 36:
                return 60000;
            case 64:
                return 80000;
            case 100:
                return 100000;
            case 144:
                return 100000;
            default:
                return 100000;
        }
    }

    /// <summary>
    /// Joins the localized pieces of suit 1's reward text into one string and picks the block by
    /// own: 0 uses pieces 1-10, 1 uses 11-20, and 2 or more uses 21-30.
    /// </summary>
    static object CALC_JIGSAW_REWARD_SUIT_1(int own)
    {
        // The branches test distinct values, so at most one block is added; a negative own matches
        // none and returns an empty string.
        string result = string.Empty;
        if (own == 0)
        {
            // Pieces are joined with no separator, so their order here is the order in which they
            // appear in the text.
            result += L.CALC_JIGSAW_REWARD_SUIT_1_1;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_2;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_3;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_4;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_5;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_6;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_7;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_8;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_9;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_10;
        }
        if (own == 1)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_1_11;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_12;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_13;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_14;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_15;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_16;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_17;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_18;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_19;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_20;
        }
        // Any own above 1 gets the same top block, so a value of 5 reads the same as 2.
        if (own >= 2)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_1_21;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_22;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_23;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_24;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_25;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_26;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_27;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_28;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_29;
            result += L.CALC_JIGSAW_REWARD_SUIT_1_30;
        }
        return result;
    }
    /// <summary>
    /// Follows the same three-block pattern as suit 1, with 13 pieces per block: own 0 uses pieces
    /// 1-13, own 1 uses 14-26, and 2 or more uses 27-39. A negative own returns an empty string.
    /// </summary>
    static object CALC_JIGSAW_REWARD_SUIT_10(int own)
    {
        string result = string.Empty;
        if (own == 0)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_10_1;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_2;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_3;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_4;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_5;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_6;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_7;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_8;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_9;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_10;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_11;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_12;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_13;
        }
        if (own == 1)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_10_14;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_15;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_16;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_17;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_18;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_19;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_20;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_21;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_22;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_23;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_24;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_25;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_26;
        }
        if (own >= 2)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_10_27;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_28;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_29;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_30;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_31;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_32;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_33;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_34;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_35;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_36;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_37;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_38;
            result += L.CALC_JIGSAW_REWARD_SUIT_10_39;
        }
        return result;
    }
    /// <summary>
    /// Uses the same 13-piece blocks as suit 10: own 0 uses pieces 1-13, own 1 uses 14-26, and 2 or
    /// more uses 27-39, while a negative own gives an empty string.
    /// </summary>
    static object CALC_JIGSAW_REWARD_SUIT_11(int own)
    {
        string result = string.Empty;
        if (own == 0)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_11_1;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_2;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_3;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_4;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_5;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_6;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_7;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_8;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_9;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_10;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_11;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_12;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_13;
        }
        if (own == 1)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_11_14;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_15;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_16;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_17;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_18;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_19;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_20;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_21;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_22;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_23;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_24;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_25;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_26;
        }
        if (own >= 2)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_11_27;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_28;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_29;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_30;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_31;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_32;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_33;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_34;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_35;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_36;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_37;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_38;
            result += L.CALC_JIGSAW_REWARD_SUIT_11_39;
        }
        return result;
    }
    /// <summary>
    /// Uses the same 10-piece blocks as suit 1: own 0 uses pieces 1-10, own 1 uses 11-20, and 2 or
    /// more uses 21-30, while a negative own gives an empty string.
    /// </summary>
    static object CALC_JIGSAW_REWARD_SUIT_12(int own)
    {
        string result = string.Empty;
        if (own == 0)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_12_1;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_2;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_3;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_4;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_5;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_6;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_7;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_8;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_9;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_10;
        }
        if (own == 1)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_12_11;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_12;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_13;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_14;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_15;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_16;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_17;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_18;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_19;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_20;
        }
        if (own >= 2)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_12_21;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_22;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_23;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_24;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_25;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_26;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_27;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_28;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_29;
            result += L.CALC_JIGSAW_REWARD_SUIT_12_30;
        }
        return result;
    }
    /// <summary>
    /// Uses 10-piece blocks chosen by own (0, 1, or 2 and above), just like suit 12; a negative own
    /// yields an empty string.
    /// </summary>
    static object CALC_JIGSAW_REWARD_SUIT_13(int own)
    {
        string result = string.Empty;
        if (own == 0)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_13_1;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_2;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_3;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_4;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_5;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_6;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_7;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_8;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_9;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_10;
        }
        if (own == 1)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_13_11;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_12;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_13;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_14;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_15;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_16;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_17;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_18;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_19;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_20;
        }
        if (own >= 2)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_13_21;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_22;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_23;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_24;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_25;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_26;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_27;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_28;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_29;
            result += L.CALC_JIGSAW_REWARD_SUIT_13_30;
        }
        return result;
    }
    /// <summary>
    /// Uses 13-piece blocks chosen by own: 0 uses pieces 1-13, 1 uses 14-26, and 2 or more uses
    /// 27-39, while a negative own gives an empty string.
    /// </summary>
    static object CALC_JIGSAW_REWARD_SUIT_14(int own)
    {
        string result = string.Empty;
        if (own == 0)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_14_1;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_2;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_3;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_4;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_5;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_6;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_7;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_8;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_9;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_10;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_11;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_12;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_13;
        }
        if (own == 1)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_14_14;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_15;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_16;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_17;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_18;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_19;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_20;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_21;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_22;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_23;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_24;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_25;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_26;
        }
        if (own >= 2)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_14_27;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_28;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_29;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_30;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_31;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_32;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_33;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_34;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_35;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_36;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_37;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_38;
            result += L.CALC_JIGSAW_REWARD_SUIT_14_39;
        }
        return result;
    }
    /// <summary>
    /// Uses the same 13-piece, three-block layout as suit 14, with the empty-string result for a
    /// negative own.
    /// </summary>
    static object CALC_JIGSAW_REWARD_SUIT_15(int own)
    {
        string result = string.Empty;
        if (own == 0)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_15_1;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_2;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_3;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_4;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_5;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_6;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_7;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_8;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_9;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_10;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_11;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_12;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_13;
        }
        if (own == 1)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_15_14;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_15;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_16;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_17;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_18;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_19;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_20;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_21;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_22;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_23;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_24;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_25;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_26;
        }
        if (own >= 2)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_15_27;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_28;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_29;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_30;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_31;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_32;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_33;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_34;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_35;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_36;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_37;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_38;
            result += L.CALC_JIGSAW_REWARD_SUIT_15_39;
        }
        return result;
    }
    /// <summary>
    /// Returns the same seven pieces whatever own is.
    /// </summary>
    static object CALC_JIGSAW_REWARD_SUIT_16(int own)
    {
        string result = string.Empty;
        result += L.CALC_JIGSAW_REWARD_SUIT_16_1;
        result += L.CALC_JIGSAW_REWARD_SUIT_16_2;
        result += L.CALC_JIGSAW_REWARD_SUIT_16_3;
        result += L.CALC_JIGSAW_REWARD_SUIT_16_4;
        result += L.CALC_JIGSAW_REWARD_SUIT_16_5;
        result += L.CALC_JIGSAW_REWARD_SUIT_16_6;
        result += L.CALC_JIGSAW_REWARD_SUIT_16_7;
        return result;
    }
    /// <summary>
    /// Returns the same text for any own, except for one piece that embeds a value from the current
    /// user: 35% of max HP at the user's level.
    /// </summary>
    static object CALC_JIGSAW_REWARD_SUIT_17(int own)
    {
        string result = string.Empty;
        // Reads the level from ME.user at call time, so the text follows the user's current level.
        int iUserLevel = ME.user.Query<int>("level");
        int iUserMaxHp = Formula<int>("CALC_LEVEL_MAX_HP", iUserLevel);
        // Computed in double and then truncated: max HP 2000 gives 700, and 2005 gives 701.
        int iHpBonus = (int)(0.35 * iUserMaxHp);

        result += L.CALC_JIGSAW_REWARD_SUIT_17_1;
        result += L.CALC_JIGSAW_REWARD_SUIT_17_2;
        result += L.CALC_JIGSAW_REWARD_SUIT_17_3;
        result += L.CALC_JIGSAW_REWARD_SUIT_17_4;
        result += L.CALC_JIGSAW_REWARD_SUIT_17_5;
        result += L.CALC_JIGSAW_REWARD_SUIT_17_6;
        result += L.CALC_JIGSAW_REWARD_SUIT_17_7;
        result += L.CALC_JIGSAW_REWARD_SUIT_17_8;
        result += L.CALC_JIGSAW_REWARD_SUIT_17_9;
        result += L.CALC_JIGSAW_REWARD_SUIT_17_10;
        result += L.CALC_JIGSAW_REWARD_SUIT_17_11;
        result += L.CALC_JIGSAW_REWARD_SUIT_17_12;
        // Only piece 13 goes through string.Format, with the HP bonus as its argument.
        result += string.Format(L.CALC_JIGSAW_REWARD_SUIT_17_13, iHpBonus);
        result += L.CALC_JIGSAW_REWARD_SUIT_17_14;
        result += L.CALC_JIGSAW_REWARD_SUIT_17_15;
        result += L.CALC_JIGSAW_REWARD_SUIT_17_16;
        result += L.CALC_JIGSAW_REWARD_SUIT_17_17;
        return result;
    }
    /// <summary>
    /// Returns the same seven pieces whatever own is.
    /// </summary>
    static object CALC_JIGSAW_REWARD_SUIT_18(int own)
    {
        string result = string.Empty;
        result += L.CALC_JIGSAW_REWARD_SUIT_18_1;
        result += L.CALC_JIGSAW_REWARD_SUIT_18_2;
        result += L.CALC_JIGSAW_REWARD_SUIT_18_3;
        result += L.CALC_JIGSAW_REWARD_SUIT_18_4;
        result += L.CALC_JIGSAW_REWARD_SUIT_18_5;
        result += L.CALC_JIGSAW_REWARD_SUIT_18_6;
        result += L.CALC_JIGSAW_REWARD_SUIT_18_7;
        return result;
    }
    /// <summary>
    /// Returns the same three pieces whatever own is.
    /// </summary>
    static object CALC_JIGSAW_REWARD_SUIT_19(int own)
    {
        string result = string.Empty;
        result += L.CALC_JIGSAW_REWARD_SUIT_19_1;
        result += L.CALC_JIGSAW_REWARD_SUIT_19_2;
        result += L.CALC_JIGSAW_REWARD_SUIT_19_3;
        return result;
    }
    /// <summary>
    /// Uses the same 10-piece, three-block layout as suit 1: own 0 uses pieces 1-10, own 1 uses
    /// 11-20, and 2 or more uses 21-30, while a negative own gives an empty string.
    /// </summary>
    static object CALC_JIGSAW_REWARD_SUIT_2(int own)
    {
        string result = string.Empty;
        if (own == 0)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_2_1;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_2;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_3;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_4;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_5;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_6;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_7;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_8;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_9;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_10;
        }
        if (own == 1)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_2_11;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_12;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_13;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_14;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_15;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_16;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_17;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_18;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_19;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_20;
        }
        if (own >= 2)
        {
            result += L.CALC_JIGSAW_REWARD_SUIT_2_21;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_22;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_23;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_24;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_25;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_26;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_27;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_28;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_29;
            result += L.CALC_JIGSAW_REWARD_SUIT_2_30;
        }
        return result;
    }
}
