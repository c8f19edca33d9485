/*
 * Maps equipment positions to slot types from the equip_pos table, and turns an equipment type
 * into its bound positions.
 */
using System.Collections.Generic;

namespace Logic
{
    public static class EquipM
    {
        // 装备位置到部位名称，来自配置表 equip_pos
        public static Dictionary<string, string> pos2type
        {
            get
            {
                // The dictionary is rebuilt on every read. If a pos appears twice, the later row's
                // type wins.
                Dictionary<string, string> d = new Dictionary<string, string>();
                foreach (IRow row in GameConfig_equip_pos.instance.Values)
                {
                    d[row.Query<string>("pos")] = row.Query<string>("type");
                }
                return d;
            }
        }

        /// <summary>
        /// 装备类型绑定的部位：类型号即配置表 equip_pos 的 pos
        /// </summary>
        public static string[] GetBindInfo(int equipType)
        {
            // The result always holds exactly one element, the type number as text: 3 gives {"3"}.
            return new string[] { equipType.ToString() };
        }
    }
}
