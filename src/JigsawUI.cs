/*
 * Finds the row in the activity's jigsaw data whose suit column equals suitId, then shows that
 * row's name and the chip count from JigsawM. The return button destroys the whole panel.
 */
using Logic;
using UnityEngine;

/// <summary>
/// 拼图界面：显示活动中选中的拼图套装的名字和碎片数
/// </summary>
public class JigsawUI : MonoBehaviour
{
    public UILabel suitName;
    public UILabel chipNum;
    public CButton returnBtn;

    void Awake()
    {
        returnBtn.ClickHandler += delegate(GameObject sender)
        {
            Destroy(gameObject);
        };
    }

    public void ShowActivityJigsaw(JigsawActivityType type, int suitId)
    {
        IRow row = JigsawM.GetActivityJigsawData(type).Find(delegate(IRow r) { return r.Query<int>("suit") == suitId; });
        suitName.text = row.Query<string>("name");
        chipNum.text = string.Format(L.JigsawUI_1, JigsawM.GetJigsawChipNum(suitId));
    }
}
