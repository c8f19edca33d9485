/*
 * Shows the boss of the finished instance. It reads the mapping at bossPath and hides the whole
 * object if that mapping is missing. Otherwise it downloads the icon for the first class id in
 * "ids". When "win" is 1 it switches the texture to the Unlit/Transparent Colored shader; in every
 * other case it hides each CrossAnimEffect in cross.
 */
using UnityEngine;
using Logic;
using Logic.LPC;
using System.Collections.Generic;

public class InstanceBoss : MonoBehaviour {

    public UITexture texture;
    public string bossPath = "score_table/combat/boss";
    public List<CrossAnimEffect> cross;

    void Start() {

        Scheduler.Call(delegate {
           Dbase d =  InstanceM.GetScore();
           LPCValue bossValue = d.Query(bossPath);
           if(bossValue == null) {
               gameObject.SetActive(false);
               return;
           }
            // Class id 0 is used when "ids" is not an array.
            int classId = 0;
            if(bossValue.AsMapping["ids"].IsArray && bossValue.AsMapping.Count > 0) {
                classId = bossValue.AsMapping["ids"].AsArray[0].AsInt;
            }
            ResourceCtr.DownLoad(
                TextureLoader.GetMonsterIconbyClassId(classId),
               delegate(UnityEngine.Object ob) {
                   if (texture != null) {
                       texture.mainTexture = ob as Texture;
                   }
               }
           );

            if(bossValue.AsMapping["win"] != null && bossValue.AsMapping["win"].AsInt == 1) {
                // This branch changes only the shader, so the cross objects stay visible for a won
                // boss.
                texture.shader = Shader.Find("Unlit/Transparent Colored");
            }
            else {
                foreach(var item in cross) {
                    item.gameObject.SetActive(false);
                }
            }
      
        });
    }
}
