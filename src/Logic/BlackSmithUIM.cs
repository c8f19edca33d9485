namespace Logic
{
    /// <summary>
    /// 铁匠铺：镶嵌宝石，来自配置表 enchase
    /// </summary>
    public static class BlackSmithUIM
    {
        public static string GetEnchaseColor(int id)
        {
            IRow row = GameConfig_enchase.instance.FindByKey("id", id);
            return ColorLPC.GetNGUIColor(row == null ? 0 : row.Query<int>("color"));
        }

        /// <summary>
        /// 镶嵌的部位；withTitle 时带上标题
        /// </summary>
        public static string GetEnchasePosDasc(int id, bool withTitle)
        {
            IRow row = GameConfig_enchase.instance.FindByKey("id", id);
            string type = string.Empty;
            if (row != null)
            {
                EquipM.pos2type.TryGetValue(row.Query<string>("pos"), out type);
            }
            return withTitle ? "镶嵌部位：" + type : type;
        }

        public static string GetEnchasePropDasc(int id, bool withTitle)
        {
            IRow row = GameConfig_enchase.instance.FindByKey("id", id);
            string prop = row == null ? string.Empty : row.Query<string>("prop");
            return withTitle ? "[d9d9d9]属性：" + prop : prop;
        }
    }
}
