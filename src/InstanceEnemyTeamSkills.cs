/*
 * Lists the enemies of the finished instance as a vertical column of EnemyTeam rows. It reads the
 * mapping at path from the instance score and makes two passes over it. The first pass turns every
 * key outside the reserved sections whose entry has win equal to 1 into a row of heads named after
 * that key. The second pass turns each class id in the "normal" section into a one-head row with a
 * count and a name taken from PropertyM. Both passes share one row counter, so the column runs on
 * without a break.
 */
using Logic;
using Logic.LPC;
using System;
using System.Collections.Generic;
using UnityEngine;

public class InstanceEnemyTeamSkills : MonoBehaviour {

    public EnemyTeam prefab;
    private LPCMapping enemyMapping;
    public float yDistance = 100f;
    public float offset = 15f;
    public float delayOffset = 0.1f;
    public string path = "score_table/combat/";
    void Start() {

        Scheduler.Call(delegate {
            Dbase d = InstanceM.GetScore();

            if (d.Query(path) == null)
                return;

            enemyMapping = d.Query(path).AsMapping;
            if (enemyMapping == null)
                return;

            // Row index shared by both passes. It advances only when a row is created, so skipped
            // keys leave no gap in the column.
            int count = 0;

            // These keys are not named teams. "normal" is drawn by the second pass, and the other
            // keys are drawn by other components or not here at all.
            List<string> otherSections = new List<string> { "normal", "hidden", "boss", "attrib_bonus" };

            foreach (var key in enemyMapping.Keys) {
                 
                if (otherSections.Contains(key))
                    continue;
                 
                LPCMapping info = enemyMapping[key].AsMapping;
                // Teams without a win flag of 1 get no row.
                if(info != null && info["win"] != null && info["win"].AsInt == 1) {
                    GameObject go = GameObjectLoader.InstantiateLayer(prefab.gameObject,this.gameObject.transform);
                    go.SetActive(true);

                    Vector3 pos = go.transform.localPosition;
                    LPCArray ids = info["ids"].AsArray;

                    // Example with yDistance 100 and offset 15: row 0 sits at y-0 in blue, row 1
                    // at y-100 and x+15 in red, and row 2 at y-200 in blue again.
                    go.transform.localPosition = new Vector3(pos.x, pos.y - count * yDistance, pos.z);

                    if(count%2 == 0) {
                        go.transform.localPosition = new Vector3(go.transform.localPosition.x, pos.y - count * yDistance, go.transform.localPosition.z);
                        go.GetComponent<EnemyTeam>().SetBlueColor();
                    }
                    else {
                        go.transform.localPosition = new Vector3(go.transform.localPosition.x + offset, pos.y - count * yDistance, go.transform.localPosition.z);
                        go.GetComponent<EnemyTeam>().SetRedColor();
                    }   

                    // Passes the "ids" array, so the row shows one head per enemy class.
                    go.GetComponent<EnemyTeam>().FillTheTeam(ids);
                    // The bracketed hex prefix is an NGUI label color tag. Named teams use
                    // [46bfb8] and normal enemies use [ffc75a].
                    go.GetComponent<EnemyTeam>().SetTeamName("[46bfb8]" + key);

                    count++;
                }
            }

            // The second pass acts only on the "normal" key and reaches it by scanning all keys.
            foreach (var key in enemyMapping.Keys) {

                if (key.Equals("normal")) {
                    LPCMapping info = enemyMapping[key].AsMapping;
                    if (info != null) {
                        // Keys are class ids and values are counts. A class with no "name"
                        // property is skipped and takes no row.
                        foreach (int classId in info.Keys) {

                            LPCValue name = PropertyM.BasicQuery(classId, "name");
                            if (name == null)
                                continue;
                            string value = name.AsString;
                            int ammount = info[classId].AsInt;

                            GameObject go = GameObjectLoader.InstantiateLayer(prefab.gameObject, this.gameObject.transform);
                            go.SetActive(true);

                            Vector3 pos = go.transform.localPosition;
                            go.transform.localPosition = new Vector3(pos.x, pos.y - count * yDistance, pos.z);

                            if (count % 2 == 0) {
                                go.GetComponent<EnemyTeam>().SetBlueColor();
                                go.transform.localPosition = new Vector3(go.transform.localPosition.x, pos.y - count * yDistance, go.transform.localPosition.z);
                            }
                            else {
                                go.GetComponent<EnemyTeam>().SetRedColor();
                                go.transform.localPosition = new Vector3(go.transform.localPosition.x + offset, pos.y - count * yDistance, go.transform.localPosition.z);
                            }

                            // This overload shows a single head with a "*count" label.
                            go.GetComponent<EnemyTeam>().FillTheTeam(classId, ammount);
                            go.GetComponent<EnemyTeam>().SetTeamName("[ffc75a]" + value);

                            count++;
                        }
                    }
                }
            }
        });
    }
}
