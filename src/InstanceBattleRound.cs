using UnityEngine;
using Logic;

/// <summary>
/// Shows the total rounds fought, counting both won and lost rounds.
/// </summary>
public class InstanceBattleRound : MonoBehaviour {

    public UILabel label;

    void Start() {

        Scheduler.Call(delegate {
 
            Dbase d =  InstanceM.GetScore();
            int temp = d.Query("score_table/round", 0);
            int loseTemp = d.Query("score_table/lose", 0);
            // With 5 rounds and 2 losses the jumper counts up to 7.
            int t = temp + loseTemp;

            NumJumper jumper = GetComponent<NumJumper>();
            if(jumper)
                jumper.Jump(t);
        });
    }
}
