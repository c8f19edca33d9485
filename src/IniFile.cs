/*
 * Parses ini text into section, then key, then value, trimming each part. Blank lines and lines
 * starting with ; or # are skipped, and so are keys before any section. A repeated section header
 * replaces the earlier section, and a repeated key keeps the last value.
 */
using System.Collections.Generic;
using Logic;

public static class IniFile
{
    /// <summary>
    /// 解析整个 ini 文本：[节] 下的 键=值
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> ReadWholeIni(string text)
    {
        Dictionary<string, Dictionary<string, string>> r = new Dictionary<string, Dictionary<string, string>>();
        Dictionary<string, string> section = null;
        foreach (string raw in GameUtil.Explode(text, "\n"))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
            {
                continue;
            }
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                section = new Dictionary<string, string>();
                r[line.Substring(1, line.Length - 2).Trim()] = section;
                continue;
            }
            int i = line.IndexOf('=');
            // i > 0 drops lines with no = and lines starting with =, such as "=x".
            if (i > 0 && section != null)
            {
                section[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
        }
        return r;
    }
}
