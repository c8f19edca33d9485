/*
 * Shows scrolling notice messages from one static queue shared across scenes. ShowPanel queues a
 * message and, when no panel exists, downloads the prefab and instantiates it under the /新界面 root;
 * Awake then stores the instance and records the start positions. When the panel is enabled with
 * messages queued, the background strip slides down to the panel's clip-range y. _ShowInfo then
 * scrolls the head message left until it leaves the strip, removes it, and either starts the next
 * message or destroys the panel once the queue is empty. Static scene hooks hide the panel on
 * unload and bring it back on load while messages remain.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NoticeMsgUI : MonoBehaviour
{
    public float speed = 40;
    private float bgSpeed = 150;
    public UILabel cnt;
    public UISprite bgTexture;
    public UISprite bgChatIcon;
    private static List<string> mNoticeList = new List<string>();
    private string curNoticeDec;
    private Vector3 startPos;
    private Vector3 bgStartPos;
    private Vector3 chatIconStartPos;
    /// <summary>
    /// A static copy of the label's position, saved each frame, so a restarted _ShowInfo resumes
    /// the message where it stopped. A value of zero means the message starts from the label's
    /// current place.
    /// </summary>
    private static Vector3 curPos = Vector3.zero;
    public static NoticeMsgUI instance;

    static NoticeMsgUI()
    {
        // The hooks are attached in the static constructor, so they are registered once for the
        // type rather than once per panel.
        SceneM.eventLoaded += OnLoaded;
        SceneM.eventUnload += OnUnLoaded;
    }

    public bool IsPlaying
    {
        get;
        set;
    }

    void Awake()
    {
        Scheduler.Call(() =>
        {
            instance = this;
            IsPlaying = false;
            cnt.text = string.Empty;
            startPos = cnt.transform.localPosition;
            bgStartPos = bgTexture.transform.localPosition;
            chatIconStartPos = bgChatIcon.transform.localPosition;
        });
    }

    static void OnUnLoaded(string scene)
    {
        if (instance != null)
            instance.gameObject.SetActive(false);
    }

    static void OnLoaded(string scene)
    {
        Recover();
    }

    public void setNoticeData(string noticeMsg)
    {
        // This only queues the text; nothing shows until the panel is next enabled or the current
        // message finishes.
        mNoticeList.Add(noticeMsg);
    }

    public static void ShowPanel(string noticeMsg)
    {
        mNoticeList.Add(noticeMsg);
        ShowPanel();
    }

    public static void ShowPanel()
    {
        // Unity's null check treats a destroyed panel as absent, so a new prefab is loaded after
        // the previous panel has destroyed itself.
        if (instance == null)
        {
            ResourceCtr.DownLoad("prefabs/MainMenu/NoticeMsgUI", (prefab) =>
            {
                GameObject rootGO = GameObject.Find("/新界面");
                if (rootGO != null)
                {
                    GameObjectLoader.InstantiateLayer(prefab as GameObject, rootGO.transform);
                    instance.gameObject.SetActive(true);
                }
                // Without the root nothing was made; the queue waits for the next scene load.
                if (instance == null)
                {
                    return;
                }
                if (SceneM.CurrScene == "Combat")
                {
                    instance.gameObject.transform.localPosition = new Vector3(0.5f, 50.5f, 0f);
                }
                else
                {
                    instance.gameObject.transform.localPosition = new Vector3(45.5f, -40.5f, 1000);
                }
            });
        }
    }

    void OnEnable()
    {
        if (mNoticeList.Count < 1)
            return;
        SetCntList();
    }

    void SetCntList()
    {
        if (mNoticeList.Count < 1)
            return;
        // The slide starts only from the resting position; any other position means the strip has
        // already moved.
        if (bgTexture.transform.localPosition == bgStartPos)
        {
            MoveBgTextur();
        }

    }

    void MoveBgTextur()
    {
        Coroutine.DispatchService(_MoveBgTextur(), gameObject);
    }

    //背景条的出现动作
    IEnumerator _MoveBgTextur()
    {
        float high = gameObject.GetComponent<UIPanel>().clipRange.y;
        // The strip moves down at bgSpeed, 150 units per second, and is clamped at the clip y, so
        // going from 60 to 0 takes 0.4 seconds.
        while (bgTexture != null && bgTexture.transform.localPosition.y > high)
        {
            Vector3 pos = new Vector3(bgTexture.transform.localPosition.x, bgTexture.transform.localPosition.y - Time.deltaTime * bgSpeed, bgTexture.transform.localPosition.z);
            if (pos.y < high)
                pos.y = high;
            bgTexture.transform.localPosition = pos;
            yield return null;
        }
        ShowInfo();
    }

    void ShowInfo()
    {
        Coroutine.DispatchService(_ShowInfo(),
            gameObject,
            onError: () =>
            {
                // If the coroutine fails, IsPlaying is cleared so the panel is not left reported
                // as busy.
                IsPlaying = false;
            });
    }

    //消息跑动
    IEnumerator _ShowInfo()
    {
        IsPlaying = true;
        cnt.text = string.Empty;
        cnt.text = mNoticeList[0];

        if (string.IsNullOrEmpty(cnt.text))
            yield return null;

        if (curPos != Vector3.zero)
        {
            cnt.transform.localPosition = curPos;
        }
        // The printed width is scaled by the dynamic font size. The loop runs until x reaches
        // -width - 135, so a 300-wide message starting at x 200 travels 635 units, about 16
        // seconds at speed 40.
        float width = cnt.font.CalculatePrintedSize(cnt.text, true, UIFont.SymbolStyle.Colored).x * cnt.font.dynamicFontSize;
        while (cnt != null && cnt.transform.localPosition.x > -width - 135)
        {
            // Positions keep their fractions: rounded each frame, a step under one pixel (low
            // speed, high frame rate) would round back to the same place and never move.
            Vector3 iconPos = new Vector3(bgChatIcon.transform.localPosition.x - Time.deltaTime * speed, bgChatIcon.transform.localPosition.y, bgChatIcon.transform.localPosition.z);
            bgChatIcon.transform.localPosition = iconPos;

            curPos = new Vector3(cnt.transform.localPosition.x - Time.deltaTime * speed, cnt.transform.localPosition.y, cnt.transform.localPosition.z);
            cnt.transform.localPosition = curPos;
            yield return null;
        }
        if (mNoticeList.Count > 0)
        {
            // The head is removed only after it has fully scrolled out, so a message stays queued
            // while it is being shown.
            mNoticeList.RemoveAt(0);
        }

        curPos = Vector3.zero;
        IsPlaying = false;
        if (mNoticeList.Count == 0)
        {
            Destroy(gameObject);
            yield return null;
        }
        else
        {
            // The next message starts from the recorded start positions, since curPos has been
            // cleared.
            cnt.transform.localPosition = startPos;
            bgChatIcon.transform.localPosition = chatIconStartPos;
            ShowInfo();
        }
    }

    public static void Recover()
    {
        if (mNoticeList.Count == 0)
            return;
        if (instance != null)
        {
            instance.gameObject.SetActive(true);
        }
        else
        {
            ShowPanel();
        }
    }
}
