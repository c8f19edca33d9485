using UnityEngine;

/// <summary>
/// 本地配置：StreamingAssets/setting.ini 的 [config] 一节
/// </summary>
public static class LocalConfigM
{
    public static string GetConfigValue(string key)
    {
        return IniFile.ReadWholeIni(FileUtil2.ReadFile(Application.streamingAssetsPath + "/setting.ini"))["config"][key];
    }
}
