/*
 * Both readers return an empty string instead of failing on a missing file or resource.
 */
using System.IO;
using UnityEngine;

public static class FileUtil2
{
    /// <summary>
    /// 读文本文件，文件不存在时返回空串
    /// </summary>
    public static string ReadFile(string path)
    {
        if (!File.Exists(path))
        {
            return string.Empty;
        }
        // Reads the whole file and trims surrounding whitespace, including trailing newlines.
        return File.ReadAllText(path).Trim();
    }

    /// <summary>
    /// 读 Resources 中的文本资源
    /// </summary>
    public static string ReadResourceFile(string path)
    {
        // Unity resolves path inside a Resources folder, without the file extension.
        TextAsset t = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        return t == null ? string.Empty : t.text;
    }
}
