public static partial class L
{
    /// <summary>
    /// Colour-tagged level text; {0} is the level.
    /// </summary>
    public static string PetExSkillItem_1 = "[d9d9d9]{0}级";
}
