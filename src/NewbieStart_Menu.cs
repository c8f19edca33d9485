/*
 * Plays a newbie dialog made of pages, which are LPC mappings built by CreateMenu. Play keeps a
 * single dialog instance and wires its click handler only when creating it. Each click advances
 * index, and the last page destroys the dialog, which makes IsPlaying false. Calling Play while a
 * dialog is open restarts from page 0 with the new pages.
 */
using UnityEngine;
using Logic;
using Logic.LPC;

/// <summary>
/// 新手引导的对话：一页页显示说话人的名字、头像和话，点一下翻到下一页，翻完关闭
/// </summary>
public class NewbieStart_Menu : MonoBehaviour
{
    LPCValue[] pages;
    int index;
    GameObject dialog;

    public bool IsPlaying
    {
        get { return dialog != null; }
    }

    /// <summary>
    /// 一页对话：text 为话，sound 为配音（空串为没有），portrait 为说话的 NPC 编号（0 为玩家自己），name 为说话人
    /// </summary>
    public static LPCValue CreateMenu(string text, string sound, int portrait, string name)
    {
        return Operation.PackArgs("text", text, "sound", sound, "portrait", portrait, "name", name);
    }

    public void Play(LPCValue[] pages)
    {
        this.pages = pages;
        index = 0;
        if (dialog == null)
        {
            dialog = GameObjectLoader.InstantiateLayer(ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/Newbie/NewbieStart_Menu"), GameObject.Find("新界面").transform);
            dialog.GetComponent<CButton>().ClickHandler += delegate(GameObject sender)
            {
                // The handler reads this.pages rather than the argument, so pages from a later
                // Play are used.
                if (++index < this.pages.Length)
                {
                    Show();
                }
                else
                {
                    Destroy(dialog);
                }
            };
        }
        Show();
    }

    void Show()
    {
        LPCMapping page = pages[index].AsMapping;
        U3DUtil.FindChild(dialog, "name").GetComponent<UILabel>().text = page["name"].AsString;
        U3DUtil.FindChild(dialog, "text").GetComponent<UILabel>().text = page["text"].AsString;
        UITexture icon = U3DUtil.FindChild(dialog, "portrait").GetComponent<UITexture>();
        int portrait = page["portrait"].AsInt;
        // Portrait 0 loads the player's large icon for their style; any other value loads that
        // monster class's icon.
        ResourceCtr.DownLoad(portrait == 0 ? TextureLoader.GetPlayerBigIcon(ME.user.QueryAttrib("style")) : TextureLoader.GetMonsterIconbyClassId(portrait), delegate(Object texture)
        {
            // The download finishes later, so the check covers a dialog destroyed in the meantime.
            if (icon != null)
                icon.mainTexture = texture as Texture;
        }, ResourceCtr.PRIORITY.HIGHT);
        // An empty sound string means there is no voice line.
        if (page["sound"].AsString != string.Empty)
        {
            SoundPlay.Play(page["sound"].AsString);
        }
    }
}
