/*
 * Tracks one WWW per URL. StartDownload creates or reuses it, GetProgress reports on it, and Done
 * or Remove drops it. Done first caches the bundle's main asset in PhoneCache, keyed by the file
 * name without extension, when any request asked for caching. Failed URLs go in a separate set,
 * which Clear does not empty.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 资源包下载：按地址记录下载中的 WWW、下载进度和失败过的地址
/// </summary>
public static class ResourceM
{
    class Download
    {
        public WWW www;
        public bool cache;
    }

    static Dictionary<string, Download> downloads = new Dictionary<string, Download>();
    static HashSet<string> failed = new HashSet<string>();

    public static WWW StartDownload(string url, bool cacheEnable, int timeout)
    {
        Download d;
        // A second request for the same URL returns the WWW already running.
        if (!downloads.TryGetValue(url, out d))
        {
            d = new Download();
            d.www = new WWW(url);
            downloads[url] = d;
        }
        // Caching is sticky: once any request asks for it, a later request passing false does not
        // turn it off.
        d.cache = d.cache || cacheEnable;
        return d.www;
    }

    public static AssetBundle StartDownloadFromLocal(string file)
    {
        return AssetBundle.CreateFromFile(file);
    }

    /// <summary>
    /// 下载进度 0 到 1；下载完成为 100；出错为 -1；没有这一下载为 0
    /// </summary>
    public static float GetProgress(string url)
    {
        Download d;
        if (!downloads.TryGetValue(url, out d))
        {
            return 0f;
        }
        if (!string.IsNullOrEmpty(d.www.error))
        {
            return -1f;
        }
        return d.www.isDone ? 100f : d.www.progress;
    }

    public static void Remove(string url)
    {
        downloads.Remove(url);
    }

    public static void Fail(string url)
    {
        failed.Add(url);
    }

    /// <summary>
    /// 这一地址下载失败过；ResourceCtr 以不带前缀和扩展名的路径查，也算
    /// </summary>
    public static bool CheckFail(string path)
    {
        foreach (string url in failed)
        {
            // A URL ending in /ui/bag.assetbundle matches the path ui/bag.
            if (url == path || url.EndsWith("/" + path + ".assetbundle"))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 下载完成：要求缓存的资源放入 PhoneCache，然后不再记录
    /// </summary>
    public static void Done(string url)
    {
        Download d;
        if (downloads.TryGetValue(url, out d) && d.cache && d.www.assetBundle != null)
        {
            PhoneCache.Add(Path.GetFileNameWithoutExtension(url), d.www.assetBundle.mainAsset);
        }
        downloads.Remove(url);
    }

    public static void Clear()
    {
        downloads.Clear();
        PhoneCache.Clear();
    }
}
