using UnityEngine;

/// <summary>
/// 场景中的角色模型：以对象的 rid 为名
/// </summary>
public static class CharModel
{
    public static GameObject FindModel(string rid)
    {
        return GameObject.Find(rid);
    }
}
