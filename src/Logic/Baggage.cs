namespace Logic
{
    /// <summary>
    /// 背包。这里只有首充奖励调用的 GetFreePos：每页的格数在玩家数据 baggage_size（页 → 格数），
    /// 占用的格在 baggage（位置 "0-页-格" → 物品）
    /// </summary>
    public class Baggage
    {
        Property owner;

        public Baggage(Property owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// 第 page 页的第一个空位，满了为空串
        /// </summary>
        public string GetFreePos(int page)
        {
            LPC.LPCValue size = owner.Query("baggage_size");
            int count = size == null || !size.IsMapping || size.AsMapping[page] == null ? 0 : size.AsMapping[page].AsInt;
            for (int i = 0; i < count; i++)
            {
                string pos = string.Format("0-{0}-{1}", page, i);
                if (owner.Query("baggage/" + pos) == null)
                {
                    return pos;
                }
            }
            return string.Empty;
        }
    }
}
