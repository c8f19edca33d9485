/*
 * Runs a looping attention pulse for a guide hint. Start places a base arrow and text sprite at
 * one of four corner positions chosen by Dir, rotates the arrows once, then hands ShowEffect to
 * Coroutine.DispatchService on this game object. Each cycle dims the base sprites, shows
 * translucent copies at full opacity that grow, drift outward and fade, hides the copies, ramps
 * the base sprites back to full opacity and pauses before repeating. Awake separately sets the
 * dimming texture's alpha.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Guide：新手指导
/// </summary>
public class GuideUI : MonoBehaviour {
    /// <summary>
    /// 箭头朝向
    /// </summary>
    public enum DIRS{
        LeftUP,
        RightUp,
        LeftDown,
        RightDown
    }


    public UISprite arrow;//原箭头特效

    public UISprite prompt;//原文字特效
    /// <summary>
    /// Pulse copies of arrow and prompt; ShowEffect resets, shows, enlarges and fades them on every
    /// cycle, taking their RGB from the base sprites.
    /// </summary>
    public UISprite arrow1;
    public UISprite prompt1;
    public UITexture black;//引导遮黑
    /// <summary>
    /// Selects the corner position, rotation and drift direction of the arrows; any value outside
    /// the four cases behaves like RightDown.
    /// </summary>
    public DIRS Dir=DIRS.RightDown;
    void Awake(){
        Scheduler.Call(()=>{
            if(black!=null){
                black.alpha=0.4f;
            }
        });
    }

    // Use this for initialization
    void Start () {
        Scheduler.Call(()=>{
            // Both arrows get the same hardcoded local position: X is -330 for the Left cases and
            // -97 for the Right ones, Y is 133 for the Up cases and 83 for the Down ones.
            switch(Dir){
            case GuideUI.DIRS.LeftUP:
                arrow.transform.localPosition=new Vector3(-330,133,arrow.transform.localPosition.z);
                arrow1.transform.localPosition=new Vector3(-330,133,arrow.transform.localPosition.z);
                // Rotate adds to the current rotation instead of setting it, so the final angle is
                // relative to whatever rotation the sprites had before Start.
                arrow.transform.Rotate(new Vector3(0,180,70),Space.Self);
                arrow1.transform.Rotate(new Vector3(0,180,70),Space.Self);
                break;
            case GuideUI.DIRS.RightUp:
                //箭头原始位置
                arrow.transform.localPosition=new Vector3(-97,133,arrow.transform.localPosition.z);
                arrow1.transform.localPosition=new Vector3(-97,133,arrow.transform.localPosition.z);
                arrow.transform.Rotate(new Vector3(0,0,70),Space.Self);
                arrow1.transform.Rotate(new Vector3(0,0,70),Space.Self);
                break;
            case GuideUI.DIRS.LeftDown:
                //箭头原始位置
                arrow.transform.localPosition=new Vector3(-330,83,arrow.transform.localPosition.z);
                arrow1.transform.localPosition=new Vector3(-330,83,arrow.transform.localPosition.z);
                arrow.transform.Rotate(new Vector3(0,180,0),Space.Self);
                arrow1.transform.Rotate(new Vector3(0,180,0),Space.Self);
                break;
            case GuideUI.DIRS.RightDown:
                //箭头原始位置
                arrow.transform.localPosition=new Vector3(-97,83,arrow.transform.localPosition.z);
                arrow1.transform.localPosition=new Vector3(-97,83,arrow.transform.localPosition.z);
                arrow.transform.Rotate(new Vector3(0,0,0),Space.Self);
                arrow1.transform.Rotate(new Vector3(0,0,0),Space.Self);
                break;
            default:
                //箭头原始位置
                arrow.transform.localPosition=new Vector3(-97,83,arrow.transform.localPosition.z);
                arrow1.transform.localPosition=new Vector3(-97,83,arrow.transform.localPosition.z);
                arrow.transform.Rotate(new Vector3(0,0,0),Space.Self);
                arrow1.transform.Rotate(new Vector3(0,0,0),Space.Self);
                break;
            }

            // The pulse starts only after positioning, and its first cycle overwrites arrow1's
            // position and scale from Dir again.
            Coroutine.DispatchService(ShowEffect(), gameObject);

        });
    }

    
    private IEnumerator ShowEffect()
    {
        while(true)
        {
            //特效原始大小
            prompt1.transform.localScale=new Vector3(229,71,1);
            // Every cycle restarts the copies from the same base scale and corner position,
            // because the previous cycle left them enlarged and drifted.
            arrow1.transform.localScale=new Vector3(44,50,1);
            switch(Dir){
            case GuideUI.DIRS.LeftUP:
                //箭头原始位置
                arrow1.transform.localPosition=new Vector3(-330,133,0);
                break;
            case GuideUI.DIRS.RightUp:
                //箭头原始位置
                arrow1.transform.localPosition=new Vector3(-97,133,0);
                break;
            case GuideUI.DIRS.LeftDown:
                //箭头原始位置
                arrow1.transform.localPosition=new Vector3(-330,83,0);
                break;
            case GuideUI.DIRS.RightDown:
                //箭头原始位置
                arrow1.transform.localPosition=new Vector3(-97,83,0);
                break;
            default:
                //箭头原始位置
                arrow1.transform.localPosition=new Vector3(-97,83,0);
                break;
            }
            //原始位置透明度
            prompt.alpha=0.5f;
            arrow.alpha=0.5f;
            //显示新特效
            prompt1.gameObject.SetActive(true);
            // The copies take the base sprites' RGB at full alpha, so tinting arrow or prompt also
            // tints its pulse.
            prompt1.color=new Color(prompt.color.r,prompt.color.g,prompt.color.b,1);
            arrow1.gameObject.SetActive(true);
            arrow1.color=new Color(arrow.color.r,arrow.color.g,arrow.color.b,1);

            float colorSpeed= 1.5f;
            float scaleSpeed=50;
            // Fades both copies at colorSpeed alpha per second and grows them at scaleSpeed units
            // per second. At 60 frames per second alpha falls about 0.025 per frame, so the loop
            // ends after roughly 40 frames (about 0.67 s), with prompt1 grown from 229 wide to
            // about 262. Only prompt1's alpha ends the loop; arrow1 fades at the same rate from
            // the same start.
            while(prompt1.color.a>0)
            {
                //颜色变化和缩放
                prompt1.color=new Color(prompt.color.r,prompt.color.g,prompt.color.b,prompt1.color.a-Time.deltaTime*colorSpeed);
                prompt1.transform.localScale=new Vector3(prompt1.transform.localScale.x+Time.deltaTime*scaleSpeed,prompt1.transform.localScale.y+Time.deltaTime*scaleSpeed,prompt1.transform.localScale.z+Time.deltaTime*scaleSpeed);
                
                arrow1.color=new Color(arrow.color.r,arrow.color.g,arrow.color.b,arrow1.color.a-Time.deltaTime*colorSpeed);
                arrow1.transform.localScale=new Vector3(arrow1.transform.localScale.x+Time.deltaTime*scaleSpeed,arrow1.transform.localScale.y+Time.deltaTime*scaleSpeed,arrow1.transform.localScale.z+Time.deltaTime*scaleSpeed);
                //箭头偏移角度不同，偏移方向不一样，因此位置移动位置不一样
                switch(Dir){
                case GuideUI.DIRS.LeftUP:
                     // The arrow copy moves diagonally outward at half scaleSpeed per axis, while
                     // Y is also pulled 0.3 back toward its start every frame; at 60 fps that is
                     // about 0.42 outward minus 0.3, a net Y drift near 0.12 per frame.
                     arrow1.transform.localPosition=new Vector3(arrow1.transform.localPosition.x-Time.deltaTime*scaleSpeed/2,arrow1.transform.localPosition.y+Time.deltaTime*scaleSpeed/2-0.3f,arrow1.transform.localPosition.z);
                    break;
                case GuideUI.DIRS.RightUp:
                    arrow1.transform.localPosition=new Vector3(arrow1.transform.localPosition.x+Time.deltaTime*scaleSpeed/2,arrow1.transform.localPosition.y+Time.deltaTime*scaleSpeed/2-0.3f,arrow1.transform.localPosition.z);
                    break;
                case GuideUI.DIRS.LeftDown:
                    arrow1.transform.localPosition=new Vector3(arrow1.transform.localPosition.x-Time.deltaTime*scaleSpeed/2,arrow1.transform.localPosition.y-Time.deltaTime*scaleSpeed/2+0.3f,arrow1.transform.localPosition.z);
                    break;
                case GuideUI.DIRS.RightDown:
                    arrow1.transform.localPosition=new Vector3(arrow1.transform.localPosition.x+Time.deltaTime*scaleSpeed/2,arrow1.transform.localPosition.y-Time.deltaTime*scaleSpeed/2+0.3f,arrow1.transform.localPosition.z);
                    break;
                default:
                    arrow1.transform.localPosition=new Vector3(arrow1.transform.localPosition.x+Time.deltaTime*scaleSpeed/2,arrow1.transform.localPosition.y-Time.deltaTime*scaleSpeed/2+0.3f,arrow1.transform.localPosition.z);
                    break;
                }
                // Yielding null advances the animation one frame at a time, which is why each step
                // is scaled by Time.deltaTime.
                yield return null;
            }

            //原透明度渐渐显示
            prompt1.gameObject.SetActive(false);
            arrow1.gameObject.SetActive(false);
            float alpha=0.5f;
            // Raises base alpha from 0.5 in steps of 0.1 with a WaitForMSeconds(20) pause between
            // steps; float rounding of the running sum decides whether the last step lands at 1 or
            // stops at 0.9.
            while(alpha<=1)
            {
                prompt.alpha=alpha;
                arrow.alpha=alpha;
                yield return new WaitForMSeconds(20);
                alpha=alpha+0.1f;
            }
            // Forces exact full opacity, since the loop can exit with the last assigned alpha just
            // below 1.
            prompt.alpha=1;
            arrow.alpha=1;
            // Pauses WaitForMSeconds(800) before while(true) starts the next cycle; nothing in the
            // loop breaks out, so the pulse repeats for as long as the coroutine keeps running.
            yield return new WaitForMSeconds(500+300);
        }
    }
   

}
