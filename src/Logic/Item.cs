using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 物品（装备和道具）：携带栏第 0、1 页上的物件
    /// </summary>
    public class Item : Property
    {
        public Item(LPCValue data) : base(data)
        {
        }
    }
}
