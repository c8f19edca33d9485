/*
 * Reads the loss count at score_table/lose from the instance score, using 0 when it is missing,
 * and animates it through this object's NumJumper if one exists.
 */
using UnityEngine;
using Logic;

public class FailedTimes : MonoBehaviour {

    public UILabel label;
    private int times;
	// Use this for initialization
	void Start () {
       
        Scheduler.Call(delegate {

            Dbase d = InstanceM.GetScore();
            times = d.Query("score_table/lose", 0);
            

            NumJumper jumper = GetComponent<NumJumper>();
            if (jumper)
                jumper.Jump(times);
        });

	}

	
}
