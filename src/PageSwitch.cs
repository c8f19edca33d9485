using UnityEngine;

/// <summary>
/// 翻页：当前页 page（从 0 起）、页数 MAX_PAGE，上一页、下一页按钮和页码标签
/// </summary>
public class PageSwitch : MonoBehaviour
{
    public int page = 0;
    public int MAX_PAGE = 1;
    public CButton prev;
    public CButton next;
    public UILabel label;
}
