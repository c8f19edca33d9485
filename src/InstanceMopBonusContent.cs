/*
 * Renders one bonus row of the instance result. SetBonus stores the bonus mapping and sends its
 * bonus_type to setTexture. Each case of setTexture starts an asynchronous download of an item
 * icon into icon, then sets bonusName and label right away, mostly as a localized string from L
 * followed by the bonus amount. The texts therefore appear before the icon does. A type that no
 * case matches leaves the row exactly as it was instantiated.
 */
using Logic;
using Logic.LPC;
using System;
using System.Collections.Generic;
using UnityEngine;

public class InstanceMopBonusContent : MonoBehaviour {

    public UITexture icon;
    public UILabel label;
    public UILabel bonusName;
    /// <summary>
    /// Set by SetBonus before setTexture runs; setTexture reads "amount" and "pos" from it.
    /// </summary>
    private LPCMapping bonus;
    private static Dictionary<string, int> bnk;
    public void SetBonus(LPCMapping map) {

        bonus = map;
        string type = bonus["bonus_type"].AsString;

        setTexture(type);
    }

    private void setTexture(string type) {

        switch (type) {
            // These three chip types share the national chip icon and name text. They differ only
            // in the prefix placed before the amount.
            case "national_chip":
            case "spring_chip":
            case "ac_ins_chip":
                  ResourceCtr.DownLoad(
                    TextureLoader.GetItemIconTexture("national_chip"),
                   delegate(UnityEngine.Object texture) {
                       // The download finishes later, so the icon reference is checked again at
                       // that point.
                       if (icon != null) {
                           icon.mainTexture = texture as Texture;
                       }
                   }
               );
                bonusName.text = L.InstanceMopBonusContent_1;
                // The default prefix applies to national_chip. spring_chip and ac_ins_chip replace
                // it below.
                string value = L.InstanceMopBonusContent_20;
                if (type == "spring_chip") {
                    value = L.InstanceMopBonusContent_19;
                }
                else if (type == "ac_ins_chip") {
                    value = L.InstanceMopBonusContent_23;
                }

                // The int is appended by string concatenation. For example, an amount of 50 gives
                // the chosen prefix followed by "50".
                label.text = value + bonus["amount"].AsInt;						
                break;
            // weekend_chip also reuses the national chip icon but has its own prefix.
            case "weekend_chip":
                  ResourceCtr.DownLoad(
                    TextureLoader.GetItemIconTexture("national_chip"),
                   delegate(UnityEngine.Object texture) {
                       if (icon != null) {
                           icon.mainTexture = texture as Texture;
                       }
                   }
               );
                bonusName.text = L.InstanceMopBonusContent_1;
                label.text = L.InstanceMopBonusContent_22 + bonus["amount"].AsInt;
                break;
            // christmas_chip is the only chip type with its own icon.
            case "christmas_chip":
                  ResourceCtr.DownLoad(
                    TextureLoader.GetItemIconTexture("christmas_chip"),
                   delegate(UnityEngine.Object texture) {
                       if (icon != null) {
                           icon.mainTexture = texture as Texture;
                       }
                   }
               );
                bonusName.text = L.InstanceMopBonusContent_1;
                label.text = L.InstanceMopBonusContent_21 + bonus["amount"].AsInt;
                break;
            // money, exp, sp, rep, faith, gem and lineage_point follow one pattern: an icon named
            // after the type, a fixed name, and a prefixed amount. Money shares the generic name
            // text with the chips.
            case "money":
                ResourceCtr.DownLoad(
                    TextureLoader.GetItemIconTexture("money"),
                   delegate(UnityEngine.Object texture) {
                       if (icon != null) {
                           icon.mainTexture = texture as Texture;
                       }
                   }
               );
                bonusName.text = L.InstanceMopBonusContent_1;
                label.text = L.InstanceMopBonusContent_2 + bonus["amount"].AsInt;
                break;
            // exp uses its own name text and prefix.
            case "exp":
                ResourceCtr.DownLoad(
                    TextureLoader.GetItemIconTexture("exp"),
                   delegate(UnityEngine.Object texture) {
                       if (icon != null) {
                           icon.mainTexture = texture as Texture;
                       }
                   }
               );
                bonusName.text = L.InstanceMopBonusContent_3;
                label.text = L.InstanceMopBonusContent_4 + bonus["amount"].AsInt;
                break;
            // sp uses its own name text and prefix.
            case "sp":
                ResourceCtr.DownLoad(
                    TextureLoader.GetItemIconTexture("sp"),
                   delegate(UnityEngine.Object texture) {
                       if (icon != null) {
                           icon.mainTexture = texture as Texture;
                       }
                   }
               );
                bonusName.text = L.InstanceMopBonusContent_5;
                label.text = L.InstanceMopBonusContent_6 + bonus["amount"].AsInt;
                break;
            // bsp shows the bare amount with no prefix.
            case "bsp":
                ResourceCtr.DownLoad(
                    TextureLoader.GetItemIconTexture("bsp"),
                   delegate(UnityEngine.Object texture) {
                       if (icon != null) {
                           icon.mainTexture = texture as Texture;
                       }
                   }
               );
                bonusName.text = L.InstanceMopBonusContent_7;
                label.text = bonus["amount"].AsInt.ToString();
                break;
            // rep uses its own name text and prefix.
            case "rep":
                ResourceCtr.DownLoad(
                    TextureLoader.GetItemIconTexture("rep"),
                   delegate(UnityEngine.Object texture) {
                       if (icon != null) {
                           icon.mainTexture = texture as Texture;
                       }
                   }
               );
                bonusName.text = L.InstanceMopBonusContent_8;
                label.text = L.InstanceMopBonusContent_9 + bonus["amount"].AsInt;
                break;
            // skill_point puts the amount into bonusName and leaves label empty, so the whole text
            // sits on one line.
            case "skill_point":
                ResourceCtr.DownLoad(
                    TextureLoader.GetItemIconTexture("skill_point"),
                   delegate(UnityEngine.Object texture) {
                       if (icon != null) {
                           icon.mainTexture = texture as Texture;
                       }
                   }
               );
                bonusName.text = L.InstanceMopBonusContent_10 + bonus["amount"].AsInt;
                label.text = string.Empty;
                break;
            // embattle_num has the same layout as skill_point: the amount joins the name and label
            // is cleared.
            case "embattle_num":
                ResourceCtr.DownLoad(
                    TextureLoader.GetItemIconTexture("embattle_num"),
                   delegate(UnityEngine.Object texture) {
                       if (icon != null) {
                           icon.mainTexture = texture as Texture;
                       }
                   }
               );
                bonusName.text = L.InstanceMopBonusContent_11 + bonus["amount"].AsInt;
                label.text = string.Empty;
                break;
            // totem ignores "amount" and reads "pos" instead. That value picks the icon ("totem" +
            // pos, e.g. "totem2" for pos "2") and looks up a display name in EquipM.pos2type,
            // which is then followed by a fixed suffix.
            case "totem":
                string val = bonus["pos"].AsString;
                ResourceCtr.DownLoad(
                    TextureLoader.GetItemIconTexture("totem" + val),
                   delegate(UnityEngine.Object texture) {
                       if (icon != null) {
                           icon.mainTexture = texture as Texture;
                       }
                   }
               );

                var name = EquipM.pos2type[val].ToString();

                bonusName.text =name +  L.InstanceMopBonusContent_12;
                label.text = string.Empty;
                break;
            // faith uses its own name text and prefix.
            case "faith":
                ResourceCtr.DownLoad(
                    TextureLoader.GetItemIconTexture("faith"),
                   delegate(UnityEngine.Object texture) {
                       if (icon != null) {
                           icon.mainTexture = texture as Texture;
                       }
                   }
               );
                bonusName.text = L.InstanceMopBonusContent_13;
                label.text = L.InstanceMopBonusContent_14 + bonus["amount"].AsInt;
                break;
            // gem uses its own name text and prefix.
            case "gem":
                ResourceCtr.DownLoad(
                    TextureLoader.GetItemIconTexture("gem"),
                   delegate(UnityEngine.Object texture) {
                       if (icon != null) {
                           icon.mainTexture = texture as Texture;
                       }
                   }
               );
                bonusName.text = L.InstanceMopBonusContent_15;
                label.text = L.InstanceMopBonusContent_16 + bonus["amount"].AsInt;
                break;
            // lineage_point uses its own name text and prefix.
            case "lineage_point":
                ResourceCtr.DownLoad(
                    TextureLoader.GetItemIconTexture("lineage_point"),
                   delegate(UnityEngine.Object texture) {
                       if (icon != null) {
                           icon.mainTexture = texture as Texture;
                       }
                   }
               );
                bonusName.text = L.InstanceMopBonusContent_17;
                label.text = L.InstanceMopBonusContent_18 + bonus["amount"].AsInt;
                break;
        }
    }
}
