using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 服务器给的菜单
    /// </summary>
    public static class MenuM
    {
        /// <summary>
        /// 选中菜单中的一项，告诉服务器
        /// </summary>
        public static void SelectMenuItem(LPCValue item)
        {
            Operation.CmdSelectMenuItem.Go(item);
        }
    }
}
