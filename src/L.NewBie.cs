public static partial class L
{
    /// <summary>
    /// Player reply lines in the newbie dialogue, numbered 1 to 6.
    /// </summary>
    public static string NewBie_1 = "你好，波洛。";
    public static string NewBie_2 = "珍宝？我这就去看看！";
    public static string NewBie_3 = "好，我这就出发。";
    public static string NewBie_4 = "原来珍宝是一件武器！";
    public static string NewBie_5 = "我明白了。";
    public static string NewBie_6 = "武器更锋利了，谢谢你，波洛！";
}
