/*
 * Controls a small in-scene menu. The shopping and trace-target buttons show a not-yet-open alert,
 * and the setting button loads the system menu and instantiates it under the main camera. The
 * return button asks for confirmation before entering the world-map room. Move and ReverseMove
 * slide the return and setting buttons out from StartPos to their own targets or back, with one
 * coroutine per button; bReverse picks the direction, and the moves counter lets a newer call stop
 * coroutines still running from an older one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Logic;
using static Logic.Operation;


public class MissionTargetTrace : MonoBehaviour
{
    public CButton ShoppingBtn;
    public CButton SettingBtn;
    public CButton ReturnBtn;
	public Texture targetTexture;
    
    public Vector3 ReturnBtnTargetPos = new Vector3(15.1f, 9.31f, 21.63f);
    public Vector3 SettingBtnTargetPos = new Vector3(15.1f, 9.31f, 22.71f);
    public Vector3 StartPos = new Vector3(15.1f, 9.31f, 20.53f);
    public float ReturnBtnMovingSpeed = 20f;
    public float SettingBtnMovingSpeed = 20f;

    private bool bReverse = false;	

    /// <summary>
    /// Counts the calls of Move and ReverseMove; the coroutines of an earlier call stop, so they do
    /// not pull the buttons back toward the old target.
    /// </summary>
    private int moves = 0;

    void Awake()
    {
        Scheduler.Call(() =>
        {
            ShoppingBtn.ClickHandler += new CButton.Click(OpenShoppingUI);
            SettingBtn.ClickHandler += new CButton.Click(OpenSettingUI);
            ReturnBtn.ClickHandler += new CButton.Click(ReturnBigMapUI);

            U3DUtil.FindChild(gameObject, "TraceTarget").GetComponent<CButton>().ClickHandler += (sender) =>
            {
                App.alart.Show("抱歉,本功能尚未开放");
            };
        });

    }

    void OpenShoppingUI(GameObject sender)
    {
        App.alart.Show("抱歉,本功能尚未开放");
    }

    void OpenSettingUI(GameObject sender)
    {
        ResourceCtr.DownLoad("prefabs/system/SystemMenu",(prefab) => 
        {           
            GameObjectLoader.Instantiate(prefab as GameObject, Camera.main.transform);
        },ResourceCtr.PRIORITY.HIGHT);
    }
    
    void ReturnBigMapUI(GameObject sender)
    {
        // ReturnBigMap runs from the dialog's callback, not directly on the click.
        MenuFactory.ShowBoolDialog("", "确定要返回世界地图？", (GameObject dialog) =>
        {
            ReturnBigMap();
        });
    }

    void ReturnBigMap()
    {
        // The world-map room is looked up by type, and its value is passed as a string to the
        // enter-room command.
        CmdEnterRoom.Go(RoomM.GetRoomByType("世界地图").ToString());
    }

    public void ReturnBtnMoveAnimation()
    {
        Coroutine.DispatchService(ReturnBtnMove(), gameObject);
    }

    public IEnumerator ReturnBtnMove()
    {
        Vector3 targetPos;
        // The counter is captured once. The loop compares it on each frame before moving and quits
        // as soon as another Move or ReverseMove has run.
        int move = moves;
        
        if(bReverse)
        {
            targetPos = StartPos;
        }    
        else
        {
            targetPos = ReturnBtnTargetPos;
        }

        while (!U3DUtil.IsSamePoint(ReturnBtn.transform.localPosition,targetPos))
        {                        
            if (move != moves)
            {
                yield break;
            }
            // MoveTowards caps each step at speed × deltaTime. At a speed of 20 and 60 frames per
            // second a step is about 0.33 units, so the 1.1-unit gap from z 20.53 to 21.63 takes
            // about four frames.
            ReturnBtn.transform.localPosition = Vector3.MoveTowards(ReturnBtn.transform.localPosition,targetPos,ReturnBtnMovingSpeed * Time.deltaTime);            
        
            yield return null;            
        }

        // Snaps to the target itself, so the final position is exact whatever closeness
        // IsSamePoint accepts.
        ReturnBtn.transform.localPosition = targetPos;          
        
    }
    
    public void SettingBtnMoveAnimation()
    {
        Coroutine.DispatchService(SettingBtnMove(), gameObject);
    }

    public IEnumerator SettingBtnMove()
    {
        Vector3 targetPos;
        int move = moves;

        if (bReverse)
        {
            targetPos = StartPos;
        }
        else
        {
            targetPos = SettingBtnTargetPos;
        }

        while (!U3DUtil.IsSamePoint(SettingBtn.transform.localPosition, targetPos))
        {
            if (move != moves)
            {
                yield break;
            }
            // The setting button travels 2.18 units (z 20.53 to 22.71), which takes about seven
            // frames at a speed of 20 and 60 frames per second.
            SettingBtn.transform.localPosition = Vector3.MoveTowards(SettingBtn.transform.localPosition, targetPos, SettingBtnMovingSpeed * Time.deltaTime);           

            yield return null;
        }

        SettingBtn.transform.localPosition = targetPos;

    }

    public void Move()
    {
        bReverse = false;
        // moves is bumped before dispatch, so the new coroutines capture the current count while
        // older ones see a mismatch on their next frame.
        moves++;
        ReturnBtnMoveAnimation();
        SettingBtnMoveAnimation();
    }

    public void ReverseMove()
    {
        // Both coroutines read bReverse as they start, so the flag is set before they are
        // dispatched.
        bReverse = true;
        moves++;
        ReturnBtnMoveAnimation();
        SettingBtnMoveAnimation();
    }
}
