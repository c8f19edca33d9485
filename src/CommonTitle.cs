/*
 * Only holds these widget references, set in the inspector; it has no behavior.
 */
using UnityEngine;

/// <summary>
/// 界面的标题（prefabs/Title）：图标、标题和提示
/// </summary>
public class CommonTitle : MonoBehaviour
{
    public UITexture icon;
    public UILabel title;
    public UILabel clue;
}
