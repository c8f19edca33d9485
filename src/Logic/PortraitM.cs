/*
 * Reads the player's portrait id and expiry from user_portrait_info, builds an in-memory row for
 * the player's own portrait, and reads names and attribute bonuses from the portrait table.
 */
using System;
using System.Collections.Generic;
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 购买的头像：玩家数据 user_portrait_info 为 ({头像编号, 到期时间})
    /// </summary>
    public static class PortraitM
    {
        // 不在头像表中的一行
        class Row : IRow
        {
            public Dictionary<string, object> values;

            /// <summary>
            /// A missing field gives default(T); a present value goes through Convert.ChangeType,
            /// so an int id read as a string gives "0".
            /// </summary>
            public T Query<T>(string field)
            {
                object v;
                return values.TryGetValue(field, out v) ? (T)Convert.ChangeType(v, typeof(T)) : default(T);
            }
        }

        /// <summary>
        /// 头像编号，没有时为 0
        /// </summary>
        public static int GetMyId()
        {
            return GetInfo(0);
        }

        /// <summary>
        /// 头像的到期时间（服务器时间）
        /// </summary>
        public static int GetMyPorLimitTime()
        {
            return GetInfo(1);
        }

        static int GetInfo(int index)
        {
            LPCValue info = ME.user.Query("user_portrait_info");
            // Index 0 is the id and index 1 the expiry; with no array or fewer than two entries
            // both read 0, e.g. ({12, 3600}) gives 12 and 3600.
            return info != null && info.IsArray && info.AsArray.Count > 1 ? info.AsArray[index].AsInt : 0;
        }

        /// <summary>
        /// 玩家本来的头像（风格的小头像）：编号 0，免费，永久
        /// </summary>
        public static IRow GetMyPorRow()
        {
            return new Row { values = new Dictionary<string, object> {
                { "id", 0 }, { "icon", ME.user.QueryAttrib("style") }, { "name", L.PortraitM_1 }, { "information", L.PortraitM_2 } } };
        }

        public static string GetMyCurPorName(int id)
        {
            IRow row = GameConfig_portrait.instance.FindByKey("id", id);
            return row == null ? string.Empty : row.Query<string>("name");
        }

        /// <summary>
        /// 头像表 attrib 列（如 (["attack":10,])）的属性加成，没有时为空串
        /// </summary>
        public static string GetPropDesc(string attrib, string color)
        {
            if (string.IsNullOrEmpty(attrib))
            {
                return string.Empty;
            }
            // The attrib text is parsed back into an LPC value for PropM, and color becomes the
            // first argument of the format string.
            return string.Format(L.PortraitM_3, color, PropM.GetPropDesc(LPCRestoreString.RestoreFromString(attrib)));
        }
    }
}
