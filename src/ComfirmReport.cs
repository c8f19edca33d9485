/*
 * Publishes the last awakened report as a static instance and closes the full-screen UI when
 * confirm is clicked.
 */
using UnityEngine;

/// <summary>
/// 副本战报：各部分自己从 InstanceM.GetScore() 读出战果，点确定关闭
/// </summary>
public class ComfirmReport : MonoBehaviour
{
    public static ComfirmReport instance;
    public CButton confirm;

    void Awake()
    {
        instance = this;
        confirm.ClickHandler += delegate(GameObject sender)
        {
            FullScreenUICtr.Close();
        };
    }
}
