using UnityEngine;

/// <summary>
/// 聊天输入框：点发送（当前频道 0）或喇叭（1）后关闭，把文字和发送方式交给回调
/// </summary>
public class TypeChatDialog : MonoBehaviour
{
    /// <summary>
    /// sandType is 0 for the current channel and 1 for the horn.
    /// </summary>
    public delegate void SendFunc(string text, int sandType);

    public UILabel title;
    public UIInput input;
    public CButton sendBtn;
    public CButton hornBtn;
    public CButton closeBtn;

    public static void ShowChatDialog(string title, SendFunc f)
    {
        GameObject prefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/dialog/TypeChatDialog");
        // An object named Model must exist in the scene to hold the dialog.
        TypeChatDialog dialog = GameObjectLoader.InstantiateLayer(prefab, GameObject.Find("Model").transform).GetComponent<TypeChatDialog>();
        dialog.title.text = title;
        dialog.sendBtn.ClickHandler += delegate(GameObject sender)
        {
            // Destroy takes effect at the end of the frame, so input.text can still be read in the
            // next line.
            Destroy(dialog.gameObject);
            f(dialog.input.text, 0);
        };
        dialog.hornBtn.ClickHandler += delegate(GameObject sender)
        {
            Destroy(dialog.gameObject);
            f(dialog.input.text, 1);
        };
        dialog.closeBtn.ClickHandler += delegate(GameObject sender)
        {
            // Closing never calls f.
            Destroy(dialog.gameObject);
        };
    }
}
