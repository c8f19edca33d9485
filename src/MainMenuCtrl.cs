/*
 * Activates this object only when the current room number in Logic.AroundM's data equals 980, and
 * deactivates it otherwise.
 */
using UnityEngine;

public class MainMenuCtrl : MonoBehaviour {


	void Start () {
        Scheduler.Call(()=>{
            if (!Logic.AroundM.dbase.Query("current_room/rno").AsInt.Equals(980))
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        });
	}

}
