namespace Logic
{
    /// <summary>
    /// 向玩家显示提示
    /// </summary>
    public interface Alart
    {
        void Show(string msg);
    }
}
