using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 游戏对象（玩家等），数据都在 dbase 中
    /// </summary>
    public class Property
    {
        public Dbase dbase;
        public Status status;

        public Property(LPCValue data)
        {
            dbase = new Dbase(data);
            status = new Status(this);
        }

        public LPCValue Query(string path)
        {
            return dbase.Query(path);
        }

        public int QueryAttrib(string name)
        {
            return dbase.Query(name, 0);
        }

        public string GetRid()
        {
            return dbase.Query("rid", string.Empty);
        }
    }
}
