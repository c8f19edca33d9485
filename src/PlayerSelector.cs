/*
 * Builds one icon per character under this object. After login it adds the player's icon and one
 * for each formation rid, and a trigger on the formation field rebuilds them. Each icon carries a
 * collider, a PlayerSelectorIcon holding its rid, and a texture loaded asynchronously.
 */
using Logic;
using Logic.LPC;
using UnityEngine;

/// <summary>
/// 全屏界面旁的角色选择栏：玩家和出战灵宠（formation）的头像，名为 icon_rid，可拖到灵宠格子上
/// </summary>
public class PlayerSelector : MonoBehaviour
{
    public static PlayerSelector singleton;

    void Awake()
    {
        singleton = this;
        ME.eventLoginOK += OnLoginOK;
    }

    void OnDestroy()
    {
        ME.eventLoginOK -= OnLoginOK;
        if (singleton == this)
        {
            singleton = null;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    // 登录后放上头像，出战阵容变化时重放
    void OnLoginOK()
    {
        ShowIcons(null, null);
        ME.user.dbase.RegisterTriggerField("PlayerSelector", new string[] { "formation" }, new Task(ShowIcons));
    }

    void ShowIcons(object para, object[] list)
    {
        // DestroyImmediate removes each child at once, so childCount drops on every pass and the
        // loop ends; a deferred Destroy would leave the count unchanged.
        while (transform.childCount > 0)
            DestroyImmediate(transform.GetChild(0).gameObject);
        AddIcon(ME.GetRid(), TextureLoader.GetPlayerSmallIcon(ME.user.QueryAttrib("style")));
        LPCValue formation = ME.user.Query("formation");
        // With no formation, only the player's icon is shown.
        if (formation == null)
            return;
        foreach (LPCValue rid in formation.AsArray)
        {
            AddIcon(rid.AsString, TextureLoader.GetMonsterIconbyClassId(Rid.FindObjectByRid(rid.AsString).GetClassID()));
        }
    }

    void AddIcon(string rid, string path)
    {
        // 名字不用 rid 本身：模型以 rid 为名
        GameObject go = new GameObject("icon_" + rid);
        go.transform.parent = transform;
        go.AddComponent<BoxCollider>();
        go.AddComponent<PlayerSelectorIcon>().rid = rid;
        UITexture icon = go.AddComponent<UITexture>();
        ResourceCtr.DownLoad(path, delegate(Object texture)
        {
            if (icon != null)
                icon.mainTexture = texture as Texture;
        }, ResourceCtr.PRIORITY.NORMAL);
    }
}
