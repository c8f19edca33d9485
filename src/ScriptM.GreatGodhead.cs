/*
 * Builds, for one skill level, the list of bonus properties the skill grants now and the next ones
 * it will grant, as an LPC array of mappings. Each mapping holds a "prop" pair [id, amount] and a
 * "level". Seven ladder props rise one step every 10 levels from staggered start levels; only the
 * nearest next step among them is kept as a preview. Four more props read lookup tables and
 * preview their next rise whenever one is left. Current entries come first in a fixed order,
 * followed by previews sorted by level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Logic;
using Logic.LPC;

/// <summary>
/// 脚本管理器。
/// </summary>
public partial class ScriptM
{
	/// <summary>
	/// skill_level must lie in 0..54; above that, the lookups by skill_level/5 and
	/// (skill_level-25)/10 run past their tables. Example, skill_level 0: nothing is earned yet,
	/// and the previews are prop 5 at level 1, 4694 at level 5 and 4692 at level 10, so the result
	/// holds three mappings ordered 1, 5, 10.
	/// </summary>
	private static object EX_SKILLS_PROP_GREAT_GODHEAD(int skill_level)
	{
		// Lowest next-step level found so far among the ladder props; int.MaxValue means none was
		// found.
		int min_lvl = int.MaxValue;

		// Levels of the preview entries to emit. The ladder winner joins this list only at the
		// end, through min_lvl.
		List<int> ret_keys = new List<int>();
		// Preview mappings keyed by level. Keys cannot repeat, which matters because
		// Dictionary.Add throws on a repeat. Each ladder key must be below min_lvl, so those keys
		// strictly decrease, and they end in 1-4 or 6-9, while table-driven keys end in 0 or 5.
		Dictionary<int, LPCValue> ex_skills_table = new Dictionary<int, LPCValue>();

		// Current bonuses are appended here in a fixed order, and previews are appended after them
		// at the end.
		LPCValue ret = LPCValueFactory.CreateArray();
		LPCValue ar;
		LPCValue mp;
		int d;

		// The value rises by one each 10 levels, starting at level 1. For example, skill_level 12
		// gives index (12+9)/10 = 2, so d = 2; skill_level 0 gives index 0, so d = 0 and nothing
		// is earned. Levels 51-54 reach index 6 and keep the full 5.
		d = new int[] { 0, 1, 2, 3, 4, 5, 5 }[(skill_level + 9) / 10];
		if (d > 0)
		{
			// The "level" stored here is the level at which the prop first unlocks, not the
			// caller's current level.
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(5));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(1));
			ret.AsArray.Add(mp);
		}
		// Next level at which prop 5 steps up, which is the start of the next 10-level band. For
		// skill_level 12, index 2 gives 1+20=21, and (21+9)/10=3 picks a step of 1.
		int tmp_level = 1 + (skill_level + 9) / 10 * 10;
		// The step size at that next level is 1 while the level is still in range. The trailing 0s
		// mark that the bonus is past its last step.
		d = new int[] { 0, 1, 1, 1, 1, 1, 0, 0 }[(tmp_level + 9) / 10];
		// 41 is the last step. At skill_level 41 the next level would be 51, which is dropped, so
		// a maxed prop gets no preview. The < min_lvl test keeps only the nearest ladder step; on
		// a tie the earlier prop wins.
		if (tmp_level <= 41 && tmp_level < min_lvl && d > 0)
		{
			min_lvl = tmp_level;
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(5));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(tmp_level));
			ex_skills_table.Add(tmp_level, mp);
		}

		// Same ladder shifted one level: prop 6 starts at 2, so offset 8 makes 2, 12 … 42 its step
		// points. At skill_level 12, (12+8)/10=2 gives an amount of 2.
		d = new int[] { 0, 1, 2, 3, 4, 5, 5 }[(skill_level + 8) / 10];
		if (d > 0)
		{
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(6));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(2));
			ret.AsArray.Add(mp);
		}
		tmp_level = 2 + (skill_level + 8) / 10 * 10;
		d = new int[] { 0, 1, 1, 1, 1, 1, 0, 0 }[(tmp_level + 8) / 10];
		// For skill_level 12 this candidate is 22, which loses to the 21 already held in min_lvl.
		if (tmp_level <= 42 && tmp_level < min_lvl && d > 0)
		{
			min_lvl = tmp_level;
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(6));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(tmp_level));
			ex_skills_table.Add(tmp_level, mp);
		}

		d = new int[] { 0, 1, 2, 3, 4, 5, 5 }[(skill_level + 7) / 10];
		if (d > 0)
		{
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(8));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(3));
			ret.AsArray.Add(mp);
		}
		tmp_level = 3 + (skill_level + 7) / 10 * 10;
		d = new int[] { 0, 1, 1, 1, 1, 1, 0, 0 }[(tmp_level + 7) / 10];
		// Prop 8's last step is at 43 and the step after it, 53, is above 48, so this bound
		// behaves like 43.
		if (tmp_level <= 48 && tmp_level < min_lvl && d > 0)
		{
			min_lvl = tmp_level;
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(8));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(tmp_level));
			ex_skills_table.Add(tmp_level, mp);
		}

		d = new int[] { 0, 1, 2, 3, 4, 5, 5 }[(skill_level + 6) / 10];
		if (d > 0)
		{
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(7));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(4));
			ret.AsArray.Add(mp);
		}
		tmp_level = 4 + (skill_level + 6) / 10 * 10;
		d = new int[] { 0, 1, 1, 1, 1, 1, 0, 0 }[(tmp_level + 6) / 10];
		if (tmp_level <= 44 && tmp_level < min_lvl && d > 0)
		{
			min_lvl = tmp_level;
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(7));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(tmp_level));
			ex_skills_table.Add(tmp_level, mp);
		}

		// Props 2905-2909 start at levels 6-9 and add 30 per step. At skill_level 26, prop 2905
		// gets index (26+4)/10=3 and an amount of 90. The trailing 0 would need skill_level 56,
		// which is outside the valid range.
		d = new int[] { 0, 30, 60, 90, 120, 150, 0 }[(skill_level + 4) / 10];
		if (d > 0)
		{
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(2905));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(6));
			ret.AsArray.Add(mp);
		}
		// Each preview here is one further step of 30, at the start of the following band; the
		// caps 46-49 are each prop's last step.
		tmp_level = 6 + (skill_level + 4) / 10 * 10;
		d = new int[] { 0, 30, 30, 30, 30, 30, 0 }[(tmp_level + 4) / 10];
		if (tmp_level <= 46 && tmp_level < min_lvl && d > 0)
		{
			min_lvl = tmp_level;
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(2905));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(tmp_level));
			ex_skills_table.Add(tmp_level, mp);
		}

		d = new int[] { 0, 30, 60, 90, 120, 150, 0 }[(skill_level + 3) / 10];
		if (d > 0)
		{
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(2907));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(7));
			ret.AsArray.Add(mp);
		}
		tmp_level = 7 + (skill_level + 3) / 10 * 10;
		d = new int[] { 0, 30, 30, 30, 30, 30, 0 }[(tmp_level + 3) / 10];
		if (tmp_level <= 47 && tmp_level < min_lvl && d > 0)
		{
			min_lvl = tmp_level;
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(2907));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(tmp_level));
			ex_skills_table.Add(tmp_level, mp);
		}

		d = new int[] { 0, 30, 60, 90, 120, 150, 0 }[(skill_level + 2) / 10];
		if (d > 0)
		{
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(2908));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(8));
			ret.AsArray.Add(mp);
		}
		tmp_level = 8 + (skill_level + 2) / 10 * 10;
		d = new int[] { 0, 30, 30, 30, 30, 30, 0 }[(tmp_level + 2) / 10];
		if (tmp_level <= 48 && tmp_level < min_lvl && d > 0)
		{
			min_lvl = tmp_level;
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(2908));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(tmp_level));
			ex_skills_table.Add(tmp_level, mp);
		}

		d = new int[] { 0, 30, 60, 90, 120, 150, 0 }[(skill_level + 1) / 10];
		if (d > 0)
		{
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(2909));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(9));
			ret.AsArray.Add(mp);
		}
		tmp_level = 9 + (skill_level + 1) / 10 * 10;
		d = new int[] { 0, 30, 30, 30, 30, 30, 0 }[(tmp_level + 1) / 10];
		if (tmp_level <= 49 && tmp_level < min_lvl && d > 0)
		{
			min_lvl = tmp_level;
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(2909));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(tmp_level));
			ex_skills_table.Add(tmp_level, mp);
		}

		// Prop 4694 rises 0, 1, 2, 3, 4 over 5-level buckets. max_levels_table gives the current
		// amount and min_levels_table gives the level of the next rise: 5, 15, 25, 30. At
		// skill_level 17, bucket 3 gives an amount of 2 and a next rise at 25.
		int[] max_levels_table = { 0, 1, 1, 2, 2, 3, 4, 4, 4, 4, 4 };
		int[] min_levels_table = { 5, 15, 15, 25, 25, 30, 40, 40, 40, 40, 40 };
		d = max_levels_table[skill_level / 5];
		if (d > 0)
		{
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(4694));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(5));
			ret.AsArray.Add(mp);
		}
		tmp_level = min_levels_table[skill_level / 5];
		// From skill_level 30 the amount is 4 and the table gives 40, which fails this test, so no
		// preview appears. Each rise adds 1, hence the fixed amount of 1 below.
		if (tmp_level <= 30)
		{
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(4694));
			ar.AsArray.Add(LPCValueFactory.Create(1));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(tmp_level));
			// Table previews skip the min_lvl contest and are emitted whenever the prop can still
			// rise.
			ret_keys.Add(tmp_level);
			ex_skills_table.Add(tmp_level, mp);
		}

		// Prop 4692 is 0 below level 10, 1 for 10-19 and 2 from 20. Its previews are therefore
		// only at 10 and 20.
		int[] max_levels_table2 = { 0, 1, 2, 2, 2, 2 };
		int[] min_levels_table2 = { 10, 20, 30, 40, 50, 60, 70 };
		d = max_levels_table2[skill_level / 10];
		if (d > 0)
		{
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(4692));
			ar.AsArray.Add(LPCValueFactory.Create(d));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(10));
			ret.AsArray.Add(mp);
		}
		tmp_level = min_levels_table2[skill_level / 10];
		if (tmp_level <= 20)
		{
			ar = LPCValueFactory.CreateArray();
			ar.AsArray.Add(LPCValueFactory.Create(4692));
			ar.AsArray.Add(LPCValueFactory.Create(1));
			mp = LPCValueFactory.CreateMapping();
			mp.AsMapping.Add("prop", ar);
			mp.AsMapping.Add("level", LPCValueFactory.Create(tmp_level));
			ret_keys.Add(tmp_level);
			ex_skills_table.Add(tmp_level, mp);
		}

		// Prop 497 is handled only from skill_level 25, so its preview at 35 first appears then.
		// Bands of (skill_level-25)/10: 25-34 gives amount 0 and a preview at 35; 35-44 gives 50
		// and a preview at 45; 45-54 gives 100, and its 50 fails the cap of 45.
		if (skill_level >= 25)
		{
			int[] max_levels_table3 = { 0, 50, 100 };
			int[] min_levels_table3 = { 35, 45, 50 };
			d = max_levels_table3[(skill_level - 25) / 10];
			if (d > 0)
			{
				ar = LPCValueFactory.CreateArray();
				ar.AsArray.Add(LPCValueFactory.Create(497));
				ar.AsArray.Add(LPCValueFactory.Create(d));
				mp = LPCValueFactory.CreateMapping();
				mp.AsMapping.Add("prop", ar);
				mp.AsMapping.Add("level", LPCValueFactory.Create(35));
				ret.AsArray.Add(mp);
			}
			tmp_level = min_levels_table3[(skill_level - 25) / 10];
			if (tmp_level <= 45)
			{
				ar = LPCValueFactory.CreateArray();
				ar.AsArray.Add(LPCValueFactory.Create(497));
				// Each rise of prop 497 adds 50, so the preview shows that fixed step.
				ar.AsArray.Add(LPCValueFactory.Create(50));
				mp = LPCValueFactory.CreateMapping();
				mp.AsMapping.Add("prop", ar);
				mp.AsMapping.Add("level", LPCValueFactory.Create(tmp_level));
				ret_keys.Add(tmp_level);
				ex_skills_table.Add(tmp_level, mp);
			}
		}

		// Prop 2797 follows the same scheme from 30. Levels 30-39 give amount 0 and a preview at
		// 40; 40-49 give 50 and a preview at 50; 50 and up give 100 and no preview.
		if (skill_level >= 30)
		{
			int[] max_levels_table4 = { 0, 50, 100 };
			int[] min_levels_table4 = { 40, 50, 60 };
			d = max_levels_table4[(skill_level - 30) / 10];
			if (d > 0)
			{
				ar = LPCValueFactory.CreateArray();
				ar.AsArray.Add(LPCValueFactory.Create(2797));
				ar.AsArray.Add(LPCValueFactory.Create(d));
				mp = LPCValueFactory.CreateMapping();
				mp.AsMapping.Add("prop", ar);
				mp.AsMapping.Add("level", LPCValueFactory.Create(40));
				ret.AsArray.Add(mp);
			}
			tmp_level = min_levels_table4[(skill_level - 30) / 10];
			if (tmp_level <= 50)
			{
				ar = LPCValueFactory.CreateArray();
				ar.AsArray.Add(LPCValueFactory.Create(2797));
				ar.AsArray.Add(LPCValueFactory.Create(50));
				mp = LPCValueFactory.CreateMapping();
				mp.AsMapping.Add("prop", ar);
				mp.AsMapping.Add("level", LPCValueFactory.Create(tmp_level));
				ret_keys.Add(tmp_level);
				ex_skills_table.Add(tmp_level, mp);
			}
		}

		// Only the nearest ladder step is emitted. Ladder entries stored earlier under higher
		// levels stay in ex_skills_table but are never listed in ret_keys.
		if (min_lvl != int.MaxValue)
		{
			ret_keys.Add(min_lvl);
		}

		// Sorting puts the previews in ascending level order; for skill_level 0 the keys [5, 10,
		// 1] become [1, 5, 10].
		ret_keys.Sort();
		for (int i = 0; i < ret_keys.Count; i++)
		{
			ret.AsArray.Add(ex_skills_table[ret_keys[i]]);
		}

		return ret;
	}
}
