/*
 * Animates this object's scale with iTween.ValueTo, writing each interpolated vector back to
 * localScale. With destLong 0 it grows x from factor times the current x to the current x;
 * otherwise it goes from the current scale to an x of destLong.
 */
using UnityEngine;
using System.Linq;

public class LineAnim : MonoBehaviour {

    private Vector3 orginScale;
    private Vector3 destScale;
    public float destLong = 0;
    public float factor = 0.5f;


    public float delay = 0;
    public iTween.EaseType type = iTween.EaseType.easeOutBack;
    public float time = 0.5f;

    // Use this for initialization
    void Start() {
        Scheduler.Call(delegate{
        if (destLong == 0){
            // For example, x 2 with factor 0.5 animates x from 1 to 2.
            destScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
            orginScale = new Vector3(destScale.x*factor, destScale.y, destScale.z);
        } else{
            orginScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
            destScale = new Vector3(destLong, orginScale.y, orginScale.z);
        }

        StartMove();
        });
    }

    public void StartMove()
    {
        // iTween calls OnStart and OnUpdate by method name, passing OnUpdate each interpolated
        // Vector3.
        iTween.ValueTo(
            gameObject, iTween.Hash(
                            "from", orginScale, 
                            "to", destScale,
                            "easetype", type,
                            "delay",delay,
                            "time", time,
                            "onstart", "OnStart",
                            "onupdate", "OnUpdate"));
    }

    void OnStart()
    {
    }

    void OnUpdate(Vector3 size)
    {
        gameObject.transform.localScale = size;
    }
}
