/*
 * Models one round of an instance map. A round is backed by an abyss row, a demon city row, or
 * neither; with neither, it uses the general instance tables keyed by the static instance name
 * plus index. Most properties read the abyss row, then the demon row, then fall back to InstanceM.
 * RoundBonusID maps each bonus round id to a state with bit 1 meaning claimable and bit 2 meaning
 * claimed. The bonus methods scan that map to count, claim and describe rewards.
 * InstanceNationalDay replaces the name lookup with a fixed name and gates entry on festival
 * progress attributes.
 */
using UnityEngine;
using System.Collections.Generic;
using Logic;
using Logic.LPC;

public class InstanceMapRound
{
    /// <summary>
    /// Shared by every round; En joins it with index, so it must be set before En, Id or any
    /// general-table fallback is read.
    /// </summary>
    public static string instance;
    public int index = -1;
    //每波的奖励id和是否奖励，byte--最后一位为是否可领取，倒数第二位为是否已领取
    public Dictionary<int, int> RoundBonusID = new Dictionary<int, int>();
    private IRow abyss;
    private IRow demon;

    public InstanceMapRound()
    { }

    /// <summary>
    /// A negative step leaves both rows null, making this a general round. Bonus ids are then
    /// loaded through Cn(), which for a general round goes through Id and En and so needs the
    /// static instance. Dictionary.Add throws if the returned list repeats an id.
    /// </summary>
    public InstanceMapRound(bool isAbyss, int i, int step)
    {
        index = i;
        if (step >= 0)
        {
            if (isAbyss)
            {
                
                abyss = AbyssM.GetInstanceInfo(step);
            }
            else
            {
                demon = DemonCityM.GetInstanceInfo(step);
            }
        }
        else
        {
            abyss = null;
            demon = null;
        }
        
        List<int> idlist = InstanceM.GetRoundBonusIDByName(Cn());
        foreach (int id in idlist)
        {
            RoundBonusID.Add(id, 0);
        }
    }

    /// <summary>
    /// Returns the demon name, then the abyss name, then the general name looked up by Id.
    /// </summary>
    public virtual string Cn()
    {
        if (demon != null)
            return demon.Query<string>("name");

        if (abyss != null)
            return abyss.Query<string>("name");

        return InstanceM.GetRoundCnName(Id);
    }

    /// <summary>
    /// With instance "Forest" and index 2, En is "Forest_2".
    /// </summary>
    public string En { get { return string.Format("{0}_{1}", instance, index); } }
    public int Id { get { return InstanceM.GetIdByEn(En); } }

    public int step
    {
        get
        {
            if (abyss != null)
                return abyss.Query<int>("step");

            if (demon != null)
                return demon.Query<int>("step");
            // General rounds have no step and report -1.
            return -1;
        }
    }

    public virtual string Title
    {
        get
        {
            if (abyss != null)
                return abyss.Query<string>("belong");

            if (demon != null)
                return demon.Query<string>("belong");
            
            IRow inst = InstanceM.GetInstanceInfo(instance, index);
            return inst.Query<string>("title");
        }
    }
    public virtual int Icon
    {
        get
        {
            if (abyss != null)
                return abyss.Query<int>("icon");

            if (demon != null)
                return demon.Query<int>("icon");
             
            IRow inst = InstanceM.GetInstanceInfo(instance, index);
            return inst.Query<int>("icon");
        }
    }

    public string Texture
    {
        get
        {
            if (abyss != null)
                return abyss.Query<string>("texture");

            if (demon != null)
                return demon.Query<string>("texture");
            
            // General rounds have no texture and return an empty string.
            return string.Empty;
        }
    }

    public virtual int Vigor
    {
        get
        {
            return InstanceM.GetInstanceCost(En);
        }
    }

    //副本 波次  信息
    public virtual List<string> Desc
    {
        get
        {
            return InstanceM.GetRoundDescByName(Cn());
        }

    }

    public virtual string PanelIconPath
    {
        get
        {
            // Looks up the panel texture in the rno2instance table by this round's name.
            return GameConfig_rno2instance.instance.FindByKey("instance", Cn()).Query<string>("texture");
        }
    }     

    public virtual int Level
    {
        get
        {
            if (abyss != null)
                return abyss.Query<int>("level");

            if (demon != null)
                return demon.Query<int>("level");
             
            IRow inst = InstanceM.GetInstanceInfo(instance, index);
            return inst.Query<int>("level");
        }
    }

    // 显示扫荡N次的文本
    public int MopupRemain
    {
        get
        {
            // Abyss and demon rounds have no mop-up count and report -1.
            if (abyss != null)
                return -1;
            
            if (demon != null)
                return -1;
            
            // The base allowance is 15 plus the bonus attribute; with mop_up_times 2 and
            // ins_mop_up 20, remain is 17 - 20 = -3 and is clamped to 0.
            int times = (15 + ME.user.QueryAttrib("mop_up_times"));
            int mopup = ME.user.QueryAttrib("ins_mop_up");
            int remain = times - mopup;
			if (remain < 0)
				remain = 0;
            return remain;
        }
    }

    // 扫荡的消耗
    public LPCArray MopupCost
    {
        get
        {
            // Cost of the next mop-up, so the used count is passed plus one together with the
            // round level; a non-array result gives null.
            LPCValue cost = ScriptM.Formula<LPCValue>("CALC_INSTANCE_MOP_UP_COST", ME.user.QueryAttrib("ins_mop_up") + 1, Level);
            if (cost == null || !cost.IsArray)
                return null;
            return cost.AsArray;
        }
    }

    public LPCArray AcMopupCost
    {
        get
        {
            // Activity mop-ups use their own counter and no level.
            LPCValue cost = ScriptM.Formula<LPCValue>("CALC_ACTIVITY_INSTANCE_MOP_UP_COST", ME.user.QueryAttrib("activity_ins_mop_up") + 1);
            if (cost == null || !cost.IsArray)
                return null;
            return cost.AsArray;
        }
    }

    public bool MopupEnable
    {
        get
        {
            if (abyss != null)
                return false;

            if (demon != null)
                return false;

            Dictionary<string, int> checkpoints = InstanceM.CheckPoints;

            string cnName = Cn();
            // Besides a checkpoint value of 1, AmazonCanyon rounds with index 0 to 4 never allow
            // mop-up. The check reads InstancePanel2.instance, so that panel must exist.
            if( index > 4 || InstancePanel2.instance.data.EnName != "AmazonCanyon" )       // 尽量不要贸然改，消灭这个特例
            {
                if (checkpoints.ContainsKey(cnName) && checkpoints[cnName] == 1)
                {
                    return true;
                }
            }
            
            return false;
        }
    }

    public virtual bool EnterEnable
    {
        get
        {
            if (abyss == null && demon == null)
            {
                Dictionary<string, int> checkpoints = InstanceM.CheckPoints;
                string cnName = Cn();
                string inst = InstanceM.GetDependence(cnName);
                //第一个 或者 以前打开过 或者 前一个解锁了 这个副本
                if ((checkpoints.ContainsKey(cnName) && checkpoints[cnName] != 2) || 
                    (checkpoints.ContainsKey(inst) && checkpoints[inst] == 1))
                {
                    return true;
                }
                return false;
            }
            if (abyss != null)
            {
                // Abyss rounds open up to and including AbyssM.MaxStep; demon rounds use
                // DemonCityM the same way below.
                if (AbyssM.MaxStep >= abyss.Query<int>("step"))
                    return true;
                return false;
            }
            if (demon != null)
            {
                if (DemonCityM.MaxStep >= demon.Query<int>("step"))
                    return true;
                return false;
            }
            return false;

        }
    }


    /// <summary>
    /// True only when cn has a checkpoint entry whose value is exactly 0.
    /// </summary>
    public static bool LastCanEnterInstance(string cn)
    {
        Dictionary<string, int> checkpoints = InstanceM.CheckPoints;
        //判断上一个副本的状态是否为 0
        if (checkpoints.ContainsKey(cn) && checkpoints[cn] == 0)
        {
            return true;
        }

        return false;
    }

    public virtual bool CanRecvBouns()
    {
        foreach (int key in RoundBonusID.Keys)
        {
            // 1是可以领取 2是已领取
            if ((RoundBonusID[key] & 1) == 1 && (RoundBonusID[key] & 2) != 2)
            {
                return true;
            }
        }
        return false;
    }

    public int CanRecvBonusNum()
    {
        int num = 0;
        foreach (int key in RoundBonusID.Keys)
        {
            // 1是可以领取 2是已领取
            if ((RoundBonusID[key] & 1) == 1 && (RoundBonusID[key] & 2) != 2)
            {
                num ++;
            }
        }
        
        return num;
    }

    /// <summary>
    /// Claims at most one round per call: the first claimable one found. If its reward contains an
    /// item and the bag has no free slot, a message is shown and nothing is sent; otherwise the
    /// bonus command goes out with the round name and progress label.
    /// </summary>
    public virtual void RecvBonus()
    {
        foreach (int key in RoundBonusID.Keys)
        {
            if ((RoundBonusID[key] & 1) == 1 && (RoundBonusID[key] & 2) != 2)
            {
                string pos = ContainerM.GetFreePos(ME.user);
                if (HasItemsBonus(key) && string.IsNullOrEmpty(pos))
                {
                    MessageM.ShowMessage(L.InstanceMapRound_1);
                    return;
                }
                string point = InstanceM.GetRoundProgress(key);
                Operation.CmdInstaceBonus.Go(Cn(), point);
                break;
            }
        }
    }

    /// <summary>
    /// An item reward is recognised by a class_id key in the round's bonus mapping.
    /// </summary>
    private bool HasItemsBonus(int id)
    {
        LPCValue useMap = InstanceM.GetRoundBonusCount(id);
        if (useMap != null)
        {
            if (useMap.AsMapping != null)
            {
                foreach (string key in useMap.AsMapping.Keys)
                {
                    if (key == "class_id")
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when every state has the claimed bit; an empty map also returns true.
    /// </summary>
    public bool HasRecvBonus()
    {
        foreach (int state in RoundBonusID.Values)
        {
            if ((state & 2) != 2)
            {
                return false;
            }
        }
        return true;
    }

    public virtual List<string> GetRoundBonusDesc()
    {
        List<string> retString = new List<string>();
        foreach (int key in RoundBonusID.Keys)
        {
            //key为波次id，返回对应文字
            string color1 = string.Empty;
            string color2 = string.Empty;
            string color3 = string.Empty;
            string bonusText = string.Empty;

            string point = InstanceM.GetRoundProgress(key);


            // color1 and color2 come from matching the progress label against three localized
            // labels; any other label leaves them empty.
            if (point.Equals(L.InstanceMapRound_2))
            {
                color2 = color1 = "[46bfb8]";
            }
            else if (point.Equals(L.InstanceMapRound_3))
            {
                color2 = color1 = "[ffc75a]";
            }
            else if (point.Equals(L.InstanceMapRound_4))
            {
                color2 = color1 = "[df624d]";
            }

            // Claimed rounds reuse color2 for the reward text; claimable rounds use a fixed tag
            // for the reward only; other rounds use that fixed tag for both color2 and color3.
            if ((RoundBonusID[key] & 2) == 2)
            {//已领取
                color3 = color2;
            }
            else if ((RoundBonusID[key] & 1) == 1)
            {//可领取
                color3 = "[8e8e8e]";
            }
            else //不可以领取
            {
                color3 = color2 = "[8e8e8e]";
            }

            int count = 0;
            int index = 0;
            LPCValue useMap = InstanceM.GetRoundBonusCount(key);

            // keyCount puts a trailing space after every reward entry except the last; with two
            // entries, gold 100 and exp 50, the text is "gold+100 exp+50". An item entry adds only
            // the item name, with no count and no space, but still advances index.
            int keyCount = (useMap != null && useMap.AsMapping != null) ? useMap.AsMapping.Count : 0;
            if (useMap != null)
            {
                if (useMap.AsMapping != null)
                {
                    foreach (string _key in useMap.AsMapping.Keys)
                    {
                        if (_key == "class_id")
                        {
                            int class_id = useMap.AsMapping[_key].AsInt;
                            bonusText = string.Format("{0}{1}", bonusText, ItemM.GetItemName(class_id));
                        }
                        else
                        {
                            string name = RewardM.GetTargetName(_key);
                            // The activity chip key falls back to ActivityM's name when RewardM
                            // has none.
                            if (string.IsNullOrEmpty(name) && _key == "ac_ins_chip")
                            {
                                name = ActivityM.GetActivityChipCn();
                            }
                            count = useMap.AsMapping[_key].AsInt;

                            if (index < keyCount - 1)
                                bonusText = string.Format("{0}{1}+{2} ", bonusText, name, count);
                            else
                                bonusText = string.Format("{0}{1}+{2}", bonusText, name, count);
                        }
                        index++;
                    }
                }
            }
            // Six arguments fill the localized template: color1, progress label, color2, round
            // description, color3 and reward text.
            retString.Add(string.Format(L.InstanceMapRound_5, color1, point, color2, InstanceM.GetRoundBonusDesc(key), color3, bonusText));
        } 
        
        return retString;
    }

    /// <summary>
    /// True when any round with the given progress label has every bit of status set; status 3
    /// needs both claimable and claimed.
    /// </summary>
    public bool CheckStatus(string statusName, int status)
    {
        foreach (int key in RoundBonusID.Keys)
        {
            if (InstanceM.GetRoundProgress(key).Equals(statusName) && (RoundBonusID[key] & status) == status)
                return true;
        }
        return false;
    }

}

// 国庆挑战的特殊信息
public class InstanceNationalDay : InstanceMapRound
{
    private string cnInstanceName;
    // 副本的等级
    public int lv;
    public string ParentName;

    public InstanceNationalDay()
        : base()
    { }

    /// <summary>
    /// The base() constructor leaves both rows null and loads no bonus ids, so this constructor
    /// loads them itself through the overridden Cn(), which returns the supplied name.
    /// </summary>
    public InstanceNationalDay(string cnInstanceName, int index, string parentName)
        : base()
    {
        this.cnInstanceName = cnInstanceName;
        this.index = index;
        ParentName = parentName;

        List<int> idlist = InstanceM.GetRoundBonusIDByName(Cn());
        foreach (int id in idlist)
        {
            RoundBonusID.Add(id, 0);
        }
    }

    public override string Cn()
    {
        return cnInstanceName;
    }

    public override int Level
    {
        get
        {
            // Level and Vigor come from the instance config row found by this name; a missing row
            // would make Query throw.
            return GameConfig_instance.FindByName(cnInstanceName).Query<int>("request_level");
        }
    }

    public override int Vigor
    {
        get
        {
            return GameConfig_instance.FindByName(cnInstanceName).Query<int>("vigor");
        }
    }

    public override bool EnterEnable
    {
        get
        {
            // 活动是否开启了
            if (InstanceM.isFestivalActivity())
            {
                if (ActivityM.curFestivalType == ActivityM.FestivalType.NationalDays)
                {
                    // A round opens when its index is at most the stored progress; with no
                    // progress stored, index 0 still opens.
                    if ((ME.user.Query("national_cp") == null && index == 0) || index <= ME.user.Query<int>("national_cp"))
                    {
                        return true;
                    }
                }
                else if (ActivityM.curFestivalType == ActivityM.FestivalType.ChristmasDay)
                {
                    if ((ME.user.Query("christmas_cp") == null && index == 0) || index <= ME.user.Query<int>("christmas_cp"))
                    {
                        return true;
                    }
                }
                else if (ActivityM.curFestivalType == ActivityM.FestivalType.SpringDay)
                {
                    int t = ME.user.Query<int>("spring_cp");
                    if (ParentName == "SpringFestival2")
                    {
                        // The second part of a festival reuses the same progress counter shifted
                        // by five: spring_cp 7 under SpringFestival2 gives t = 2, so indices 0 to
                        // 2 open.
                        t -= 5;
                    }
                    if ((ME.user.Query("spring_cp") == null && index == 0) || index <= t)
                    {
                        return true;
                    }
                }
                else if (ActivityM.curFestivalType == ActivityM.FestivalType.Anniversary)
                {
                    int t = ME.user.Query<int>("ac_ins_cp");
                    if (ParentName == "Anniversary2")
                    {
                        t -= 5;
                    }
                    if ((ME.user.Query("ac_ins_cp") == null && index == 0) || index <= t)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public override int Icon
    {
        get
        {
            // The icon comes from the rno2instance table, keyed by this name.
            return GameConfig_rno2instance.instance.FindByKey("instance", cnInstanceName).Query<int>("icon");
        }
    }

    public override string Title
    {
        get
        {
            // The title is the name itself.
            return cnInstanceName;
        }
    }
}
