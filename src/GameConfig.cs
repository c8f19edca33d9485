// 配置表，数据在 Resources/etc/config/表名.txt
public class GameConfig_ios_ex_skills : ConfigTable<GameConfig_ios_ex_skills> { }
/// <summary>
/// Each subclass loads the file named by its class name minus "GameConfig_", e.g. GameConfig_reward
/// reads etc/config/reward. Because ConfigTable is generic, each subclass also gets its own
/// separate lazy instance.
/// </summary>
public class GameConfig_reward : ConfigTable<GameConfig_reward> { }
public class GameConfig_item : ConfigTable<GameConfig_item> { }
public class GameConfig_monster : ConfigTable<GameConfig_monster> { }
public class GameConfig_skill : ConfigTable<GameConfig_skill> { }
public class GameConfig_god : ConfigTable<GameConfig_god> { }
public class GameConfig_lineage : ConfigTable<GameConfig_lineage> { }
public class GameConfig_equip_pos : ConfigTable<GameConfig_equip_pos> { }
public class GameConfig_activity_equip : ConfigTable<GameConfig_activity_equip> { }
public class GameConfig_festival : ConfigTable<GameConfig_festival> { }
public class GameConfig_enchase : ConfigTable<GameConfig_enchase> { }
public class GameConfig_rno2instance : ConfigTable<GameConfig_rno2instance> { }
public class GameConfig_instance_bonus : ConfigTable<GameConfig_instance_bonus> { }
public class GameConfig_abyss : ConfigTable<GameConfig_abyss> { }
public class GameConfig_demon_city : ConfigTable<GameConfig_demon_city> { }
public class GameConfig_room : ConfigTable<GameConfig_room> { }
public class GameConfig_group_step : ConfigTable<GameConfig_group_step> { }
/// <summary>
/// Adds lookup by the name column to the shared table behavior.
/// </summary>
public class GameConfig_instance : ConfigTable<GameConfig_instance>
{
    public static IRow FindByName(string name)
    {
        // Returns the first row whose name cell equals name, or null when no row matches.
        return instance.FindByKey("name", name);
    }
}
public class GameConfig_blacksmith_identify : ConfigTable<GameConfig_blacksmith_identify> { }
public class GameConfig_online_bonus : ConfigTable<GameConfig_online_bonus> { }
public class GameConfig_portrait : ConfigTable<GameConfig_portrait> { }
