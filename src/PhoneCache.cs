/*
 * Keeps loaded assets in a name-keyed dictionary, which ResourceM.Done fills and CheckCache reads.
 * It also exposes the device's memory size, its processor count and the streaming-assets URL
 * prefix.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 本机缓存：已下载的资源按名字保存在内存中；设备的内存和处理器信息
/// </summary>
public static class PhoneCache
{
    static Dictionary<string, Object> cache = new Dictionary<string, Object>();

    public static int memSize
    {
        get { return SystemInfo.systemMemorySize; }
    }

    public static int processorCount
    {
        get { return SystemInfo.processorCount; }
    }

    /// <summary>
    /// 资源包的地址前缀
    /// </summary>
    public static string StreamAssetPath()
    {
        return "file://" + Application.streamingAssetsPath + "/";
    }

    public static void Add(string name, Object asset)
    {
        // Adding an existing name replaces its asset.
        cache[name] = asset;
    }

    public static void Clear()
    {
        cache.Clear();
    }

    /// <summary>
    /// 缓存中有这一资源时直接交给 f，返回 true
    /// </summary>
    public static bool CheckCache(string name, ResourceCtr.DownLoadHook f)
    {
        Object asset;
        // A name whose stored asset is null or destroyed counts as absent, and f is not called.
        if (!cache.TryGetValue(name, out asset) || asset == null)
        {
            return false;
        }
        if (f != null)
        {
            f(asset);
        }
        return true;
    }
}
