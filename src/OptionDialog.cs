/*
 * Builds a two-option dialog under the Model object from an LPC mapping whose keys end in a button
 * number, e.g. enableBtn1 and lblBtn2. SetButton fills in each button and wires it to close the
 * dialog before running its handler. The close button does the same for its optional handler.
 */
using Logic.LPC;
using UnityEngine;

/// <summary>
/// 二选一对话框：标题、说明、中间的图标和光效、两个按钮（文字，价格和货币图标；没有价格即免费）。
/// 点按钮关闭对话框并执行它的回调，点关闭（或按返回键）执行第三个回调
/// </summary>
public static class OptionDialog
{
    public delegate void OptionHandler();

    public static void ShowDialog(LPCValue info, OptionHandler f1, OptionHandler f2, OptionHandler close)
    {
        GameObject prefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/OptionDialog");
        GameObject dialog = GameObjectLoader.InstantiateLayer(prefab, GameObject.Find("Model").transform);
        LPCMapping m = info.AsMapping;
        U3DUtil.FindChild(dialog, "title").GetComponent<UILabel>().text = m["title"].AsString;
        U3DUtil.FindChild(dialog, "desc").GetComponent<UILabel>().text = m["desc"].AsString;
        U3DUtil.FindChild(dialog, "box").GetComponent<UISprite>().spriteName = m["iconBox"].AsString;
        U3DUtil.FindChild(dialog, "light").GetComponent<UISprite>().spriteName = m["iconLight"].AsString;
        SetButton(dialog, m, "1", f1);
        SetButton(dialog, m, "2", f2);
        U3DUtil.FindChild(dialog, "close").GetComponent<CButton>().ClickHandler += delegate(GameObject sender)
        {
            Object.Destroy(dialog);
            if (close != null)
            {
                close();
            }
        };
    }

    static void SetButton(GameObject dialog, LPCMapping m, string n, OptionHandler f)
    {
        GameObject btn = U3DUtil.FindChild(dialog, "btn" + n);
        // Only the value 1 shows the button.
        btn.SetActive(m["enableBtn" + n].AsInt == 1);
        U3DUtil.FindChild(btn, "label").GetComponent<UILabel>().text = m["lblBtn" + n].AsString;
        GameObject cost = U3DUtil.FindChild(btn, "cost");
        // A missing lblMoney key hides the price, which is how a free button is shown, and the
        // money icon is then not loaded.
        cost.SetActive(m["lblMoney" + n] != null);
        if (m["lblMoney" + n] != null)
        {
            U3DUtil.FindChild(cost, "num").GetComponent<UILabel>().text = m["lblMoney" + n].AsString;
            UITexture icon = U3DUtil.FindChild(cost, "icon").GetComponent<UITexture>();
            // The icon arrives later, so the null check covers a dialog closed before the download
            // finishes.
            ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(m["iconMoney" + n].AsString), delegate(Object ob)
            {
                if (icon != null)
                {
                    icon.mainTexture = ob as Texture;
                }
            });
        }
        btn.GetComponent<CButton>().ClickHandler += delegate(GameObject sender)
        {
            Object.Destroy(dialog);
            f();
        };
    }
}
