/*
 * Every read re-reads and re-parses setting.ini; nothing is cached. A missing file gives an empty
 * section map, so any missing section or key throws KeyNotFoundException. A non-numeric aaa_port
 * makes int.Parse throw.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏设置，来自 StreamingAssets/setting.ini
/// </summary>
public static class GameSetting
{
    static Dictionary<string, string> Server
    {
        get { return IniFile.ReadWholeIni(FileUtil2.ReadFile(Application.streamingAssetsPath + "/setting.ini"))["server"]; }
    }

    /// <summary>
    /// 服务器列表的地址；不带协议时为 StreamingAssets 下的文件
    /// </summary>
    public static string ServerlistFilePath
    {
        get
        {
            string path = Server["serverlist"];
            if (path.Contains("://"))
            {
                return path;
            }
            return "file://" + Application.streamingAssetsPath + "/" + path;
        }
    }

    public static string GetAAAIp()
    {
        return Server["aaa_ip"];
    }

    public static int GetAAAPort()
    {
        return int.Parse(Server["aaa_port"]);
    }
}
