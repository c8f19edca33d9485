using UnityEngine;

/// <summary>
/// 包内资源
/// </summary>
public static class BuiltinResourceM
{
    /// <summary>
    /// 释放启动时载入而未再使用的包内资源
    /// </summary>
    public static void Init()
    {
        Resources.UnloadUnusedAssets();
    }
}
