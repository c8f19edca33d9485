using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 滚动文本：textLabel 显示从滚动条位置起的 maxLines 行
/// </summary>
public class UIScrollTextList : MonoBehaviour
{
    public UILabel textLabel;
    public UIScrollBar scrollBar;
    public float maxHeight;
    public int maxLines = 100000;
    public float lineHeight = 20f;
    // 每行最多的字数，超出的折行；0 为不折行
    public float maxWidth = 0;

    List<string> lines = new List<string>();

    public void Clear()
    {
        lines.Clear();
        UpdateText();
    }

    public void Add(string text)
    {
        foreach (string line in text.Split('\n'))
        {
            // maxWidth counts characters.
            if (maxWidth <= 0 || line.Length <= maxWidth)
            {
                lines.Add(line);
                continue;
            }
            // For example, with maxWidth 10, a 25-character line becomes lines of 10, 10 and 5.
            for (int i = 0; i < line.Length; i += (int)maxWidth)
            {
                lines.Add(line.Substring(i, Mathf.Min((int)maxWidth, line.Length - i)));
            }
        }
        UpdateText();
    }

    /// <summary>
    /// 换成新的文本，回到开头
    /// </summary>
    public void UpdateText(string text)
    {
        lines.Clear();
        // The scroll is reset before Add refreshes the display, so the new text shows from the
        // top.
        scrollBar.scrollValue = 0;
        Add(text);
    }

    public void UpdateText(List<string> texts)
    {
        UpdateText(string.Join("\n", texts.ToArray()));
    }

    public void ShowLastText()
    {
        // A value of 1 shows the last lines.
        scrollBar.scrollValue = 1;
        UpdateText();
    }

    /// <summary>
    /// 按滚动条位置刷新显示的行
    /// </summary>
    public void UpdateText()
    {
        int shown = Mathf.Min(maxLines, lines.Count);
        int first = Mathf.RoundToInt(Mathf.Clamp01(scrollBar.scrollValue) * (lines.Count - shown));
        // An empty list gets a full-size bar.
        scrollBar.barSize = lines.Count == 0 ? 1f : (float)shown / lines.Count;
        // first is never more than Count − shown, so the range stays in bounds.
        textLabel.text = string.Join("\n", lines.GetRange(first, shown).ToArray());
    }
}
