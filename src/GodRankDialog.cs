/*
 * A timed dialog for choosing one of four god ranks. GodKingdomUI.OpenSelectRankDialog creates it
 * and passes the titles to ShowNames, and GodRankDialogItem keeps the chosen entry in a static
 * selection. Confirming passes that entry's title to GodKingdomUI.SetGodRank, and a countdown
 * coroutine closes the dialog by itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class GodRankDialog : MonoBehaviour {
    public UILabel tipOb;
    public CButton confirmButton;

    public List<UILabel> names;
    List<string> godRanks;

    public GameObject firstSelect;

    void Awake()
    {
        Scheduler.Call(() => {});
    }

    void Start()
    {
        Scheduler.Call( () => { 
             confirmButton.ClickHandler += ConfirmClickHandler;

             Coroutine.DispatchService(ShowTip(),gameObject);

             // Preselects firstSelect, so confirming without clicking uses that entry.
             if (firstSelect != null)
             {
                 GodRankDialogItem firstItem = firstSelect.GetComponent<GodRankDialogItem>();
                 if (firstItem != null)
                 {
                     GodRankDialogItem.selectedItem = firstItem;
                     GodRankDialogItem.selectedItem.Seleted(true);
                 }
             }
                
        } );
    }

    public void ShowNames(List<string> ranks)
    {
        godRanks = ranks;

        // Anything other than exactly four titles leaves the labels unchanged; confirming then
        // sends no title for an item past the end of godRanks.
        if (ranks == null || ranks.Count != 4)
        {
            return;
        }

        for (int i = 0;i< 4;i++)
        {
            if (names[i] != null)
            {
                names[i].text += ranks[i];
            }
        }
    }

    void ConfirmClickHandler(GameObject button)
    {
        // A title is sent only when the kingdom screen exists and the selected index falls inside
        // godRanks. The dialog closes either way.
        if (GodKingdomUI.singleton != null && godRanks != null &&
            GodRankDialogItem.selectedItem != null && 
            GodRankDialogItem.selectedItem.index < godRanks.Count &&
            godRanks[GodRankDialogItem.selectedItem.index] != null)
        {
            GodKingdomUI.singleton.SetGodRank(godRanks[GodRankDialogItem.selectedItem.index]);
        }
        Destroy(gameObject);
    }

    System.Collections.IEnumerator ShowTip()
    {
        // Counts from 60 down to 0, which is 61 labels about one second apart, then destroys the
        // dialog.
        int time = 60;
        while (time >= 0)
        {
            tipOb.text = string.Format(L.GodRankDialog_1,time);

            time--;
            yield return new WaitForMSeconds(1000);
        }
        Destroy(gameObject);
    }
}

public class GodRankDialogItem : MonoBehaviour {

    public int index;
    public GameObject selectedOb;

    public static GodRankDialogItem selectedItem;

    void OnClick()
    {
        Seleted(true);
    }

    /// <summary>
    /// Keeps a single selection: selecting deselects the previous item. Deselecting only hides the
    /// marker and leaves selectedItem set.
    /// </summary>
    public void Seleted(bool isSelect)
    {
        if (isSelect)
        {
            if (selectedItem != null && selectedItem != this)
            {
                selectedItem.Seleted(false);
            }
            SoundPlay.Play("ef_btn_001", false);
            selectedItem = this;
        }
        selectedOb.SetActive(isSelect);
    }

}
