using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// 可点的文字：点击时把文字中的链接 [url=链接]...[/url] 交给 onUILabekClicked，有几个链接时取最后（最新）的一个
/// </summary>
public class UILabelClick : MonoBehaviour
{
    public delegate void LabelClicked(string url);
    public event LabelClicked onUILabekClicked;

    void OnClick()
    {
        // Only the opening tags are read. For example, [url=a]x[/url][url=b]y[/url] passes b.
        MatchCollection links = Regex.Matches(GetComponent<UILabel>().text, @"\[url=([^\]]*)\]");
        // With no link or no listener, a click does nothing.
        if (links.Count > 0 && onUILabekClicked != null)
        {
            onUILabekClicked(links[links.Count - 1].Groups[1].Value);
        }
    }
}
