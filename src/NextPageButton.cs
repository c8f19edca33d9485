/*
 * Shows a hidden button that bobs up and down and carries a menu item argument passed to Show.
 * Start hooks the background button's click and records the resting position. Update moves the
 * button and treats Escape as a click. A click selects the stored item through MenuM when the
 * mapping is non-empty. It then hides the whole menu for a "close" item, or hides only this button
 * otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Logic;
using Logic.LPC;

public class NextPageButton : MonoBehaviour
{
    private const float zOffset = 10f;

    public GameObject bg;
    private Vector3 localStartPos;
    public GameObject anim;
    /// <summary>
    /// Starts as an empty mapping, so a click before Show skips SelectMenuItem.
    /// </summary>
    private LPCValue itemArg = LPCValueFactory.CreateMapping();

    private void Awake()
    {
        // Stays hidden until Show activates it.
        this.gameObject.SetActive(false);
    }

    void Start ()
    {
        Scheduler.Call(new Scheduler.SafeCallFunc(delegate()
        {
            CButton closeButton = bg.GetComponent<CButton>();
            closeButton.ClickHandler += ClickHandler;
            // Captured once; Update bobs around this y.
            localStartPos = new Vector3(
                this.gameObject.transform.localPosition.x,
                this.gameObject.transform.localPosition.y,
                this.gameObject.transform.localPosition.z);
        }));
	}
	
	// Update is called once per frame
	void Update () {
        Scheduler.Call(new Scheduler.SafeCallFunc(delegate()
        {

            // PingPong bounces between 0 and 10: at Time.time 0.3 the input is 15, giving 5.
            float z = Mathf.PingPong(Time.time * 50.0f, NextPageButton.zOffset);
            transform.localPosition = new Vector3(
                transform.localPosition.x,
                localStartPos.y + z,
                transform.localPosition.z);

            // Update runs only while the button is active, so Escape counts only while it is
            // shown.
            if (Input.GetKeyDown(KeyCode.Escape))
                OnClick();

        }));
    }

    private void OnClick()
    {
        ClickHandler(gameObject);
    }

    void ClickHandler(GameObject ob)
    {
        if(itemArg!=null
           &&itemArg.AsMapping!=null
           &&itemArg.AsMapping.Count>0)
            MenuM.SelectMenuItem(itemArg);

        // A "close" item hides the whole menu; any other or missing type hides only this button.
        if (itemArg.AsMapping["type"] != null
           && itemArg.AsMapping["type"].AsString == "close")
        {
            MenuFactory.HideMenu();
        }
        else
        {
            this.gameObject.SetActive(false);
        }

    }

    IEnumerator _go()
    {
        var v = anim.GetComponent<UIPanel>().clipRange;
        while(anim.GetComponent<UIPanel>().clipRange.w > 0f)
        {
            Debug.Log("anim.GetComponent<UIPanel>().clipRange.w = " + anim.GetComponent<UIPanel>().clipRange.w);
            // Each frame the width is set from the value captured before the loop, minus that
            // frame's delta.
            anim.GetComponent<UIPanel>().clipRange = new Vector4(v.x, v.y, v.z, v.w - Time.deltaTime);
            yield return 0;
        }
    }

    public void Show(LPCValue item)
    {
        // Kept for the next click; ClickHandler reads it.
        itemArg = item;
        this.gameObject.SetActive(true);
    }
}
