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
            FullScreenHardPoint.Attack(prefab);
        });
    }
}
