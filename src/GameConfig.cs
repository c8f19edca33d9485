// 配置表，数据在 Resources/etc/config/表名.txt
public class GameConfig_ios_ex_skills : ConfigTable<GameConfig_ios_ex_skills> { }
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
public class GameConfig_online_bonus : ConfigTable<GameConfig_online_bonus> { }
public class GameConfig_portrait : ConfigTable<GameConfig_portrait> { }
public class GameConfig_room : ConfigTable<GameConfig_room> { }
