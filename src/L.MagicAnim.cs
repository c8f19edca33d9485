public static partial class L
{
    /// <summary>
    /// Report grade names; the same text as the round grades elsewhere.
    /// </summary>
    public static string InstanceReport_5 = "通关";
    public static string InstanceReport_6 = "速通";
    public static string InstanceReport_7 = "完美";
}
