/*
 * Shows the carried items of page 1 of the baggage, spread over several view pages of items.Count
 * cells each. Redraw gathers the rids of the occupied slots, works out the page count, clamps the
 * current page and fills each cell, and the prev and next buttons change the page and redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using Logic;
using Logic.LPC;

/// <summary>
/// 包裹中的物品（携带栏第 1 页的），每页 items.Count 个，pageSwitch 翻页
/// </summary>
public class BaggageContainerUI : MonoBehaviour
{
    public List<BaggageItem> items;
    public BaggageItem selected;
    public PageSwitch pageSwitch;

    void Start()
    {
        Scheduler.Call(() =>
        {
            pageSwitch.prev.ClickHandler += (GameObject sender) =>
            {
                // The page may go below 0 or past the end here; Redraw clamps it back.
                pageSwitch.page--;
                Redraw();
            };
            pageSwitch.next.ClickHandler += (GameObject sender) =>
            {
                pageSwitch.page++;
                Redraw();
            };
            Redraw();
        });
    }

    /// <summary>
    /// 按当前页重画；页码超出时取最近的一页
    /// </summary>
    public void Redraw()
    {
        List<string> rids = new List<string>();
        // Empty slots are skipped, so items are packed together with no gaps between them.
        for (int i = 0; i < ME.user.baggage.GetPageSize(1); i++)
        {
            Property item = ME.user.baggage.GetCarryByPos(POS.Make(0, 1, i));
            if (item != null)
                rids.Add(item.GetRid());
        }
        // Rounds up: 7 items in 3 cells gives (7 + 2) / 3 = 3 pages; 0 items still gives 1 page.
        pageSwitch.MAX_PAGE = Mathf.Max(1, (rids.Count + items.Count - 1) / items.Count);
        pageSwitch.page = Mathf.Clamp(pageSwitch.page, 0, pageSwitch.MAX_PAGE - 1);
        pageSwitch.label.text = string.Format("{0}/{1}", pageSwitch.page + 1, pageSwitch.MAX_PAGE);
        for (int i = 0; i < items.Count; i++)
        {
            int index = pageSwitch.page * items.Count + i;
            // Cells past the last item get null and show as empty.
            items[i].SetItem(index < rids.Count ? rids[index] : null);
        }
    }
}
