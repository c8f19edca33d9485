/*
 * Places stored menu items at stored positions. ShowNewFunc expands the main menu, blocks its
 * clicks, activates the button at its target position and re-enables clicks in the same frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuAnim : MonoBehaviour {
    #region 初始化引导NPC的位置
    /// <summary>
    /// 初始化引导NPC的位置
    /// </summary>
    public Vector3 centerPos = new Vector3(480, -320, 0);
    private List<Vector3> mainItemPos = new List<Vector3>();
    private List<MainMenuItem> mainMenuItems = new List<MainMenuItem>();
    #endregion

    /// <summary>
    /// 显示动画效果
    /// </summary>
    private IEnumerator Show()
    {
        foreach (Vector3 pos in mainItemPos)
        {
            // IndexOf returns the first match, so two equal positions both map to the first item's
            // index.
            var index = mainItemPos.IndexOf(pos);
            StartCoroutine(ShowNewFunc(mainMenuItems[index].gameObject, pos));
        }
        yield return null;
    }

    /// <summary>
    /// 当开启了新的功能是，播放动画效果
    /// </summary>
    private IEnumerator ShowNewFunc(GameObject newFuncBtn,Vector3 destPos)
    {
        if (newFuncBtn != null)
        {
            // Reset(true) returns at once if no MainMenu instance exists.
            MainMenu.Reset(true);
            MainMenu mainmenu=NGUITools.FindInParents<MainMenu>(newFuncBtn);
            if(mainmenu!=null)
            {
                mainmenu.CanClicked=false;
            }

            newFuncBtn.SetActive(true);
            newFuncBtn.transform.localPosition = destPos;

            if(mainmenu!=null)
            {
                mainmenu.CanClicked=true;
            }
            yield break;
        }
    }
}
