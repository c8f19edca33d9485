/*
 * Builds text blocks by joining static members of L in a fixed order, with one method per numbered
 * suffix; each takes an int own and returns the joined string typed as object. Three methods
 * (suffixes 37, 48 and 6) pick one of three fixed runs of members by own: exactly 0, exactly 1, or
 * 2 and above. All the others ignore own and always join the same run. No method reads or writes
 * any field, so calls can come in any order and give equal results while the L members are
 * unchanged. Methods sit in text order of their names, so suffix 4 falls between 39 and 40.
 */
using UnityEngine;


public partial class ScriptM
{
    /// <summary>
    /// Picks one of three 16-member runs by own. The checks are separate ifs, but their ranges
    /// never overlap, so at most one run is appended. A negative own matches none and yields an
    /// empty string.
    /// </summary>
    static object CALC_JIGSAW_REWARD_SUIT_37(int own)
	{
		// The accumulator starts as string.Empty, not null, so every path returns a non-null
		// string, including a negative own that skips all three blocks. In C# concatenation a null
		// member adds nothing and does not throw.
		string ret = string.Empty;
		// own == 0 appends members 1 to 16 in order; the order of these lines is the order of the
		// text, so reordering them changes the output.
		if (own == 0) {
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_1;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_2;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_3;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_4;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_5;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_6;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_7;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_8;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_9;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_10;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_11;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_12;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_13;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_14;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_15;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_16;
		}
		// own == 1 appends members 17 to 32. Values 0 and 1 are tested for equality, not as
		// ranges, so each selects exactly one block.
		if (own == 1) {
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_17;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_18;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_19;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_20;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_21;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_22;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_23;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_24;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_25;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_26;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_27;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_28;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_29;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_30;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_31;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_32;
		}
		// Any own of 2 or more falls here, so own = 2 and own = 500 give the same members 33 to
		// 48. Only negative values reach the return with nothing appended.
		if (own >= 2) {
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_33;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_34;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_35;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_36;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_37;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_38;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_39;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_40;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_41;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_42;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_43;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_44;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_45;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_46;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_47;
			ret += L.CALC_JIGSAW_REWARD_SUIT_37_48;
		}
		// The declared type is object, so a caller must cast to string before using string
		// members; the value is the concatenated text itself.
		return ret;
	}
	
	
	/// <summary>
	/// Ignores own and always joins members 1 to 4; calls with 0 and 7 give the same text.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_38(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_38_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_38_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_38_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_38_4;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 23 in order whatever own is; the parameter stays only to keep the shared
	/// int-to-object shape.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_39(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_7;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_8;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_9;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_10;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_11;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_12;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_13;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_14;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_15;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_16;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_17;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_18;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_19;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_20;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_21;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_22;
		ret += L.CALC_JIGSAW_REWARD_SUIT_39_23;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 3 regardless of own. In text order of names this suffix comes after 39,
	/// not after 3.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_4(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_4_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_4_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_4_3;
		return ret;
	}
	
	
	/// <summary>
	/// Always joins members 1 to 22 in order; own has no effect on the result.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_40(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_7;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_8;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_9;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_10;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_11;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_12;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_13;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_14;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_15;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_16;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_17;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_18;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_19;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_20;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_21;
		ret += L.CALC_JIGSAW_REWARD_SUIT_40_22;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 22 without reading own; the line order fixes the order of the text.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_41(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_7;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_8;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_9;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_10;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_11;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_12;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_13;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_14;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_15;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_16;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_17;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_18;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_19;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_20;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_21;
		ret += L.CALC_JIGSAW_REWARD_SUIT_41_22;
		return ret;
	}
	
	
	/// <summary>
	/// Returns members 1 to 4 joined, the same for every value of own.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_42(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_42_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_42_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_42_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_42_4;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 7 in order; own is never read.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_43(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_43_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_43_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_43_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_43_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_43_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_43_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_43_7;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 17 in order for any own, so a negative own still gives the full text.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_44(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_7;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_8;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_9;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_10;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_11;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_12;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_13;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_14;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_15;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_16;
		ret += L.CALC_JIGSAW_REWARD_SUIT_44_17;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 7 whatever own holds.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_45(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_45_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_45_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_45_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_45_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_45_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_45_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_45_7;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 7 in order; own is unused, so every call with unchanged L members gives
	/// equal text.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_46(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_46_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_46_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_46_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_46_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_46_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_46_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_46_7;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 3; own is ignored.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_47(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_47_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_47_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_47_3;
		return ret;
	}
	
	
	/// <summary>
	/// Same three-way choice as suffix 37, but with 10 members per block: own 0 gives 1 to 10, own
	/// 1 gives 11 to 20, own of 2 or more gives 21 to 30, and a negative own gives an empty string.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_48(int own)
	{
		string ret = string.Empty;
		// Exact match on 0 selects the first ten members.
		if (own == 0) {
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_1;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_2;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_3;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_4;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_5;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_6;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_7;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_8;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_9;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_10;
		}
		// Exact match on 1 selects members 11 to 20; this test is independent of the one above,
		// but both cannot be true at once.
		if (own == 1) {
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_11;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_12;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_13;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_14;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_15;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_16;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_17;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_18;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_19;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_20;
		}
		// Catches every own from 2 upward, so own = 3 and own = 2 produce identical text.
		if (own >= 2) {
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_21;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_22;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_23;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_24;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_25;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_26;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_27;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_28;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_29;
			ret += L.CALC_JIGSAW_REWARD_SUIT_48_30;
		}
		// Reached with an empty string only when own is negative, since no block then applies.
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 4 regardless of own.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_49(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_49_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_49_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_49_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_49_4;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 3 for every own; in name order this suffix follows 49.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_5(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_5_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_5_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_5_3;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 4, ignoring own.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_50(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_50_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_50_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_50_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_50_4;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 4 in order; own is not read.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_51(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_51_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_51_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_51_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_51_4;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 4; the result does not depend on own.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_52(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_52_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_52_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_52_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_52_4;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 4 for any own.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_53(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_53_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_53_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_53_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_53_4;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 10 in order; own is ignored.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_54(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_54_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_54_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_54_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_54_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_54_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_54_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_54_7;
		ret += L.CALC_JIGSAW_REWARD_SUIT_54_8;
		ret += L.CALC_JIGSAW_REWARD_SUIT_54_9;
		ret += L.CALC_JIGSAW_REWARD_SUIT_54_10;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 10 without reading own.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_55(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_55_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_55_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_55_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_55_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_55_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_55_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_55_7;
		ret += L.CALC_JIGSAW_REWARD_SUIT_55_8;
		ret += L.CALC_JIGSAW_REWARD_SUIT_55_9;
		ret += L.CALC_JIGSAW_REWARD_SUIT_55_10;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 10 whatever own holds.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_56(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_56_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_56_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_56_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_56_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_56_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_56_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_56_7;
		ret += L.CALC_JIGSAW_REWARD_SUIT_56_8;
		ret += L.CALC_JIGSAW_REWARD_SUIT_56_9;
		ret += L.CALC_JIGSAW_REWARD_SUIT_56_10;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 10; own has no effect.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_57(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_57_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_57_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_57_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_57_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_57_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_57_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_57_7;
		ret += L.CALC_JIGSAW_REWARD_SUIT_57_8;
		ret += L.CALC_JIGSAW_REWARD_SUIT_57_9;
		ret += L.CALC_JIGSAW_REWARD_SUIT_57_10;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 10 in order, the same for any own.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_58(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_58_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_58_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_58_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_58_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_58_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_58_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_58_7;
		ret += L.CALC_JIGSAW_REWARD_SUIT_58_8;
		ret += L.CALC_JIGSAW_REWARD_SUIT_58_9;
		ret += L.CALC_JIGSAW_REWARD_SUIT_58_10;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 12 regardless of own.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_59(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_59_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_59_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_59_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_59_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_59_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_59_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_59_7;
		ret += L.CALC_JIGSAW_REWARD_SUIT_59_8;
		ret += L.CALC_JIGSAW_REWARD_SUIT_59_9;
		ret += L.CALC_JIGSAW_REWARD_SUIT_59_10;
		ret += L.CALC_JIGSAW_REWARD_SUIT_59_11;
		ret += L.CALC_JIGSAW_REWARD_SUIT_59_12;
		return ret;
	}
	
	
	/// <summary>
	/// Three-way choice by own with 10 members per block, laid out like suffix 48: own 0 gives 1 to
	/// 10, own 1 gives 11 to 20, own 2 or more gives 21 to 30, and a negative own gives an empty
	/// string.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_6(int own)
	{
		string ret = string.Empty;
		// Only own == 0 appends the first ten members.
		if (own == 0) {
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_1;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_2;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_3;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_4;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_5;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_6;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_7;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_8;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_9;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_10;
		}
		// Only own == 1 appends members 11 to 20.
		if (own == 1) {
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_11;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_12;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_13;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_14;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_15;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_16;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_17;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_18;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_19;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_20;
		}
		// Any own of 2 or more appends members 21 to 30; for example own = 9 takes this block.
		if (own >= 2) {
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_21;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_22;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_23;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_24;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_25;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_26;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_27;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_28;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_29;
			ret += L.CALC_JIGSAW_REWARD_SUIT_6_30;
		}
		// Returns the one block chosen above, or an empty string when own is negative.
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 6, ignoring own; in name order this suffix follows 6.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_60(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_60_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_60_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_60_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_60_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_60_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_60_6;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 5 for any own.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_61(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_61_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_61_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_61_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_61_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_61_5;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 6 in order; own is not read.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_62(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_62_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_62_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_62_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_62_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_62_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_62_6;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 7 regardless of own.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_63(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_63_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_63_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_63_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_63_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_63_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_63_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_63_7;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 9; own has no effect.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_64(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_64_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_64_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_64_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_64_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_64_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_64_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_64_7;
		ret += L.CALC_JIGSAW_REWARD_SUIT_64_8;
		ret += L.CALC_JIGSAW_REWARD_SUIT_64_9;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 7 whatever own holds.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_65(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_65_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_65_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_65_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_65_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_65_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_65_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_65_7;
		return ret;
	}
	
	
	/// <summary>
	/// Joins members 1 to 7 in order, ignoring own, like suffixes 63 and 65.
	/// </summary>
	static object CALC_JIGSAW_REWARD_SUIT_66(int own)
	{
		string ret = string.Empty;
		ret += L.CALC_JIGSAW_REWARD_SUIT_66_1;
		ret += L.CALC_JIGSAW_REWARD_SUIT_66_2;
		ret += L.CALC_JIGSAW_REWARD_SUIT_66_3;
		ret += L.CALC_JIGSAW_REWARD_SUIT_66_4;
		ret += L.CALC_JIGSAW_REWARD_SUIT_66_5;
		ret += L.CALC_JIGSAW_REWARD_SUIT_66_6;
		ret += L.CALC_JIGSAW_REWARD_SUIT_66_7;
		return ret;
	}
}
