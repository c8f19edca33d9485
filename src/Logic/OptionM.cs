namespace Logic
{
    /// <summary>
    /// 游戏选项
    /// </summary>
    public static class OptionM
    {
        // gapp 模式：副本抽奖全部以金币计价
        public static bool gappMode = false;

        // 聚魂界面：0 为旧版（先向服务器要信息），其他为新版
        public static int evocationMode = 1;
    }
}
