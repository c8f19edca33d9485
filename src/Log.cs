/*
 * Writes tagged lines to the Unity console. To always prints, while Trace prints only when the
 * file name is missing from a set of muted names. EnableTrace adds names to that set or removes
 * them, and Init empties it, so every file traces until it is muted.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 日志：To 总是输出，Trace 只在该文件的跟踪打开时输出
/// </summary>
public interface Log
{
    void To(string file, string fmt, params object[] args);
    void Trace(string file, string fmt, params object[] args);
    void EnableTrace(string file, bool enable);
}

public class LogImpl : Log
{
    /// <summary>
    /// Holds the names of muted files. A name that is not listed traces by default, so no file has
    /// to be registered before it can trace.
    /// </summary>
    HashSet<string> disabled = new HashSet<string>();

    /// <summary>
    /// 重新打开所有文件的跟踪
    /// </summary>
    public void Init()
    {
        disabled.Clear();
    }

    public void To(string file, string fmt, params object[] args)
    {
        // With no args, fmt is printed as it is, so braces in a plain message are never parsed as
        // a format string. For example, To("A.cs", "x") logs [A.cs] x.
        Debug.Log(string.Format("[{0}] {1}", file, args.Length == 0 ? fmt : string.Format(fmt, args)));
    }

    public void Trace(string file, string fmt, params object[] args)
    {
        if (!disabled.Contains(file))
        {
            To(file, fmt, args);
        }
    }

    public void EnableTrace(string file, bool enable)
    {
        if (enable)
        {
            disabled.Remove(file);
        }
        else
        {
            // Adding a name that is already in the set leaves the set unchanged.
            disabled.Add(file);
        }
    }
}
