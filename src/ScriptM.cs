/*
 * Builds level-keyed property tables and upgrade costs as LPC values. Each ..._PROP method takes a
 * level and returns an LPC array of mappings in ascending "level" order. Each mapping pairs a
 * "level" threshold with a "prop" array whose first element is an integer code and whose second is
 * either a value scaled by how far the level passes the threshold, or the string "?" when it has
 * not reached it. Some entries instead carry fixed integers that never depend on the level.
 * CALC_BOOK_UPGRADE_COST maps a level to a bracketed "lineage_point" cost and adds a "gem" cost
 * only from VIP level 4 up. The methods share no state and can be called in any order.
 */
using Logic.LPC;

public partial class ScriptM {
    /// <summary>
    /// Returns eight entries for levels 1 to 20. Example for ilevel 12: the level-1 entries get
    /// 12*25 = 300, the level-11 entries get (12-10)*50 = 100, and the level-16 entries get "?"
    /// because 12 is not above 15. The fixed entries at levels 10 and 20 are the same for every
    /// ilevel. A zero or negative ilevel turns every scaled value into "?".
    /// </summary>
    private static object CALC_BOOK_SLYRDZ_PROP(int ilevel)
    {
        LPCValue prop_data = LPCValueFactory.CreateArray();
        // ret is the array view used for appending; prop_data, the LPC value wrapping it, is what
        // the method returns.
        LPCArray ret = prop_data.AsArray;
        LPCValue tmp = LPCValueFactory.CreateArray();
        LPCValue mp = LPCValueFactory.CreateMapping();
        // Each scaled prop is a two-element array with a constant code first and then the value or
        // a "?" placeholder, so readers of the result must accept either an integer or a string in
        // the second slot.
        tmp.AsArray.Add(LPCValueFactory.Create(25));
        // The test ilevel > 0 matches the entry's level 1, so the value appears once ilevel
        // reaches the listed level; the later thresholds follow the same rule (level 11 uses > 10,
        // level 16 uses > 15).
        if (ilevel > 0)
            tmp.AsArray.Add(LPCValueFactory.Create(ilevel * 25));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(1));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        // tmp and mp get new values before every entry, so the following Add calls build a
        // separate entry and do not extend the one just appended to ret.
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(26));
        if (ilevel > 0)
            tmp.AsArray.Add(LPCValueFactory.Create(ilevel * 25));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(1));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        // Fixed entries hold three integers and have no "?" branch; their content does not depend
        // on ilevel, only their place in the level order.
        tmp.AsArray.Add(LPCValueFactory.Create(639));
        tmp.AsArray.Add(LPCValueFactory.Create(1));
        tmp.AsArray.Add(LPCValueFactory.Create(20357));
        mp.AsMapping.Add("level", LPCValueFactory.Create(10));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2978));
        // Level-11 entries count only the levels above 10, at 50 per level; for example, ilevel 20
        // gives 500.
        if (ilevel > 10)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 10) * 50));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(11));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2980));
        if (ilevel > 10)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 10) * 50));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(11));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2979));
        // Level-16 entries grow faster, at 100 per level above 15; ilevel 20 gives 500, the same
        // as the level-11 entries at that level.
        if (ilevel > 15)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 15) * 100));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(16));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2981));
        if (ilevel > 15)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 15) * 100));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(16));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(639));
        tmp.AsArray.Add(LPCValueFactory.Create(1));
        tmp.AsArray.Add(LPCValueFactory.Create(20502));
        mp.AsMapping.Add("level", LPCValueFactory.Create(20));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        // Returns prop_data, the LPC value holding the array, typed as object.
        return prop_data;
    }
    /// <summary>
    /// Builds eleven entries for levels 1 to 30, in ascending level order. The scaling is 30 per
    /// level from level 1, 30 above 10, 75 above 20 and 150 above 25. Example for ilevel 22:
    /// level-1 entries 660, level-11 entries 360, level-21 entries 150, level-26 entries "?". It
    /// has the same shape and scaling as CALC_BOOK_WNSDZF_PROP; only the third integer of the fixed
    /// entries differs.
    /// </summary>
    private static object CALC_BOOK_SSKSCG_PROP(int ilevel)
    {
        LPCValue prop_data = LPCValueFactory.CreateArray();
        LPCArray ret = prop_data.AsArray;
        LPCValue tmp = LPCValueFactory.CreateArray();
        LPCValue mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(25));
        if (ilevel > 0)
            tmp.AsArray.Add(LPCValueFactory.Create(ilevel * 30));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(1));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(26));
        if (ilevel > 0)
            tmp.AsArray.Add(LPCValueFactory.Create(ilevel * 30));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(1));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        // The fixed entries at level 10 and level 30 carry the same three integers, while the
        // level-20 one differs in its third value.
        tmp.AsArray.Add(LPCValueFactory.Create(639));
        tmp.AsArray.Add(LPCValueFactory.Create(1));
        tmp.AsArray.Add(LPCValueFactory.Create(20503));
        mp.AsMapping.Add("level", LPCValueFactory.Create(10));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        // The two level-11 entries share one formula and differ only in their leading code; both
        // show "?" up to ilevel 10.
        tmp.AsArray.Add(LPCValueFactory.Create(10));
        if (ilevel > 10)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 10) * 30));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(11));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2768));
        if (ilevel > 10)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 10) * 30));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(11));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(639));
        tmp.AsArray.Add(LPCValueFactory.Create(1));
        tmp.AsArray.Add(LPCValueFactory.Create(20501));
        mp.AsMapping.Add("level", LPCValueFactory.Create(20));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2978));
        // The level-21 step is 75 per level above 20, so ilevel 30 gives 750.
        if (ilevel > 20)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 20) * 75));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(21));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2980));
        if (ilevel > 20)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 20) * 75));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(21));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2979));
        // Level-26 entries use 150 per level above 25. At ilevel 30 they give 750, matching the
        // level-21 entries, and they pull ahead at higher levels.
        if (ilevel > 25)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 25) * 150));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(26));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2981));
        if (ilevel > 25)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 25) * 150));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(26));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(639));
        tmp.AsArray.Add(LPCValueFactory.Create(1));
        tmp.AsArray.Add(LPCValueFactory.Create(20503));
        mp.AsMapping.Add("level", LPCValueFactory.Create(30));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        // Returns the wrapping LPC value, not the ret view.
        return prop_data;
    }
    /// <summary>
    /// Looks up two costs from brackets five levels wide: iLevel 1 to 5, then 6 to 10, and so on up
    /// to 55, with every level above 55 taking the last value. Example: iLevel 18 with iVipLv 4
    /// gives lineage_point 3500 and gem 148, while iVipLv 3 gives only lineage_point 3500. A zero
    /// or negative iLevel falls into the first bracket. The result is an LPC mapping returned as
    /// object.
    /// </summary>
    private static object CALC_BOOK_UPGRADE_COST(int iLevel, int iVipLv)
    {
        LPCValue ret = LPCValueFactory.CreateMapping();
        int iVal = 0;
        // The chain checks in ascending order, so each test needs only an upper bound; lower
        // levels have already been caught by earlier branches.
        if (iLevel <= 5)
            iVal = 500;
        else if (iLevel <= 10)
            iVal = 1000;
        else if (iLevel <= 15)
            iVal = 1500;
        else if (iLevel <= 20)
            iVal = 3500;
        else if (iLevel <= 25)
            iVal = 6000;
        else if (iLevel <= 30)
            iVal = 12000;
        else if (iLevel <= 35)
            iVal = 20000;
        else if (iLevel <= 40)
            iVal = 30000;
        else if (iLevel <= 45)
            iVal = 35000;
        else if (iLevel <= 50)
            iVal = 40000;
        else if (iLevel <= 55)
            iVal = 45000;
        else
            iVal = 50000;

        // lineage_point is added before the VIP check, so every result has this key.
        ret.AsMapping.Add("lineage_point", LPCValueFactory.Create(iVal));
        // Below VIP level 4 the mapping has no gem key at all rather than a zero value, so callers
        // must check for the key before reading it.
        if (iVipLv >= 4)
        {
            // iVal is reused here. Since it is an int passed by value, the lineage_point entry
            // already created keeps its amount, and reassigning iVal changes only the gem cost.
            if (iLevel <= 5)
                iVal = 28;
            else if (iLevel <= 10)
                iVal = 48;
            else if (iLevel <= 15)
                iVal = 68;
            else if (iLevel <= 20)
                iVal = 148;
            else if (iLevel <= 25)
                iVal = 228;
            else if (iLevel <= 30)
                iVal = 428;
            else if (iLevel <= 35)
                iVal = 698;
            else if (iLevel <= 40)
                iVal = 998;
            else if (iLevel <= 45)
                iVal = 1098;
            else if (iLevel <= 50)
                iVal = 1228;
            else if (iLevel <= 55)
                iVal = 1368;
            else
                iVal = 1498;
            // The gem brackets use the same level boundaries as lineage_point; for example, iLevel
            // 56 or more gives 1498.
            ret.AsMapping.Add("gem", LPCValueFactory.Create(iVal));
        }
        return ret;
    }
    /// <summary>
    /// Builds the same eleven-entry layout and scaling as CALC_BOOK_SSKSCG_PROP for levels 1 to 30;
    /// only the third integer in the three fixed entries differs. Example for ilevel 27: level-1
    /// entries 810, level-11 entries 510, level-21 entries 525, level-26 entries 300. A zero or
    /// negative ilevel makes every scaled value "?".
    /// </summary>
    private static object CALC_BOOK_WNSDZF_PROP(int ilevel)
    {
        LPCValue prop_data = LPCValueFactory.CreateArray();
        LPCArray ret = prop_data.AsArray;
        LPCValue tmp = LPCValueFactory.CreateArray();
        LPCValue mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(25));
        if (ilevel > 0)
            tmp.AsArray.Add(LPCValueFactory.Create(ilevel * 30));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(1));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(26));
        if (ilevel > 0)
            tmp.AsArray.Add(LPCValueFactory.Create(ilevel * 30));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(1));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        // Here too, the fixed entries at level 10 and level 30 carry identical integers.
        tmp.AsArray.Add(LPCValueFactory.Create(639));
        tmp.AsArray.Add(LPCValueFactory.Create(1));
        tmp.AsArray.Add(LPCValueFactory.Create(20527));
        mp.AsMapping.Add("level", LPCValueFactory.Create(10));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(10));
        if (ilevel > 10)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 10) * 30));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(11));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2768));
        if (ilevel > 10)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 10) * 30));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(11));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        // This level-20 fixed entry differs from the other two only in its last integer.
        tmp.AsArray.Add(LPCValueFactory.Create(639));
        tmp.AsArray.Add(LPCValueFactory.Create(1));
        tmp.AsArray.Add(LPCValueFactory.Create(20524));
        mp.AsMapping.Add("level", LPCValueFactory.Create(20));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2978));
        if (ilevel > 20)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 20) * 75));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(21));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2980));
        if (ilevel > 20)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 20) * 75));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(21));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2979));
        // Level 26 is the first to get a value here: (26-25)*150 = 150.
        if (ilevel > 25)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 25) * 150));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(26));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2981));
        if (ilevel > 25)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 25) * 150));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(26));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(639));
        tmp.AsArray.Add(LPCValueFactory.Create(1));
        tmp.AsArray.Add(LPCValueFactory.Create(20527));
        mp.AsMapping.Add("level", LPCValueFactory.Create(30));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        return prop_data;
    }
    /// <summary>
    /// Builds the longest table: seventeen entries for levels 1 to 50, still in ascending level
    /// order. The scaling is 50 per level from level 1, 50 above 10, 80 above 20, 96 above 25, 150
    /// above 30 and 100 above 40. Example for ilevel 33: level-1 entries 1650, level-11 entries
    /// 1150, level-21 entries 1040, level-26 entries 768, level-31 entries 450, and the level-41
    /// entry "?".
    /// </summary>
    private static object CALC_BOOK_WRAITH_PROP(int ilevel)
    {
        LPCValue prop_data = LPCValueFactory.CreateArray();
        LPCArray ret = prop_data.AsArray;
        LPCValue tmp = LPCValueFactory.CreateArray();
        LPCValue mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(25));
        if (ilevel > 0)
            tmp.AsArray.Add(LPCValueFactory.Create(ilevel * 50));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(1));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(26));
        if (ilevel > 0)
            tmp.AsArray.Add(LPCValueFactory.Create(ilevel * 50));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(1));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(639));
        tmp.AsArray.Add(LPCValueFactory.Create(1));
        tmp.AsArray.Add(LPCValueFactory.Create(20500));
        mp.AsMapping.Add("level", LPCValueFactory.Create(10));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(10));
        if (ilevel > 10)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 10) * 50));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(11));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2768));
        if (ilevel > 10)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 10) * 50));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(11));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        // This fixed entry has only two integers, unlike the three-integer fixed entries at levels
        // 10, 30 and 50, so code reading prop lengths must handle both sizes.
        tmp.AsArray.Add(LPCValueFactory.Create(4017));
        tmp.AsArray.Add(LPCValueFactory.Create(1));
        mp.AsMapping.Add("level", LPCValueFactory.Create(20));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2978));
        // Level-21 entries here use 80 per level above 20, not the 75 of the other two 30-level
        // tables.
        if (ilevel > 20)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 20) * 80));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(21));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2980));
        if (ilevel > 20)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 20) * 80));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(21));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2979));
        // Level-26 entries use 96 per level above 25: ilevel 30 gives 480, and ilevel 50 gives
        // 2400.
        if (ilevel > 25)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 25) * 96));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(26));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2981));
        if (ilevel > 25)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 25) * 96));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(26));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(639));
        tmp.AsArray.Add(LPCValueFactory.Create(1));
        tmp.AsArray.Add(LPCValueFactory.Create(20500));
        mp.AsMapping.Add("level", LPCValueFactory.Create(30));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        // Three entries unlock at level 31 with the same formula and different leading codes;
        // ilevel 31 gives 150 for each.
        tmp.AsArray.Add(LPCValueFactory.Create(3));
        if (ilevel > 30)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 30) * 150));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(31));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(2767));
        if (ilevel > 30)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 30) * 150));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(31));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(4));
        if (ilevel > 30)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 30) * 150));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(31));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        // Repeats the two-integer fixed entry from level 20, now at level 40.
        tmp.AsArray.Add(LPCValueFactory.Create(4017));
        tmp.AsArray.Add(LPCValueFactory.Create(1));
        mp.AsMapping.Add("level", LPCValueFactory.Create(40));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(13));
        // Only one entry unlocks at level 41, at 100 per level above 40, so ilevel 50 gives 1000.
        if (ilevel > 40)
            tmp.AsArray.Add(LPCValueFactory.Create((ilevel - 40) * 100));
        else
            tmp.AsArray.Add(LPCValueFactory.Create("?"));
        mp.AsMapping.Add("level", LPCValueFactory.Create(41));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        tmp = LPCValueFactory.CreateArray();
        mp = LPCValueFactory.CreateMapping();
        tmp.AsArray.Add(LPCValueFactory.Create(639));
        tmp.AsArray.Add(LPCValueFactory.Create(1));
        // This is the last entry; nothing in the table is keyed above level 50, though the scaled
        // values keep growing for larger ilevel.
        tmp.AsArray.Add(LPCValueFactory.Create(20549));
        mp.AsMapping.Add("level", LPCValueFactory.Create(50));
        mp.AsMapping.Add("prop", tmp);
        ret.Add(mp);
        return prop_data;
    }
}
