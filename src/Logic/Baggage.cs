namespace Logic
{
    /// <summary>
    /// 玩家的背包，物品和格数见 ContainerM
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
            return ContainerM.GetFreePos(owner, page);
        }
    }
}
