/*
 * Runs a raffle wheel of ten slots: a highlight mask steps around them, stops on one, and that
 * slot's reward is copied into a separate selected-item slot. Start, or ResetGambleList if the
 * list was not loaded, fills each slot by index from the gamble list's bonus_info array and wires
 * slot clicks to show descriptions. Loop starts the _Loop coroutine. For equipment rewards it
 * waits for a rid from InstanceRaffleUI, then plays popup and effect feedback, checks for a big
 * prize through DrawGemOrGoldItem and raises OnLoopFinishEventHandler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Logic.LPC;
using UnityEngine;

public class LoopCirle : MonoBehaviour
{
  /// <summary>
  /// Number of slots the highlight cycles through. children needs at least this many entries, since
  /// _Loop indexes up to children[9].
  /// </summary>
  private const int pointCount = 10;
  private iTween.EaseType type;
  /// <summary>
  /// Number of highlight steps per spin. The spin stops on slot (ceil(totalCount) - 1) % 10, so 12
  /// lands on children[1].
  /// </summary>
  public float totalCount = 12f;
  public float totalTime;
  public List<InstanceRaffleSlot> children = new List<InstanceRaffleSlot>();
  public InstanceRaffleSlot seletedItem;
  private LPCArray gambleList;
  public UIScrollTextList textDesc;
  public LoopCirle.OnLoopFinishHandler OnLoopFinishEventHandler;

  private void Start()
  {
    Scheduler.Call(() =>
    {
      // An empty gamble mapping leaves gambleList null, which lets ResetGambleList fill the slots
      // later.
      if (Logic.InstanceM.GetGambleList().AsMapping.Count == 0)
        return;
      this.gambleList = Logic.InstanceM.GetGambleList().AsMapping["bonus_info"].AsArray;
      int index = 0;
      foreach (InstanceRaffleSlot child in this.children)
      {
        child.mask.gameObject.SetActive(false);
        UIEventListener.Get(child.gameObject).onClick += this.OnClickEventHandler;
        if (this.gambleList[index] != null)
          child.SetIcon(this.gambleList[index]);
        ++index;
      }
      UIEventListener.Get(this.seletedItem.gameObject).onClick += this.OnClickEventHandler;
    });
  }

  public void Loop()
  {
    // With zero steps there is nothing to spin, so no coroutine is started.
    if (this.totalCount == 0f)
      return;
    foreach (InstanceRaffleSlot child in this.children)
      child.mask.gameObject.SetActive(false);
    Coroutine.DispatchService(this._Loop(), this.gameObject, null, string.Empty);
  }

  private IEnumerator _Loop()
  {
    int i = 0;
    int cur = 0;
    while (i < this.totalCount)
    {
      // Each step waits 1000 * 0.035 = 35 ms, so 12 steps take about 420 ms.
      yield return new WaitForMSeconds(1000f * this.TickTime(i));
      cur = i % pointCount;
      // Only the previous slot's mask is turned off. When the index wraps from 9 to 0, that
      // previous slot is children[9].
      if (cur > 0)
        this.children[cur - 1].mask.gameObject.SetActive(false);
      if (cur == 0 && i > 0)
        this.children[9].mask.gameObject.SetActive(false);
      this.children[cur].mask.gameObject.SetActive(true);
      SoundPlay.PlayAgain("ef_btn_030");
      ++i;
    }
    this.children[cur].OnSelectedSlot();
    this.seletedItem.SetIcon(this.children[cur].v);
    // Equipment rewards need the rid that InstanceRaffleUI sets, so the coroutine polls once per
    // frame until curRid is non-empty. Other rewards copy whatever curRid currently holds.
    if (this.children[cur].v.AsMapping["is_equipment"] != null)
    {
      while (InstanceRaffleUI.instance.curRid == null || InstanceRaffleUI.instance.curRid == string.Empty)
        yield return null;
    }
    this.seletedItem.rid = InstanceRaffleUI.instance.curRid;
    InstanceRaffleSlot.lastSlot = this.seletedItem;
    this.textDesc.UpdateText(this.seletedItem.GetDesc());
    this.seletedItem.gameObject.GetComponent<PopupAnim>().StartPopup();
    // Any effect already on the selected item is hidden before the new one is attached in front of
    // it at z -50.
    EffectHintTool effect = EffectHintTool.Get(this.seletedItem.gameObject);
    if (effect.effectOb != null)
      effect.effectOb.SetActive(false);
    effect.AttachEffect("EffectPrefabs/ef_ui_022b", this.seletedItem.gameObject.transform, new Vector3(0.0f, 0.0f, -50f), this.seletedItem.gameObject.transform.localScale);
    this.DrawGemOrGoldItem(this.children[cur].v);
    if (this.OnLoopFinishEventHandler != null)
      this.OnLoopFinishEventHandler();
    // Masks are cleared only after the finish handler has run.
    foreach (InstanceRaffleSlot child in this.children)
      child.mask.gameObject.SetActive(false);
    SoundPlay.Play("ef_btn_026", false, false);
  }

  private void DrawGemOrGoldItem(LPCValue bonus)
  {
    // Only mappings with a color or an attrib can be a big prize. When a color is present it alone
    // decides; attrib is checked only without a color, and then gem and bind_gem count.
    if (bonus == null || !bonus.IsMapping || bonus.AsMapping["color"] == null && bonus.AsMapping["attrib"] == null)
      return;
    bool bigPrize = false;
    if (bonus.AsMapping["color"] != null)
    {
      if (ColorLPC.GetColorString(bonus.AsMapping["color"].AsInt).Equals("#3"))
        bigPrize = true;
    }
    else if (bonus.AsMapping["attrib"] != null && (bonus.AsMapping["attrib"].AsString == "gem" || bonus.AsMapping["attrib"].AsString == "bind_gem"))
      bigPrize = true;
    if (!bigPrize || this.seletedItem == null)
      return;
    SoundPlay.Play("ef_big_prize", false, true);
    if (this.seletedItem != null)
      Coroutine.DispatchService(this._SetIconBigger(this.seletedItem.gameObject), this.gameObject, null, string.Empty);
  }

  /// <summary>
  /// startV falls from 1 by twice the frame time, so the growth lasts about 0.5 s and adds roughly
  /// 5 * 0.5 = 2.5 to each scale axis. The scale then snaps back to 1 and a second effect is
  /// attached 65 units higher.
  /// </summary>
  private IEnumerator _SetIconBigger(GameObject seletedItem)
  {
    float colorSpeed = 2f;
    float scaleSpeed = 5f;
    float startV = 1f;
    while (startV > 0f)
    {
      startV -= Time.deltaTime * colorSpeed;
      Vector3 scale = seletedItem.transform.localScale;
      seletedItem.transform.localScale = new Vector3(scale.x + Time.deltaTime * scaleSpeed, scale.y + Time.deltaTime * scaleSpeed, scale.z + Time.deltaTime * scaleSpeed);
      yield return null;
    }
    seletedItem.transform.localScale = new Vector3(1f, 1f, 1f);
    EffectHintTool.Get(seletedItem.gameObject).AttachEffect("EffectPrefabs/ef_ui_040b", seletedItem.gameObject.transform, new Vector3(0.0f, 65f, -50f));
  }

  private GameObject CloneIcon(GameObject icon)
  {
    GameObject clone = new GameObject("effect");
    clone.transform.parent = icon.transform.parent;
    if (icon.GetComponent<UITexture>() != null)
    {
      UITexture uiTexture = clone.AddComponent<UITexture>();
      uiTexture.mainTexture = icon.GetComponent<UITexture>().mainTexture;
      uiTexture.MakePixelPerfect();
    }
    else if (icon.GetComponent<UISprite>() != null)
    {
      UISprite uiSprite = clone.AddComponent<UISprite>();
      uiSprite.mainTexture = icon.GetComponent<UISprite>().mainTexture;
      uiSprite.MakePixelPerfect();
    }
    clone.transform.localPosition = new Vector3(icon.transform.localPosition.x, icon.transform.localPosition.y, -10f);
    return clone;
  }

  private float TickTime(int count)
  {
    return 0.035f;
  }

  private void OnClickEventHandler(GameObject go)
  {
    InstanceRaffleSlot slot = go.GetComponent<InstanceRaffleSlot>();
    // Missing, valueless or empty slots clear the description instead of leaving stale text.
    if (slot == null || slot.v == null || slot.TheSlotStatus == InstanceRaffleSlot.SlotStatus.Empty)
      this.textDesc.UpdateText(string.Empty);
    else
      this.textDesc.UpdateText(slot.GetDesc());
  }

  public void ResetGambleList()
  {
    // Repeats Start's setup only while gambleList is still null, for example after Start found the
    // gamble list empty.
    if (this.gambleList != null)
      return;
    this.gambleList = Logic.InstanceM.GetGambleList().AsMapping["bonus_info"].AsArray;
    int index = 0;
    foreach (InstanceRaffleSlot child in this.children)
    {
      child.mask.gameObject.SetActive(false);
      UIEventListener.Get(child.gameObject).onClick += this.OnClickEventHandler;
      if (this.gambleList[index] != null)
        child.SetIcon(this.gambleList[index]);
      ++index;
    }
    UIEventListener.Get(this.seletedItem.gameObject).onClick += this.OnClickEventHandler;
  }

  public delegate void OnLoopFinishHandler();
}
