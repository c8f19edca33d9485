/*
 * Builds commands and sends them to the server. Each nested class wraps one command: its Go (Do
 * for the gamble pair) turns its arguments into LPC values in a fixed order and returns what
 * MsgM.SendMsg returns. That result is false when the command is missing from the command table,
 * when the table lists a different argument count, or when no connection is up. CmdLoginAAA alone
 * does more: it stores the account details and opens the account connection before sending.
 * PackArgs builds mapping arguments from alternating keys and values.
 */
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 发往服务器的命令
    /// </summary>
    public static class Operation
    {
        /// <summary>
        /// 把 键, 值, 键, 值... 打包成映射
        /// </summary>
        public static LPCValue PackArgs(params object[] args)
        {
            // Reads args as key, value pairs: PackArgs("rid", "r1", "amount", 2) gives a mapping
            // of rid to "r1" and amount to 2.
            LPCValue m = LPCValueFactory.CreateMapping();
            // The i + 1 bound drops a trailing key that has no value, so three arguments yield one
            // entry and no arguments yield an empty mapping.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                // Keys are always turned into text with ToString, so a null key throws here.
                m.AsMapping.Add(args[i].ToString(), Pack(args[i + 1]));
            }
            return m;
        }

        static LPCValue Pack(object v)
        {
            // An LPCValue passes through unchanged, so a mapping from an earlier PackArgs call can
            // be nested as a value.
            if (v is LPCValue)
            {
                return (LPCValue)v;
            }
            // Only int becomes an LPC number; other numeric types such as long fall through and
            // are sent as text, e.g. 5L becomes "5".
            if (v is int)
            {
                return LPCValueFactory.Create((int)v);
            }
            // A null value becomes an empty string rather than failing, and a bool becomes "True"
            // or "False".
            return LPCValueFactory.Create(v == null ? string.Empty : v.ToString());
        }

        /// <summary>
        /// 连接帐号服务器并登录
        /// </summary>
        public static class CmdLoginAAA
        {
            public static bool Go(string account, string password, string ip, int port, string ver, LPCValue extra)
            {
                // The account details are stored before connecting, so they stay set even when the
                // connection attempt fails.
                Communicate.AccountInfo.Set("account", LPCValueFactory.Create(account));
                Communicate.AccountInfo.Set("password", LPCValueFactory.Create(password));
                Communicate.AccountInfo.Set("version", LPCValueFactory.Create(ver));
                Communicate.AccountInfo.Set("extra", extra);
                // Runs on every attempt, before the account connector is asked to connect.
                Communicate.Disconnect();
                // On a failed connect, PhoneTool.OnLogin receives the failure text and nothing is
                // sent, so this false differs from a SendMsg failure.
                if (!Communicate.AAAConnector.Connect(ip, port))
                {
                    PhoneTool.OnLogin("连接服务器失败");
                    return false;
                }
                // Sends four values in the order account, password, version, extra, so the table
                // line for CMD_LOGIN_AAA needs exactly four argument names; extra goes as given.
                return MsgM.SendMsg("CMD_LOGIN_AAA", LPCValueFactory.Create(account), LPCValueFactory.Create(password), LPCValueFactory.Create(ver), extra);
            }
        }

        /// <summary>
        /// 凭帐号服务器给的凭证登录游戏服务器
        /// </summary>
        public static class CmdLoginGS
        {
            public static bool Go(string account, string cookie)
            {
                // Unlike CmdLoginAAA, this neither stores details nor connects; it sends through
                // whatever Communicate.Current is and returns false if that is not connected.
                return MsgM.SendMsg("CMD_LOGIN_GS", LPCValueFactory.Create(account), LPCValueFactory.Create(cookie));
            }
        }

        /// <summary>
        /// 银行：用钻石兑换金币 times 次
        /// </summary>
        public static class CmdBankExchange
        {
            public static bool Go(int times)
            {
                // Go(3) sends ["CMD_BANK_EXCHANGE", 3].
                return MsgM.SendMsg("CMD_BANK_EXCHANGE", LPCValueFactory.Create(times));
            }
        }

        /// <summary>
        /// Logs out over the current connection.
        /// </summary>
        public static class CmdLogout
        {
            public static bool Go()
            {
                // Sends CMD_LOGOUT with no arguments, so the command table line must list the name
                // alone or the count check in SendMsg rejects it.
                return MsgM.SendMsg("CMD_LOGOUT");
            }
        }

        /// <summary>
        /// 进入副本关卡
        /// </summary>
        public static class CmdEnterInstance
        {
            public static bool Go(string name)
            {
                // The name is the only argument, e.g. ["CMD_ENTER_INSTANCE", name].
                return MsgM.SendMsg("CMD_ENTER_INSTANCE", LPCValueFactory.Create(name));
            }
        }

        /// <summary>
        /// 进入任务副本（如深渊 abyss 的第 step 层）
        /// </summary>
        public static class CmdEnterTaskInstance
        {
            public static bool Go(string type, int step)
            {
                // Go("abyss", 3) sends ["CMD_ENTER_TASK_INSTANCE", "abyss", 3]; the order of type
                // then step must match the table line.
                return MsgM.SendMsg("CMD_ENTER_TASK_INSTANCE", LPCValueFactory.Create(type), LPCValueFactory.Create(step));
            }
        }

        /// <summary>
        /// 按 INSTANCE_TELEPORT 条件传送回副本
        /// </summary>
        public static class CmdInstanceTeleport
        {
            public static bool Go()
            {
                // Takes no arguments, so the table line lists the name alone.
                return MsgM.SendMsg("CMD_INSTANCE_TELEPORT");
            }
        }

        /// <summary>
        /// 扫荡副本关卡
        /// </summary>
        public static class CmdInstanceMopUp
        {
            public static bool Go(string name)
            {
                // Same shape as CmdEnterInstance: the level name is the single argument.
                return MsgM.SendMsg("CMD_INSTANCE_MOP_UP", LPCValueFactory.Create(name));
            }
        }

        /// <summary>
        /// 活动扫荡副本关卡
        /// </summary>
        public static class CmdActivityInstanceMopUp
        {
            public static bool Go(string name)
            {
                // Sent under its own command name, so it needs its own table line even though its
                // argument matches CmdInstanceMopUp's.
                return MsgM.SendMsg("CMD_ACTIVITY_INSTANCE_MOP_UP", LPCValueFactory.Create(name));
            }
        }

        /// <summary>
        /// 领取关卡某一进度的奖励
        /// </summary>
        public static class CmdInstaceBonus
        {
            public static bool Go(string name, string progress)
            {
                // progress goes as a string even when it holds digits, e.g. "2" is sent as text.
                return MsgM.SendMsg("CMD_INSTANCE_BONUS", LPCValueFactory.Create(name), LPCValueFactory.Create(progress));
            }
        }

        /// <summary>
        /// 新手引导进到 step 步
        /// </summary>
        public static class CmdNewbieChangeState
        {
            public static bool Go(int step)
            {
                // Go(5) sends ["CMD_NEWBIE_CHANGE_STATE", 5].
                return MsgM.SendMsg("CMD_NEWBIE_CHANGE_STATE", LPCValueFactory.Create(step));
            }
        }

        /// <summary>
        /// 挑战同盟入侵的第 step 关
        /// </summary>
        public static class CmdUpgradeCampSkill
        {
            public static bool Go(int step)
            {
                // Sends CMD_UPGRADE_CAMP_SKILL with step as its single int argument.
                return MsgM.SendMsg("CMD_UPGRADE_CAMP_SKILL", LPCValueFactory.Create(step));
            }
        }

        /// <summary>
        /// 铁匠铺：对装备做 action（refine 强化、identify 鉴定、buy_enchant 买附魔材料），参数在 args 中
        /// </summary>
        public static class CmdBlackSmithAction
        {
            public static bool Go(string action, LPCValue args)
            {
                // action goes first as text and args follows unchanged, so args can be a mapping
                // from PackArgs, e.g. Go("refine", PackArgs("rid", r)).
                return MsgM.SendMsg("CMD_BLACKSMITH_ACTION", LPCValueFactory.Create(action), args);
            }
        }

        /// <summary>
        /// 进入竞技场
        /// </summary>
        public static class CmdStartArena
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_START_ARENA");
            }
        }

        /// <summary>
        /// 请求聚魂的信息
        /// </summary>
        public static class CmdRequestEvocationInfo
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_REQUEST_EVOCATION_INFO");
            }
        }

        /// <summary>
        /// 领取在线奖励
        /// </summary>
        public static class CmdGetOnlineBonus
        {
            public static bool Go(int type)
            {
                // type is an int; Go(2) sends ["CMD_GET_ONLINE_BONUS", 2].
                return MsgM.SendMsg("CMD_GET_ONLINE_BONUS", LPCValueFactory.Create(type));
            }
        }

        /// <summary>
        /// 取聊天中链接的内容
        /// </summary>
        public static class CmdGetTagContent
        {
            public static bool Go(string tag)
            {
                // tag is the only argument, sent as a string.
                return MsgM.SendMsg("CMD_GET_TAG_CONTENT", LPCValueFactory.Create(tag));
            }
        }

        /// <summary>
        /// 进入房间
        /// </summary>
        public static class CmdEnterRoom
        {
            public static bool Go(string rno)
            {
                // rno is sent as a string, so a room number held as an int must be converted by
                // the caller first.
                return MsgM.SendMsg("CMD_ENTER_ROOM", LPCValueFactory.Create(rno));
            }
        }

        /// <summary>
        /// 领取待领的奖励
        /// </summary>
        public static class CmdReceiveBonus
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_RECEIVE_BONUS");
            }
        }

        /// <summary>
        /// 选择服务器菜单中的一项
        /// </summary>
        public static class CmdSelectMenuItem
        {
            public static bool Go(LPCValue item)
            {
                // item is sent unchanged; MenuM.SelectMenuItem calls this with the menu entry it
                // was given.
                return MsgM.SendMsg("CMD_SELECT_MENU_ITEM", item);
            }
        }

        /// <summary>
        /// 活动：查询钻石返还信息
        /// </summary>
        public static class CmdGetGemReturnInfo
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_GET_GEM_RETURN_INFO");
            }
        }

        /// <summary>
        /// 每日签到
        /// </summary>
        public static class CmdSignIn
        {
            public static bool Go()
            {
                // Go sends just ["CMD_SIGN_IN"], one element, since no arguments are given.
                return MsgM.SendMsg("CMD_SIGN_IN");
            }
        }

        /// <summary>
        /// 领取连续签到 step 天的奖励
        /// </summary>
        public static class CmdDoSignInBonus
        {
            public static bool Go(int step)
            {
                // Go(7) sends ["CMD_DO_SIGN_IN_BONUS", 7].
                return MsgM.SendMsg("CMD_DO_SIGN_IN_BONUS", LPCValueFactory.Create(step));
            }
        }

        /// <summary>
        /// 查询平台币
        /// </summary>
        public static class CmdQueryCyCoin
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_QUERY_CY_COIN");
            }
        }

        /// <summary>
        /// 领取首充奖励
        /// </summary>
        public static class CmdFetchFirstChargeBonus
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_FETCH_FIRST_CHARGE_BONUS");
            }
        }

        /// <summary>
        /// 领取补偿的钻石
        /// </summary>
        public static class CmdGetGemCompensate
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_GET_GEM_COMPENSATE");
            }
        }

        /// <summary>
        /// 查询积分活动的积分、排名和可领的礼包
        /// </summary>
        public static class CmdGetShopPointInfo
        {
            public static bool Go()
            {
                // A true result means the request went out, not that any info was received.
                return MsgM.SendMsg("CMD_GET_SHOP_POINT_INFO");
            }
        }

        /// <summary>
        /// 领取积分礼包 packet（1-6）；item 为排名礼包中选的奖励，其他礼包为 -1
        /// </summary>
        public static class CmdGetShopPointBonus
        {
            public static bool Go(int packet, int item)
            {
                // Both values are ints in the order packet, item, e.g. Go(3, -1) for a packet with
                // no choice.
                return MsgM.SendMsg("CMD_GET_SHOP_POINT_BONUS", LPCValueFactory.Create(packet), LPCValueFactory.Create(item));
            }
        }

        /// <summary>
        /// 领取水晶礼包第 id 档
        /// </summary>
        public static class CmdFetchCrystalGift
        {
            public static bool Go(int id)
            {
                // Go(1) sends ["CMD_FETCH_CRYSTAL_GIFT", 1].
                return MsgM.SendMsg("CMD_FETCH_CRYSTAL_GIFT", LPCValueFactory.Create(id));
            }
        }

        /// <summary>
        /// 兑换码兑换
        /// </summary>
        public static class CmdInputBillingCard
        {
            public static bool Go(string card, int type)
            {
                // The code is sent as a string followed by the int type, so the table line needs
                // two argument names.
                return MsgM.SendMsg("CMD_INPUT_BILLING_CARD", LPCValueFactory.Create(card), LPCValueFactory.Create(type));
            }
        }

        /// <summary>
        /// 领取每日充值奖励，step 为第几次领取
        /// </summary>
        public static class CmdFetchDailyChargeBonus
        {
            public static bool Go(int step)
            {
                return MsgM.SendMsg("CMD_FETCH_DAILY_CHARGE_BONUS", LPCValueFactory.Create(step));
            }
        }

        /// <summary>
        /// 领取节日回馈第 id 档
        /// </summary>
        public static class CmdFetchVipFeedback
        {
            public static bool Go(int id)
            {
                return MsgM.SendMsg("CMD_FETCH_VIP_FEEDBACK", LPCValueFactory.Create(id));
            }
        }

        /// <summary>
        /// 查询手机绑定
        /// </summary>
        public static class CmdCheckMobileAuth
        {
            public static bool Go()
            {
                // The return value only tells whether the query was sent, not whether the phone is
                // bound.
                return MsgM.SendMsg("CMD_CHECK_MOBILE_AUTH");
            }
        }

        /// <summary>
        /// 领取绑定手机的奖励
        /// </summary>
        public static class CmdDoMobileAuthBonus
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_DO_MOBILE_AUTH_BONUS");
            }
        }

        /// <summary>
        /// 评分送礼：评分或领取奖励
        /// </summary>
        public static class CmdDoComment
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_DO_COMMENT");
            }
        }

        /// <summary>
        /// 聚魂：attrib 为 "sp"（白魂）或 "bsp"（蓝魂），fast_mode 为 1 时十连
        /// </summary>
        public static class CmdDoEvocationNew
        {
            public static bool Go(string attrib, int fastMode)
            {
                // fastMode is an int flag, not a bool; Go("bsp", 1) sends ["CMD_DO_EVOCATION_NEW",
                // "bsp", 1].
                return MsgM.SendMsg("CMD_DO_EVOCATION_NEW", LPCValueFactory.Create(attrib), LPCValueFactory.Create(fastMode));
            }
        }

        /// <summary>
        /// 魂点转换：把 amount 份 attrib（"sp" 或 "bsp"）转成高一级的魂点
        /// </summary>
        public static class Cmd_sp_exchange
        {
            public static bool Go(string attrib, int amount)
            {
                // This command name is lower-case and sendArgs matches keys case-sensitively, so
                // the table line must spell it the same way.
                return MsgM.SendMsg("cmd_sp_exchange", LPCValueFactory.Create(attrib), LPCValueFactory.Create(amount));
            }
        }

        /// <summary>
        /// 灵宠出战：pos 为 0 时下阵
        /// </summary>
        public static class CmdEmbattle
        {
            public static bool Go(string rid, int pos)
            {
                // pos is an int slot number, and rid identifies the pet as a string.
                return MsgM.SendMsg("CMD_EMBATTLE", LPCValueFactory.Create(rid), LPCValueFactory.Create(pos));
            }
        }

        /// <summary>
        /// 交换两个携带位置上的物件
        /// </summary>
        public static class CmdSwitchProperty
        {
            public static bool Go(string srcPos, string dstPos)
            {
                // Both positions are strings such as POS.Make(1, 0, 3), which gives "1-0-3".
                return MsgM.SendMsg("CMD_SWITCH_PROPERTY", LPCValueFactory.Create(srcPos), LPCValueFactory.Create(dstPos));
            }
        }

        /// <summary>
        /// 出战灵宠与背包灵宠互换
        /// </summary>
        public static class CmdFormationExchange
        {
            public static bool Go(string rid, string otherRid)
            {
                // rid comes first and otherRid second; swapping them changes which value the
                // table's first argument name receives.
                return MsgM.SendMsg("CMD_FORMATION_EXCHANGE", LPCValueFactory.Create(rid), LPCValueFactory.Create(otherRid));
            }
        }

        /// <summary>
        /// 炼化灵宠
        /// </summary>
        public static class CmdPetRefine
        {
            public static bool Go(string rid)
            {
                return MsgM.SendMsg("CMD_PET_REFINE", LPCValueFactory.Create(rid));
            }
        }

        /// <summary>
        /// 神之王国的记录
        /// </summary>
        public static class CmdGetGodKingdomLog
        {
            public static bool Go()
            {
                // This and the next two god commands send the name alone, so their table lines
                // list no argument names.
                return MsgM.SendMsg("CMD_GET_GOD_KINGDOM_LOG");
            }
        }

        /// <summary>
        /// 花钻石点燃神火
        /// </summary>
        public static class CmdLightUserGodFire
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_LIGHT_USER_GOD_FIRE");
            }
        }

        /// <summary>
        /// 挑战神
        /// </summary>
        public static class CmdStartGodCombat
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_START_GOD_COMBAT");
            }
        }

        /// <summary>
        /// 神选择称号
        /// </summary>
        public static class CmdChoiceGodRank
        {
            public static bool Go(string rank)
            {
                return MsgM.SendMsg("CMD_CHOICE_GOD_RANK", LPCValueFactory.Create(rank));
            }
        }

        /// <summary>
        /// 用物品让灵宠学习神技，替换它的神技 skillId（0 为空位）
        /// </summary>
        public static class CmdAddPetExSkill
        {
            public static bool Go(string petRid, string itemRid, int skillId)
            {
                // Three values in the order pet rid, item rid, skill id; passing 0 as skillId
                // still sends three values.
                return MsgM.SendMsg("CMD_ADD_PET_EX_SKILL", LPCValueFactory.Create(petRid), LPCValueFactory.Create(itemRid), LPCValueFactory.Create(skillId));
            }
        }

        /// <summary>
        /// 购买头像
        /// </summary>
        public static class CmdBuyPortrait
        {
            public static bool Go(int id)
            {
                return MsgM.SendMsg("CMD_BUY_PORTRAIT", LPCValueFactory.Create(id));
            }
        }

        /// <summary>
        /// 出售携带的物件 amount 个
        /// </summary>
        public static class CmdSellProperty
        {
            public static bool Go(string rid, int amount)
            {
                // amount is sent as an int after rid, e.g. Go(rid, 5) sends ["CMD_SELL_PROPERTY",
                // rid, 5].
                return MsgM.SendMsg("CMD_SELL_PROPERTY", LPCValueFactory.Create(rid), LPCValueFactory.Create(amount));
            }
        }

        /// <summary>
        /// 副本抽奖：转一次，mode 为花费方式
        /// </summary>
        public static class CmdGambleChoose
        {
            public static bool Do(int mode)
            {
                // Choose and finish share CMD_GAMBLE_OPERATE and are told apart by the first
                // value, so the table line lists two argument names.
                return MsgM.SendMsg("CMD_GAMBLE_OPERATE", LPCValueFactory.Create("choose"), LPCValueFactory.Create(mode));
            }
        }

        /// <summary>
        /// 副本抽奖：结束抽奖
        /// </summary>
        public static class CmdGambleFinish
        {
            public static bool Do()
            {
                // The 0 fills the mode slot, so finish sends the same two values as choose and
                // passes SendMsg's count check.
                return MsgM.SendMsg("CMD_GAMBLE_OPERATE", LPCValueFactory.Create("finish"), LPCValueFactory.Create(0));
            }
        }

        /// <summary>
        /// 查询副本抽奖的奖品列表
        /// </summary>
        public static class CmdQueryGambleInfo
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_QUERY_GAMBLE_INFO");
            }
        }

        /// <summary>
        /// 竞技大赛报名：type 为 0 免费报名，1 付费预赛报名
        /// </summary>
        public static class CmdApplyTournament
        {
            public static bool Go(int type)
            {
                // type is an int, e.g. Go(1) for the paid entry.
                return MsgM.SendMsg("CMD_APPLY_TOURNAMENT", LPCValueFactory.Create(type));
            }
        }

        /// <summary>
        /// 竞技大赛购买状态：type 为 0 祈祷、1 爆发；auto 为 1 时买祈祷纳贡
        /// </summary>
        public static class CmdBuySpesialTournamentStatus
        {
            public static bool Go(int type, int auto)
            {
                // type and auto are two ints in that order, e.g. Go(0, 1).
                return MsgM.SendMsg("CMD_BUY_SPECIAL_TOURNAMENT_STATUS", LPCValueFactory.Create(type), LPCValueFactory.Create(auto));
            }
        }

        /// <summary>
        /// 进入（1）或离开（0）竞技大赛赛场
        /// </summary>
        public static class CmdChangeTournamentFocusStatus
        {
            public static bool Go(int focus)
            {
                return MsgM.SendMsg("CMD_CHANGE_TOURNAMENT_FOCUS_STATUS", LPCValueFactory.Create(focus));
            }
        }

        /// <summary>
        /// 领取竞技大赛奖金
        /// </summary>
        public static class CmdFetchTournamentBonus
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_FETCH_TOURNAMENT_BONUS");
            }
        }

        /// <summary>
        /// 查询竞技大赛排行榜
        /// </summary>
        public static class CmdQueryTournamentTop
        {
            public static bool Go()
            {
                // Sends the bare command name; SendMsg returns false without sending when not
                // connected.
                return MsgM.SendMsg("CMD_QUERY_TOURNAMENT_TOP");
            }
        }

        /// <summary>
        /// 离开跨服战场
        /// </summary>
        public static class CmdCrossCloseScene
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_CROSS_CLOSE_SCENE");
            }
        }

        /// <summary>
        /// 不再观看跨服战斗
        /// </summary>
        public static class CmdCrossCancleLookOn
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_CROSS_CANCLE_LOOK_ON");
            }
        }

        /// <summary>
        /// 在频道 type 发言
        /// </summary>
        public static class CmdChannel
        {
            public static bool Go(int type, string message)
            {
                // A lower-case name like cmd_sp_exchange, so the table must use the same case;
                // type precedes the message text.
                return MsgM.SendMsg("cmd_channel", LPCValueFactory.Create(type), LPCValueFactory.Create(message));
            }
        }

        /// <summary>
        /// 升级身上位置 pos 的图腾
        /// </summary>
        public static class CmdUpgradeTotem
        {
            public static bool Go(string pos)
            {
                // pos is the body position as text and is the single argument.
                return MsgM.SendMsg("CMD_UPGRADE_TOTEM", LPCValueFactory.Create(pos));
            }
        }
    }
}
