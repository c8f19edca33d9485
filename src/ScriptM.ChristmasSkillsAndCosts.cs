/*
 * Builds level-gated skill property tables and fixed purchase prices as LPC values. The two
 * property builders each return an array of mappings with "level" and "prop" keys. Stat entries
 * carry a number scaled from the skill level, or "?" until their level is reached. Reward entries
 * are held in the local prop and placed or dropped depending on the level. The other methods map a
 * layer number, skill level or attempt count to a price, either as a bare int or as a mapping with
 * "cost" and "tag". No state is kept between calls, and each call builds fresh values.
 */
using Logic;
using Logic.LPC;
public partial class ScriptM
{
	/// <summary>
	/// Every call yields eight entries at levels 1, 6, 11, 16 and 21 (stat entries) and 10, 15, 20
	/// and 25 (reward entries), minus any reward entry that is dropped. The stat entries always
	/// appear in level order. Example for skill_level 7: level 1 holds 7*40 = 280, level 6 holds
	/// (7-5)*100 = 200, and levels 11, 16 and 21 hold "?".
	/// </summary>
	private static object CALC_CHRISTMAS_PROP(int skill_level)
	{
	    LPCValue prop = null;
	    // prop_list_array is a handle on prop_list's array, so adding through it fills the value
	    // that is returned.
	    LPCValue prop_list = LPCValueFactory.CreateArray();
	    LPCArray prop_list_array = prop_list.AsArray;
	    LPCValue prop_item = LPCValueFactory.CreateArray();
		LPCValue mapping = LPCValueFactory.CreateMapping();
	
	    // Each stat prop is a two-element array: an id, then either the scaled amount or the
	    // string "?".
	    prop_item.AsArray.Add( LPCValueFactory.Create(2796) );
	    // A skill_level of zero or below yields "?" here, so a non-positive product is never
	    // stored.
	    if( skill_level > 0)
	      prop_item.AsArray.Add( LPCValueFactory.Create( skill_level * 40 ) );
	    else
	      prop_item.AsArray.Add( LPCValueFactory.Create( "?" ) );
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(1));
	    mapping.AsMapping.Add("prop", prop_item);
	    prop_list_array.Add(mapping);
	
	    prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add( LPCValueFactory.Create(3) );
	    // The amount counts only the levels above the threshold. At skill_level 6 this gives
	    // (6-5)*100 = 100.
	    if( skill_level > 5 )
	       prop_item.AsArray.Add( LPCValueFactory.Create((skill_level - 5) * 100) );
	    else
	       prop_item.AsArray.Add( LPCValueFactory.Create("?") );
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(6));
	    mapping.AsMapping.Add("prop", prop_item);
	    prop_list_array.Add(mapping);
	
	    prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    // Reward props are five-element arrays whose only difference between tiers is the last
	    // element, which runs 1 to 4 for levels 10, 15, 20 and 25.
	    prop_item.AsArray.Add(LPCValueFactory.Create( 4693 ));
	    prop_item.AsArray.Add( LPCValueFactory.Create(200));
	    prop_item.AsArray.Add( LPCValueFactory.Create(22180 ));
	    prop_item.AsArray.Add( LPCValueFactory.Create(1));
	    prop_item.AsArray.Add( LPCValueFactory.Create(1 ));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(10));
	    mapping.AsMapping.Add("prop", prop_item);

	    // This entry is not appended yet. The level checks below (< 11, < 15) decide whether it lands before
	    // or after the tier-11 entry, or whether it is dropped.
	    prop = mapping;
    	// Below level 11 the tier-10 reward goes in ahead of the tier-11 stat entry, so the list
    	// stays in level order.
    	if (skill_level < 11 && prop != null) {
      		prop_list_array.Add(prop);
      		prop = null;
    	}
    	prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add(LPCValueFactory.Create( 2787 ));
	    if( skill_level > 10 )
	      prop_item.AsArray.Add(LPCValueFactory.Create((skill_level - 10) * 30));
	    else
	      prop_item.AsArray.Add(LPCValueFactory.Create("?"));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(11));
	    mapping.AsMapping.Add("prop", prop_item);
	    prop_list_array.Add(mapping);
	
	    // For levels 11 to 14, the held tier-10 reward is placed just after the tier-11 entry.
	    // Example at skill_level 12: the order is 1, 6, 11, 10, 15, 16, 20, 21, 25.
	    if (skill_level < 15 && prop != null) {
	      prop_list_array.Add(prop);
	      prop = null;
	    }
	
	    prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add(LPCValueFactory.Create( 4693 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 200 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 22180 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 1 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 2 ));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(15));
	    mapping.AsMapping.Add("prop", prop_item);
	    
	    // Overwriting prop discards a tier-10 reward that is still held, which happens only when
	    // skill_level is 15 or more.
	    prop = mapping;
    
	    // The same pattern repeats for each reward. Below its level plus one it is appended before
	    // the next stat entry. From there up to the next reward level it follows that stat entry.
	    // Beyond that it is dropped.
	    if (skill_level < 16 && prop != null) {
	      prop_list_array.Add( prop);
	      prop = null;
	    }
	
	    prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add(LPCValueFactory.Create( 496));
	    if( skill_level > 15 )
	        prop_item.AsArray.Add(LPCValueFactory.Create((skill_level - 15) * 50));
	    else
	        prop_item.AsArray.Add(LPCValueFactory.Create("?"));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(16));
	    mapping.AsMapping.Add("prop", prop_item);
	    prop_list_array.Add(mapping);
	
	    // Example at skill_level 17: tier 10 was dropped, and tier 15 lands after tier 16, giving
	    // 1, 6, 11, 16, 15, 20, 21, 25.
	    if (skill_level < 20 && prop != null) {
	      prop_list_array.Add( prop );
	      prop = null;
	    }
	
	    prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add(LPCValueFactory.Create( 4693 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 200 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 22180 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 1 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 3 ));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(20));
	    mapping.AsMapping.Add("prop", prop_item);
	    
	    // At skill_level 25 or above, this tier-20 reward is never appended, because nothing after
	    // the tier-21 check adds prop.
	    prop = mapping;
    	if (skill_level < 21 && prop != null) {
      		prop_list_array.Add( prop );
      		prop = null;
    	}
    	prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add( LPCValueFactory.Create( 2977 ));
	    if( skill_level > 20 )
		     prop_item.AsArray.Add( LPCValueFactory.Create((skill_level - 20 )* 60));
	    else
		     prop_item.AsArray.Add( LPCValueFactory.Create("?"));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(21));
	    mapping.AsMapping.Add("prop", prop_item);
	    prop_list_array.Add(mapping);
	
	    if (skill_level < 25 && prop != null) {
	      prop_list_array.Add( prop );
	      prop = null;
	    }
	    prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add(LPCValueFactory.Create( 4693 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 200 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 22180 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 1 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 4 ));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(25));
	    mapping.AsMapping.Add("prop", prop_item);
	    // The last reward entry is added unconditionally. It therefore appears at every
	    // skill_level, including levels past 25.
	    prop_list_array.Add(mapping);
	
	    // The returned value is the LPCValue array, passed back as object.
	    return prop_list;
	}
  /// <summary>
  /// Follows the same scheme as CALC_CHRISTMAS_PROP with different ids and factors. The stat
  /// entries sit at levels 1, 6, 11, 16, 21 and 26, and the reward entries at 10, 15, 20, 25 and
  /// 30. Example at skill_level 13: level 1 holds 520, level 6 holds 160, level 11 holds 60, and
  /// the rest hold "?".
  /// </summary>
  private static object CALC_CHRIST_ENEMY_PROP(int skill_level)
  {
	    LPCValue prop = null;
	    LPCValue prop_list = LPCValueFactory.CreateArray();
	    LPCArray prop_list_array = prop_list.AsArray;
	    LPCValue prop_item = LPCValueFactory.CreateArray();
		LPCValue mapping = LPCValueFactory.CreateMapping();

	    // The same id is used again for the level-21 stat entry, so one id can occur twice in the
	    // list with different amounts.
	    prop_item.AsArray.Add( LPCValueFactory.Create(2774) );
	    if( skill_level > 0)
	      prop_item.AsArray.Add( LPCValueFactory.Create( skill_level * 40 ));
	    else
	      prop_item.AsArray.Add( LPCValueFactory.Create( "?" ));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(1));
	    mapping.AsMapping.Add("prop", prop_item);
	    prop_list_array.Add(mapping);
	
	    prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add( LPCValueFactory.Create(2795));
	    if( skill_level > 5 )
	       prop_item.AsArray.Add(LPCValueFactory.Create((skill_level - 5) * 20) );
	    else
	       prop_item.AsArray.Add(LPCValueFactory.Create( "?" ));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(6));
	    mapping.AsMapping.Add("prop", prop_item);
	    prop_list_array.Add(mapping);
	
	    prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add( LPCValueFactory.Create(4693) );
	    prop_item.AsArray.Add( LPCValueFactory.Create(200) );
	    prop_item.AsArray.Add( LPCValueFactory.Create(22146));
	    prop_item.AsArray.Add( LPCValueFactory.Create(1) );
	    prop_item.AsArray.Add( LPCValueFactory.Create(1) );
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(10));
	    mapping.AsMapping.Add("prop", prop_item);
	    // Held back like the other reward entries. It is appended by the checks below (< 11, < 15), or
	    // overwritten by the tier-15 entry once skill_level reaches 15.
	    prop = mapping;

    	// Reaching level 10 does not stop this append. At exactly 10 the reward is still placed
    	// before the level-11 entry.
    	if (skill_level < 11 && prop != null) {
      		prop_list_array.Add( prop);
      		prop = null;
    	}
    	
    	prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add(LPCValueFactory.Create( 520));
	    if( skill_level > 10 )
	      prop_item.AsArray.Add(LPCValueFactory.Create((skill_level - 10) * 20));
	    else
	      prop_item.AsArray.Add(LPCValueFactory.Create("?"));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(11));
	    mapping.AsMapping.Add("prop", prop_item);
	    prop_list_array.Add(mapping);
	
	    // For levels 11 to 14, the held tier-10 reward follows the tier-11 stat entry.
	    if (skill_level < 15 && prop != null) {
	     	prop_list_array.Add(prop);
		    prop = null;
	    }
	
	    prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add( LPCValueFactory.Create(4693));
	    prop_item.AsArray.Add( LPCValueFactory.Create(200));
	    prop_item.AsArray.Add( LPCValueFactory.Create(22146 ));
	    prop_item.AsArray.Add( LPCValueFactory.Create(1 ));
	    prop_item.AsArray.Add( LPCValueFactory.Create(2 ));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(15));
	    mapping.AsMapping.Add("prop", prop_item);
	    // Assigning here drops a tier-10 reward that was not yet appended.
	    prop = mapping;

	    if (skill_level < 16 && prop != null) {
	      prop_list_array.Add( prop );
	      prop = null;
	    }
	
	    prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add( LPCValueFactory.Create( 13 ));
	    if( skill_level > 15 )
	         prop_item.AsArray.Add( LPCValueFactory.Create( ( skill_level - 15 ) * 30 ) );
	    else
	         prop_item.AsArray.Add( LPCValueFactory.Create( "?" ));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(16));
	    mapping.AsMapping.Add("prop", prop_item);
	    prop_list_array.Add(mapping);
	
	    if (skill_level < 20 && prop != null) {
	      prop_list_array.Add(prop);
	      prop = null;
	    }
	
	    prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add(LPCValueFactory.Create( 4693 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 200 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 22146 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 1 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 3 ));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(20));
	    mapping.AsMapping.Add("prop", prop_item);
	    prop = mapping;

    	if (skill_level < 21 && prop != null) {
      		prop_list_array.Add( prop );
      		prop = null;
    	}
    	
    	prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add(LPCValueFactory.Create( 2774 ));
		if( skill_level > 20 )
	    	prop_item.AsArray.Add(LPCValueFactory.Create((skill_level - 20 )* 40));
		else
	    	prop_item.AsArray.Add(LPCValueFactory.Create( "?" ));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(21));
	    mapping.AsMapping.Add("prop", prop_item);
	    prop_list_array.Add(mapping);
	
	    // This check adds the held tier-20 reward only when skill_level is 21 to 24. Below 21 it
	    // was appended earlier, and from 25 it has been replaced by the next assignment.
	    if (skill_level < 25 && prop != null) {
	      prop_list_array.Add( prop);
	      prop = null;
	    }
	    prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add(LPCValueFactory.Create( 4693 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 200 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 22146 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 1 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 4 ));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(25));
	    mapping.AsMapping.Add("prop", prop_item);
	    // The tier-25 reward is held and placed by the < 26 and < 30 checks, or dropped when
	    // skill_level is 30 or more.
	    prop = mapping;

	    // Example at skill_level 27: the tier-25 reward is not added here. It is added after the
	    // level-26 entry, since 27 < 30.
	    if (skill_level < 26 && prop != null) {
	      prop_list_array.Add( prop );
	      prop = null;
	    }
	    
	    prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add( LPCValueFactory.Create( 2995 ));
		if( skill_level > 25 )
	    	prop_item.AsArray.Add(LPCValueFactory.Create((skill_level - 25) * 60));
		else
	    	prop_item.AsArray.Add(LPCValueFactory.Create( "?" ));
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(26));
	    mapping.AsMapping.Add("prop", prop_item);
	    prop_list_array.Add(mapping);
	    
	    // Example for the stat entry above: at skill_level 28 it holds (28-25)*60 = 180.
	    if (skill_level < 30 && prop != null) {
	      prop_list_array.Add( prop );
	      prop = null;
	    }
	    
	    prop_item = LPCValueFactory.CreateArray();
		mapping = LPCValueFactory.CreateMapping();
	    prop_item.AsArray.Add(LPCValueFactory.Create( 4693 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 200 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 22146 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 1 ));
	    prop_item.AsArray.Add(LPCValueFactory.Create( 5 ));	    
	    mapping.AsMapping.Add("level", LPCValueFactory.Create(30));
	    mapping.AsMapping.Add("prop", prop_item);
	    // The tier-30 reward is always appended last, whatever the skill_level.
	    prop_list_array.Add(mapping);
	
	    return prop_list;
  }
  
		/// <summary>
		/// Returns a boxed int, not an LPCValue, so callers get a plain number.
		/// </summary>
		private static object CALC_LEARNPOINT_FOR_EXTEND_LIBRARY( int LayerNum )
	{
	 
	 	// Only layers 2 to 5 have their own price. Any other value, including 1, 0, negatives and
	 	// layers above 5, falls through to 100000.
	 	switch( LayerNum )
	 	{
	 	case 2:	return 10000;
	 	case 3:	return 20000;
	 	case 4: return 30000;
	 	case 5:	return 50000;
	 	default:return 100000;
	 	} 
	}
		/// <summary>
		/// Uses the same layer bands as CALC_LEARNPOINT_FOR_EXTEND_LIBRARY, and also returns 100000
		/// for anything outside 2 to 5.
		/// </summary>
		private static object CALC_GEM_FOR_EXTEND_LIBRARY( int LayerNum )
	{
	 	switch( LayerNum )
	 	{
	 	case 2:	return 1888;
	 	case 3:	return 3888;
	 	case 4: return 5888;
	 	case 5:	return 9888;
	 	default:return 100000;
	 	} 
	}
  
  
  		/// <summary>
  		/// Takes no input and returns a new mapping on each call, with a fixed cost of 988 and its
  		/// tag.
  		/// </summary>
  		private static object CALC_COST_FOR_LIGHT_GOD_FIRE()
  {
  		LPCValue mapping = LPCValueFactory.CreateMapping();
  		mapping.AsMapping.Add("cost",LPCValueFactory.Create(988));
  		mapping.AsMapping.Add("tag",LPCValueFactory.Create(L.CALC_COST_FOR_LIGHT_GOD_FIRE_1));
  		return mapping;
  }
  
  
  					/// <summary>
  					/// Prices are set per band of ten levels. Example: level 45 falls in 41 to 50
  					/// and costs 698, while level 150 costs 2588.
  					/// </summary>
  					private static object CALC_COST_FOR_SKILL_RULE_UPGRADE( int level )
	{
		LPCValue mapping = LPCValueFactory.CreateMapping();
				
		// A level of 0 or below matches no branch, so the caller receives an empty mapping with
		// neither "cost" nor "tag".
		if ( level >= 1 && level <= 10 )
		{
	  		mapping.AsMapping.Add("cost",LPCValueFactory.Create(98));
	  		mapping.AsMapping.Add("tag",LPCValueFactory.Create(L.CALC_COST_FOR_SKILL_RULE_UPGRADE_1));
		}
		else if( level >= 11 && level <= 20 )
		{
	  		mapping.AsMapping.Add("cost",LPCValueFactory.Create(198));
	  		mapping.AsMapping.Add("tag",LPCValueFactory.Create(L.CALC_COST_FOR_SKILL_RULE_UPGRADE_2));
		}
		else if( level >= 21 && level <= 30 )
		{
	  		mapping.AsMapping.Add("cost",LPCValueFactory.Create(298));
	  		mapping.AsMapping.Add("tag",LPCValueFactory.Create(L.CALC_COST_FOR_SKILL_RULE_UPGRADE_3));
		}
		else if( level >= 31 && level <= 40 )
		{
	  		mapping.AsMapping.Add("cost",LPCValueFactory.Create(498));
	  		mapping.AsMapping.Add("tag",LPCValueFactory.Create(L.CALC_COST_FOR_SKILL_RULE_UPGRADE_4));
		}
		else if( level >= 41 && level <= 50 )
		{
	  		mapping.AsMapping.Add("cost",LPCValueFactory.Create(698));
	  		mapping.AsMapping.Add("tag",LPCValueFactory.Create(L.CALC_COST_FOR_SKILL_RULE_UPGRADE_5));
		}
		else if( level >= 51 && level <= 60 )
		{
	  		mapping.AsMapping.Add("cost",LPCValueFactory.Create(998));
	  		mapping.AsMapping.Add("tag",LPCValueFactory.Create(L.CALC_COST_FOR_SKILL_RULE_UPGRADE_6));
		}
		else if( level >= 61 && level <= 70 )
		{
	  		mapping.AsMapping.Add("cost",LPCValueFactory.Create(1298));
	  		mapping.AsMapping.Add("tag",LPCValueFactory.Create(L.CALC_COST_FOR_SKILL_RULE_UPGRADE_7));
		}
		else if( level >= 71 && level <= 80 )
		{
	  		mapping.AsMapping.Add("cost",LPCValueFactory.Create(1588));
	  		mapping.AsMapping.Add("tag",LPCValueFactory.Create(L.CALC_COST_FOR_SKILL_RULE_UPGRADE_8));
		}
		else if( level >= 81 && level <= 90 )
		{
	  		mapping.AsMapping.Add("cost",LPCValueFactory.Create(1988));
	  		mapping.AsMapping.Add("tag",LPCValueFactory.Create(L.CALC_COST_FOR_SKILL_RULE_UPGRADE_9));
		}
		else if( level >= 91)
		{
	  		mapping.AsMapping.Add("cost",LPCValueFactory.Create(2588));
	  		mapping.AsMapping.Add("tag",LPCValueFactory.Create(L.CALC_COST_FOR_SKILL_RULE_UPGRADE_10));
		}
		// Each matched branch writes exactly the two keys into a fresh mapping, so no key is ever
		// added twice.
		return mapping;
	}

	/// <summary>
	/// Prices depend on how many times the combat has been started. Example: times 7 falls in 6 to
	/// 10 and costs 68.
	/// </summary>
	private static object CALC_COST_FOR_START_GOD_COMBAT( int times )
	{
		LPCValue mapping = LPCValueFactory.CreateMapping();
		// For times == 1 the method returns null instead of a mapping, so callers must check for
		// null before reading "cost".
		if ( times == 1 )
		{
			mapping = null;
		}
		else if( times >= 2 && times <= 5 )
		{
	  		mapping.AsMapping.Add("cost",LPCValueFactory.Create(38));
	  		mapping.AsMapping.Add("tag",LPCValueFactory.Create(L.CALC_COST_FOR_START_GOD_COMBAT_1));
		}
		else if( times >= 6 && times <= 10 )
		{
	  		mapping.AsMapping.Add("cost",LPCValueFactory.Create(68));
	  		mapping.AsMapping.Add("tag",LPCValueFactory.Create(L.CALC_COST_FOR_START_GOD_COMBAT_2));
		}
		else if( times >= 11)
		{
	  		mapping.AsMapping.Add("cost",LPCValueFactory.Create(98));
	  		mapping.AsMapping.Add("tag",LPCValueFactory.Create(L.CALC_COST_FOR_START_GOD_COMBAT_3));
		}
		// For times of 0 or below, no branch matches and the result is an empty mapping rather
		// than null.
		return mapping;
	}


}
