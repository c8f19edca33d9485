/// <summary>
/// 灵宠格子（PetStoreItem）的文字
/// </summary>
public static partial class L
{
    public static string PetStoreItem_1 = "{0}·{1}";
}
