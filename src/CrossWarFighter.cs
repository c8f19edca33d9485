/*
 * Shows the player fighting the current round with name, level and a large icon. On click it
 * writes their details into the fight panel's info area and turns chat mode off.
 */
using Logic;
using Logic.LPC;
using UnityEngine;

public class CrossWarFighter : MonoBehaviour
{
    private UITexture icon;
    private UILabel fighterName;
    private UILabel level;
    private LPCValue data;

    /// <summary>
    /// Caches child widgets; children named Icon, Name and Level must exist.
    /// </summary>
    void Awake()
    {
        icon = U3DUtil.FindChild(gameObject, "Icon").GetComponent<UITexture>();
        fighterName = U3DUtil.FindChild(gameObject, "Name").GetComponent<UILabel>();
        level = U3DUtil.FindChild(gameObject, "Level").GetComponent<UILabel>();
    }

    public void SetFighter(LPCValue data)
    {
        this.data = data;
        fighterName.text = data.AsMapping["name"].AsString;
        level.text = data.AsMapping["level"].AsInt.ToString();

        // The large style icon is the default; a portrait_id that is a positive int or a string
        // other than "0" replaces it.
        int style = data.AsMapping["style"].AsInt;
        string iconPath = TextureLoader.GetPlayerBigIcon(style);
        
        if (data.AsMapping["portrait_id"].IsInt && data.AsMapping["portrait_id"].AsInt > 0)
        {
            iconPath = TextureLoader.GetPlayerPortraitIcon(data.AsMapping["portrait_id"].AsInt);
        }
        else if (data.AsMapping["portrait_id"].IsString && data.AsMapping["portrait_id"].AsString != "0")
        {
            iconPath = TextureLoader.GetPlayerPortraitIcon(data.AsMapping["portrait_id"].AsString);
        }

        ResourceCtr.DownLoad(iconPath, delegate(UnityEngine.Object ob)
        {
            // The download can finish after this object is destroyed; Unity's null check then
            // skips the texture.
            if (this == null)
                return;

            icon.mainTexture = ob as Texture;
        });
    }

    void OnClick()
    {
        // No slot matched this round, so no fighter was set.
        if (data == null)
            return;

        var msgs = new System.Collections.Generic.List<string>();
        msgs.Add("[ffc75a]" + data.AsMapping["name"].AsString);
        msgs.Add("[d9d9d9]" + string.Format(L.CrossWarFightTeam_2, data.AsMapping["level"].AsInt));
        msgs.Add("[d9d9d9]" + string.Format(L.CrossWarFightTeam_3, data.AsMapping["arena_score"].AsInt));
        CrossWarFight.singleton.infoPanel.UpdateText(msgs);
        // With chat mode off, CrossWarFight's chat handler no longer overwrites these details.
        CrossWar.singleton.isChat = false;
    }
}
