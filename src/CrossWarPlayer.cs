/*
 * Shows one formation slot as a small icon with a dead mark. On click it shows that player's name,
 * level and arena score in the fight info panel.
 */
using Logic.LPC;
using UnityEngine;

public class CrossWarPlayer : MonoBehaviour
{

    private UITexture icon;
    private GameObject dead;
    private LPCValue data;

	void Awake ()
	{
        icon = U3DUtil.FindChild(gameObject, "Icon").GetComponent<UITexture>();
        dead = U3DUtil.FindChild(gameObject, "Dead");
	}

    /// <summary>
    /// Sets the dead mark first; the icon is the small style icon unless portrait_id holds a
    /// positive int or a string other than "0".
    /// </summary>
    public void SetData(LPCValue data, bool isDead)
    {
        this.data = data;

        dead.gameObject.SetActive(isDead);
        int style = data.AsMapping["style"].AsInt;
        string iconPath = TextureLoader.GetPlayerSmallIcon(style);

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
            // Skips the texture if the slot was destroyed before the download finished.
            if (this == null)
                return;

            icon.mainTexture = ob as Texture;
        });
    }

    void OnClick()
    {
        // A slot left without player data shows nothing.
        if (data == null)
            return;

        var msgs = new System.Collections.Generic.List<string>();
        msgs.Add("[ffc75a]" + data.AsMapping["name"].AsString);
        msgs.Add("[d9d9d9]" + string.Format(L.CrossWarFightTeam_2, data.AsMapping["level"].AsInt));
        msgs.Add("[d9d9d9]" + string.Format(L.CrossWarFightTeam_3, data.AsMapping["arena_score"].AsInt));
        CrossWarFight.singleton.infoPanel.UpdateText(msgs);
        // Turns chat mode off so incoming chat does not replace the details.
        CrossWar.singleton.isChat = false;
    }
}
