/*
 * Example: a/b/ui.zip is checked as ui.assetbundle under ZipBundleCtr.root.
 */
using System.IO;

/// <summary>
/// 后台下载：已下载到本机（ZipBundleCtr.root）的资源包直接从本机载入
/// </summary>
public static class HideDownload
{
    public static bool CheckDownload(string fullPath)
    {
        return File.Exists(ZipBundleCtr.root + "/" + Path.GetFileNameWithoutExtension(fullPath) + ".assetbundle");
    }
}
