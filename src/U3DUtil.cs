using UnityEngine;

public static class U3DUtil
{
    /// <summary>
    /// 按路径找子对象（含未激活的）
    /// </summary>
    public static GameObject FindChild(GameObject go, string path)
    {
        Transform t = go.transform.Find(path);
        return t == null ? null : t.gameObject;
    }
}
