using UnityEngine;

/// <summary>
/// 后台下载的资源包解压在本机的目录
/// </summary>
public static class ZipBundleCtr
{
    public static string root
    {
        get { return Application.persistentDataPath + "/bundles"; }
    }
}
