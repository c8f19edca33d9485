/// <summary>
/// 新手引导接下来要打开的界面：每进一段引导，预先下载下一批
/// </summary>
public static class NewBieCache
{
    /// <summary>
    /// Each row holds one guide stage's screens, which are requested together at low priority.
    /// </summary>
    static string[][] batches = new string[][]
    {
        new string[] { "prefabs/WorldMap/WorldMapUI", "prefabs/Instance/InstancePanel2" },
        new string[] { "prefabs/Baggage/Baggage", "prefabs/BlackSmith/BlackSmith" },
    };
    /// <summary>
    /// Index of the next batch. It only grows, so each batch is requested once and later calls do
    /// nothing.
    /// </summary>
    static int next = 0;

    public static void Next()
    {
        if (next >= batches.Length)
        {
            return;
        }
        foreach (string path in batches[next++])
        {
            ResourceCtr.DownLoad(path, null, ResourceCtr.PRIORITY.LOW, 300);
        }
    }
}
