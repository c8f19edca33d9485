/*
 * Shows confirm dialogs from the BoolDialog prefab under the Model object and tracks every dialog
 * it creates, so HideMenu can close them all. ShowRechargeDialog builds on ShowBoolDialog and
 * opens the VIP screen when the user confirms.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通用对话框
/// </summary>
public static class MenuFactory
{
    public delegate void DialogHandler(GameObject dialog);

    static List<GameObject> dialogs = new List<GameObject>();

    /// <summary>
    /// 确认对话框：点确定执行 ok，点取消或按返回键执行 cancel，然后关闭
    /// </summary>
    public static GameObject ShowBoolDialog(string title, string text, DialogHandler ok, DialogHandler cancel = null)
    {
        GameObject prefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/BoolDialog");
        GameObject model = GameObject.Find("Model");
        // With no Model object in the scene, a null parent is passed.
        GameObject dialog = GameObjectLoader.InstantiateLayer(prefab, model == null ? null : model.transform);
        dialogs.Add(dialog);
        U3DUtil.FindChild(dialog, "title").GetComponent<UILabel>().text = title;
        U3DUtil.FindChild(dialog, "text").GetComponent<UILabel>().text = text;
        U3DUtil.FindChild(dialog, "ok").GetComponent<CButton>().ClickHandler += delegate(GameObject sender)
        {
            // The dialog is destroyed before the callback runs, but Unity defers destruction to
            // the end of the frame, so the handler can still read the dialog this frame.
            Object.Destroy(dialog);
            if (ok != null)
            {
                ok(dialog);
            }
        };
        U3DUtil.FindChild(dialog, "cancel").GetComponent<CButton>().ClickHandler += delegate(GameObject sender)
        {
            Object.Destroy(dialog);
            if (cancel != null)
            {
                cancel(dialog);
            }
        };
        return dialog;
    }

    /// <summary>
    /// 钻石不足：问玩家是否去 VIP 界面充值
    /// </summary>
    public static GameObject ShowRechargeDialog()
    {
        return ShowBoolDialog(L.MenuFactory_1, L.MenuFactory_2, delegate(GameObject dialog)
        {
            FullScreenUICtr.Open("prefabs/Vip/Vip", delegate(GameObject prefab)
            {
                FullScreenHardPoint.Attach(prefab);
            });
        });
    }

    /// <summary>
    /// 关闭所有还开着的对话框
    /// </summary>
    public static void HideMenu()
    {
        // Dialogs already destroyed compare equal to null under Unity's equality and are skipped;
        // the list is cleared afterward either way.
        foreach (GameObject dialog in dialogs)
        {
            if (dialog != null)
            {
                Object.Destroy(dialog);
            }
        }
        dialogs.Clear();
    }
}
