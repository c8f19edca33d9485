/*
 * Lists the attribute bonuses earned in the instance. It reads the array at
 * score_table/attrib_bonus and moves the chip bonus to the front. It then instantiates one
 * InstanceMopBonusContent row per mapping entry, each yDistance below the previous one, and passes
 * the entry to SetBonus to render.
 */
using System.Collections.Generic;
using Logic;
using Logic.LPC;
using UnityEngine;

public class InstanceMopBonus : MonoBehaviour {

    public InstanceMopBonusContent prefab;

    public float yDistance = 100f;
    public float delayOffset = 0.1f;

    void Start() {

        Scheduler.Call(delegate {
            Dbase d = InstanceM.GetScore();
            if (d.Query("score_table/attrib_bonus") == null)
                return;

            LPCArray nodesValue = d.Query("score_table/attrib_bonus").AsArray;

            if (nodesValue == null || nodesValue.Count <= 0)
                return;

            // Bonus types that count as seasonal chips; only the last one found is kept, since
            // chipBonus is overwritten.
            List<string> chipTypes = new List<string> { "national_chip", "spring_chip", "christmas_chip", "weekend_chip", "ac_ins_chip" };

            // Non-chip bonuses keep their original relative order.
            List<LPCValue> bonuses = new List<LPCValue>();

            LPCValue chipBonus = null;
            for (int j = 0; j < nodesValue.Count; j++) {
                var bonus = nodesValue[j];
                if (chipTypes.Contains(bonus.AsMapping["bonus_type"].AsString)) {
                    chipBonus = bonus;
                }
                else {
                    bonuses.Add(bonus);
                }
            }

            // For example, [money, spring_chip, exp] becomes [spring_chip, money, exp].
            if (chipBonus != null)
                bonuses.Insert(0, chipBonus);

            for (int i = 0; i < bonuses.Count; i++) {

                // Entries that are not mappings are skipped but still use up their index i, so
                // they leave an empty slot in the column.
                if (!bonuses[i].IsMapping || bonuses[i].AsMapping == null)
                    continue;
                LPCMapping node = bonuses[i].AsMapping;

                GameObject go = GameObjectLoader.InstantiateLayer(prefab.gameObject, this.gameObject.transform);
                go.SetActive(true);

                // Row i is placed i*yDistance below the prefab's own position. With the default of
                // 100, the third row sits 200 lower.
                go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y - i * yDistance, go.transform.localPosition.z);
                go.GetComponent<InstanceMopBonusContent>().SetBonus(node);
            }

        });
    }
}
