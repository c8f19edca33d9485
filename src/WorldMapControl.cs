using UnityEngine;

/// <summary>
/// 世界地图。最小版本：只有活动界面调用的 Back2MainCity，合并时由世界地图的完整版本替换
/// </summary>
public class WorldMapControl : MonoBehaviour
{
    /// <summary>
    /// 离开世界地图回到主城
    /// </summary>
    public static void Back2MainCity()
    {
        FullScreenUICtr.Close();
        SceneM.currScene = "Pathing";
    }
}
