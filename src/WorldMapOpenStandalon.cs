using Logic;
using UnityEngine;

/// <summary>
/// 不经过世界地图直接打开的界面
/// </summary>
public static class WorldMapOpenStandalon
{
    /// <summary>
    /// 打开副本抽奖（转盘）界面
    /// </summary>
    public static void OpenRaffle()
    {
        FullScreenUICtr.Open("prefabs/instance/InstanceRaffleUI", delegate(GameObject prefab)
        {
            FullScreenHardPoint.Attach(prefab);
        });
    }

    /// <summary>
    /// 打开 ME.dbase 的 world_map 记下的界面（不经过世界地图打开的界面），没有时返回 false
    /// </summary>
    public static bool AutoOpen()
    {
        string path = ME.dbase.Query("world_map", string.Empty);
        if (string.IsNullOrEmpty(path))
        {
            return false;
        }
        FullScreenUICtr.Open(path, delegate(GameObject prefab)
        {
            FullScreenHardPoint.Attach(prefab);
        });
        return true;
    }
}
