/*
 * Shows the latest small chat text in a scroll list, and the big button opens the full chat.
 * New-chat events are batched: the first starts a 0.2-second timer, later ones are ignored while
 * it is pending, and the timer's task clears the id and redraws once.
 */
using UnityEngine;
using Logic;
using Logic.LPC;
using static Logic.Operation;

public class PhoneChatUI : MonoBehaviour
{
    public UIScrollTextList smallText;
    public CButton bigBtn;

    private long timerId = 0;
    
    private void Awake()
    {
        Scheduler.Call(() =>
        {
            if (!ChatUIM.active)
                U3DUtil.FindChild(gameObject, "聊天栏").SetActive(false);
            ChatRoomM.eventNewChat += OnNewChat;

            bigBtn.ClickHandler += (sender) =>
            {
                PhoneFullChatUI.Open();
            };
            
            UILabelClick luc = smallText.GetComponentInChildren<UILabelClick>();
            if (luc != null)
            {
                // Clicked label links are passed as a URL to the tag-content command.
                luc.onUILabekClicked += OnLabelClicked;
            }
        });
    }

    void Start()
    {
        Scheduler.Call(() =>
        {
            Redraw();
        });
    }

    void OnDestroy()
    {
        // Unsubscribing here stops the static event from calling into a destroyed panel.
        ChatRoomM.eventNewChat -= OnNewChat;
    }

    private void OnLabelClicked(string url)
    {
        CmdGetTagContent.Go(url);
    }

    private void Redraw()
    {
        string text = ChatUIM.smallMessage;
        if (!string.IsNullOrEmpty(text))
        {
            smallText.UpdateText(text);
            smallText.ShowLastText();
        }
    }

    private void OnNewChat(LPCValue msg)
    {
        if (timerId > 0)
            return;
        Logic.Timer timer = new Logic.Timer(string.Empty, 0.2f, new Task((para, list) =>
            {
                timerId = 0;
                // Unity's null check skips the redraw when the panel was destroyed before the
                // timer fired.
                if (this != null && smallText != null)
                {
                    Redraw();
                }
            }));
        timerId = timer.id;
    }
}
