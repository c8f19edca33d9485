public static partial class L
{
    /// <summary>
    /// {0} is the remaining hours and {1} the minutes.
    /// </summary>
    public static string ActivityUI_1 = "活动剩余时间：{0}小时{1}分";
    /// <summary>
    /// Menu entry labels: daily sign-in, first top-up reward, redeem code, phone binding, rating
    /// gift, compensation, daily top-up, crystal pack, gem investment, next-day login, Valentine's
    /// feedback, points ranking.
    /// </summary>
    public static string ACTIVITYUI_MENU_1 = "每日签到";
    public static string ACTIVITYUI_MENU_2 = "首充奖励";
    public static string ACTIVITYUI_MENU_3 = "兑换码";
    public static string ACTIVITYUI_MENU_5 = "绑定手机";
    public static string ACTIVITYUI_MENU_6 = "评分送礼";
    public static string ACTIVITYUI_MENU_9 = "补偿";
    public static string ACTIVITYUI_MENU_11 = "每日充值";
    public static string ACTIVITYUI_MENU_12 = "水晶礼包";
    public static string ACTIVITYUI_MENU_14 = "投资钻石";
    public static string ACTIVITYUI_MENU_17 = "次日登录";
    public static string ACTIVITYUI_MENU_19 = "情人节回馈";
    public static string ACTIVITYUI_MENU_20 = "积分排行";
}
