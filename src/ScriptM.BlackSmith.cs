using System;
using System.Collections.Generic;
using Logic;
using Logic.LPC;

public partial class ScriptM
{
    /// <summary>
    /// Cost of refining an equipment to level index (from 1): levels 1 and 2 cost 50000 money per
    /// level (50000, 100000), later levels cost gems, 50 at level 3 and doubling per level (100 at
    /// 4, 200 at 5).
    /// </summary>
    private static object CALC_REFINE_GEM_COST(Property equip, int index)
    {
        if (index <= 2)
        {
            return 50000 * index;
        }
        return 50 << (index - 3);
    }

    /// <summary>
    /// The attribute bonus, in percent, of an equipment refined to level index: 10 per level.
    /// </summary>
    private static object CALC_REFINE_EQUIP_ADD_ATT(int index)
    {
        return 10 * index;
    }

    /// <summary>
    /// The blacksmith degree an equipment needs before it can be refined to level index: none for
    /// level 1, then 100 more per level (100 for level 2, 400 for level 5).
    /// </summary>
    private static object CALC_REFINE_BLACKSMITH_DEGREE(int index)
    {
        return 100 * Math.Max(0, index - 1);
    }

    /// <summary>
    /// Cost of identifying tier index (from 0) of an equipment. A tier not yet identified (prop
    /// null) costs 0, 20000, 50000 (money), then 50 and 100 (gems); identifying a tier again costs
    /// 10 gems per tier number (10 for tier 0, 50 for tier 4).
    /// </summary>
    private static object CALC_IDENTIFY_EQUIP_COST(Property equip, int index, LPCValue prop)
    {
        if (prop == null)
        {
            int[] first = { 0, 20000, 50000, 50, 100 };
            return first[Math.Min(index, first.Length - 1)];
        }
        return 10 * (index + 1);
    }

    /// <summary>
    /// Whether an identified tier (prop) is at its best: each property of the tier's template
    /// (minProp, its least values) reaches twice the least value. A tier not identified is not.
    /// </summary>
    private static object CALC_IDENTIFY_MAX_VALUE(Property equip, LPCValue minProp, LPCValue prop)
    {
        if (prop == null)
        {
            return false;
        }
        foreach (LPCValue key in minProp.AsMapping.Keys)
        {
            LPCValue v = prop.AsMapping[key];
            if (v == null || v.AsInt < 2 * minProp.AsMapping[key].AsInt)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// What identifying a tier can give, from the tier's template (minProp): each property with its
    /// range, from the least value to twice it, e.g. 攻击+10~20.
    /// </summary>
    private static object GENERATE_IDENTIFY_EQUIP_PROPS(Property equip, LPCValue minProp)
    {
        List<string> desc = new List<string>();
        foreach (LPCValue key in minProp.AsMapping.Keys)
        {
            int min = minProp.AsMapping[key].AsInt;
            desc.Add(string.Format("{0}+{1}~{2}", PropM.GetPropName(key.AsString), min, 2 * min));
        }
        return string.Join("，", desc);
    }
}
