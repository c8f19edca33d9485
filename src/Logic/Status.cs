namespace Logic
{
    /// <summary>
    /// 对象的状态，在 dbase 的 status 下
    /// </summary>
    public class Status
    {
        Property owner;

        public Status(Property owner)
        {
            this.owner = owner;
        }

        public bool CheckStatus(string name)
        {
            return owner.dbase.Query("status/" + name, 0) != 0;
        }
    }
}
