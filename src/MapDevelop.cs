/*
 * Shows map progress. It reads the opened and total map counts from the score table, writes
 * "0/(total-2)" into label, then passes the opened count and total minus 2 to the NumJumper. For
 * example, a total of 12 first shows "0/10".
 */
using UnityEngine;
using Logic;

public class MapDevelop : MonoBehaviour {

    public UILabel label;
    private int maps;
    private int totalmaps;
    void Start() {
        Scheduler.Call(delegate {

            Dbase d = InstanceM.GetScore();
            maps = d.Query("score_table/opened", 0);
            totalmaps = d.Query("score_table/total", 0);

            NumJumper jumper = GetComponent<NumJumper>();
            if (label) {
                label.text = string.Format("{0}/{1}",0,totalmaps - 2);
            }
            if (jumper)
                jumper.Jump(maps, totalmaps - 2);
        });

    }

}
