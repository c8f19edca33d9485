/*
 * Wraps RewardM's name for an attribute in a one-element list; no other description text is added.
 */
using System.Collections.Generic;

namespace Logic
{
    /// <summary>
    /// 神秘商店：商品（金币、钻石等属性）的说明
    /// </summary>
    public static class MysticalShopM
    {
        /// <summary>
        /// 属性的说明：它的名称（配置表 reward）
        /// </summary>
        public static List<string> GetPropDesc(string attrib)
        {
            return new List<string> { RewardM.GetTargetName(attrib) };
        }
    }
}
