/*
 * Shows the total number of battles, rounds plus losses, each defaulting to 0, through this
 * object's NumJumper. For example, 5 rounds and 2 losses jump to 7.
 */
using UnityEngine;
using Logic;

public class InstanceBattleRound : MonoBehaviour {

    public UILabel label;

    void Start() {

        Scheduler.Call(delegate {
 
            Dbase d =  InstanceM.GetScore();
            int rounds = d.Query("score_table/round", 0);
            int loses = d.Query("score_table/lose", 0);
            int total = rounds + loses;

            NumJumper jumper = GetComponent<NumJumper>();
            if(jumper)
                jumper.Jump(total);
        });
    }
}
