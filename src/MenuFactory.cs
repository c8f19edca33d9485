using UnityEngine;

/// <summary>
/// 通用对话框
/// </summary>
public static class MenuFactory
{
    public delegate void DialogHandler(GameObject dialog);

    /// <summary>
    /// 确认对话框：点确定执行 ok，点取消或按返回键执行 cancel，然后关闭
    /// </summary>
    public static GameObject ShowBoolDialog(string title, string text, DialogHandler ok, DialogHandler cancel = null)
    {
        GameObject prefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/BoolDialog");
        GameObject model = GameObject.Find("Model");
        GameObject dialog = GameObjectLoader.InstantiateLayer(prefab, model == null ? null : model.transform);
        U3DUtil.FindChild(dialog, "title").GetComponent<UILabel>().text = title;
        U3DUtil.FindChild(dialog, "text").GetComponent<UILabel>().text = text;
        U3DUtil.FindChild(dialog, "ok").GetComponent<CButton>().ClickHandler += delegate(GameObject sender)
        {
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
}
