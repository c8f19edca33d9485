/*
 * Holds the red dot and its count label that ActivityPanel.UpdateMenuHint switches and fills.
 */
using UnityEngine;

/// <summary>
/// 活动菜单按钮上的红点和它上面的数目
/// </summary>
public class ActivityMenuHint : MonoBehaviour
{
    public GameObject hint;
    public UILabel num;
}
