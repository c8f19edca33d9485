namespace Logic
{
    /// <summary>
    /// 游戏选项
    /// </summary>
    public static class OptionM
    {
        // gapp 模式：副本抽奖全部以金币计价
        public static bool gappMode = false;
    }
}
