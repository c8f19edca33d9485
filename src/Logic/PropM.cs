/*
 * Turns property mappings, such as an identified bonus set, into display text. Each key is looked
 * up in the prop config table for its name, and GetPropDesc joins the name+value pairs.
 */
using System.Collections.Generic;
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 装备属性（如鉴定出的 (["attack":30,])），名称来自配置表 prop
    /// </summary>
    public static class PropM
    {
        // 属性表 etc/config/prop：prop 为属性键，name 为名称
        class GameConfig_prop : ConfigTable<GameConfig_prop>
        {
        }

        public static string GetPropName(string prop)
        {
            IRow row = GameConfig_prop.instance.FindByKey("prop", prop);
            // A missing row falls back to the key itself, so an unknown prop still shows, e.g.
            // attack+30.
            return row == null ? prop : row.Query<string>("name");
        }

        /// <summary>
        /// 属性映射的描述：每项为 名称+数值，以逗号分隔，如 攻击+30，暴击+5
        /// </summary>
        public static string GetPropDesc(LPCValue prop)
        {
            List<string> desc = new List<string>();
            foreach (LPCValue key in prop.AsMapping.Keys)
            {
                desc.Add(GetPropName(key.AsString) + "+" + prop.AsMapping[key].AsInt);
            }
            return string.Join("，", desc);
        }
    }
}
