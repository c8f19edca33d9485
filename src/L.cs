/*
 * Looks up text by the name of a public static field of L, so a string key can choose the text at
 * runtime.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// C#版 LV语言函数
/// </summary>
public static partial class L
{
    /// <summary>
    /// 用反射实现，_ 前附加静态类L的字段名
    /// </summary>
    public static string _(string name)
    {
        FieldInfo f = typeof(L).GetField(name, BindingFlags.Public | BindingFlags.Static);
        // An unknown name returns an empty string rather than null. A field whose value is not a
        // string makes the cast throw.
        if (f == null)
        {
            return string.Empty;
        }
        return (string)f.GetValue(null);
    }
}
