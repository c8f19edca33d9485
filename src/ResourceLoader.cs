/*
 * Loads a Resources asset as type T and passes it through a fresh parser P. The result is cast to
 * T, giving null when it is not a T.
 */
using UnityEngine;

/// <summary>
/// 把载入的资源转成需要的对象
/// </summary>
public interface ResourceParser
{
    Object Parse(Object raw);
}

/// <summary>
/// 资源原样使用
/// </summary>
public class DefaultParser : ResourceParser
{
    public Object Parse(Object raw)
    {
        return raw;
    }
}

/// <summary>
/// 载入包内（Resources）资源
/// </summary>
public static class ResourceLoader<T, P> where T : Object where P : ResourceParser, new()
{
    public static T RawObject(string path)
    {
        return new P().Parse(Resources.Load(path, typeof(T))) as T;
    }
}
