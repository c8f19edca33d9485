/*
 * Registers by message name what the client does for each server message, and clears the in-game
 * flag on disconnect. Login runs through these handlers: the account server's reply moves the
 * connection to the game server it names and logs in there, and the enter-game message builds the
 * player and loads the main scene. Most other handlers store the message, or a part of it, in the
 * player's dbase or in a manager's field for screens to read later. A few open a screen.
 */
using Logic;
using Logic.LPC;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// 登记收到各消息时要做的事
    /// </summary>
    public static class MsgCB
    {
        /// <summary>
        /// Must run before the login starts, or early messages find no handler.
        /// </summary>
        public static void Init()
        {
            MsgM.RegisterMsgHandler("MSG_LOGIN_NOTIFY_GS", OnNotifyGS);
            MsgM.RegisterMsgHandler("MSG_LOGIN_FAILED", OnLoginFailed);
            MsgM.RegisterMsgHandler("MSG_SERVER_TIME", delegate(string cmd, LPCValue para)
            {
                Communicate.ServerTime = para.AsMapping["time"].AsInt;
            });
            MsgM.RegisterMsgHandler("MSG_ENTER_GAME", OnEnterGame);
            MsgM.RegisterMsgHandler("MSG_UPDATE_ATTRIB", OnUpdateAttrib);
            MsgM.RegisterMsgHandler("MSG_BONUS", delegate(string cmd, LPCValue para)
            {
                RewardDialog.ShowReward(para.AsMapping["bonus"]);
            });
            MsgM.RegisterMsgHandler("MSG_INSTANCE_SCORE", delegate(string cmd, LPCValue para)
            {
                InstanceM.SetScore(para);
                // The score is stored before the report screen opens, so the screen can read it.
                FullScreenUICtr.Open("prefabs/Instance/ComfirmReport", delegate(GameObject prefab)
                {
                    FullScreenHardPoint.Attach(prefab);
                });
            });
            MsgM.RegisterMsgHandler("msg_channel", delegate(string cmd, LPCValue para)
            {
                ChatUIM.smallMessage = para.AsMapping["message"].AsString;
                // One chat message feeds three readers: the short line, the cross-war chat list
                // and any chat room listener.
                CrossWarM.chatMsg.Add(ChatUIM.ConvertMessage(para));
                if (ChatRoomM.eventNewChat != null)
                {
                    ChatRoomM.eventNewChat(para);
                }
            });
            MsgM.RegisterMsgHandler("MSG_NOTICE", delegate(string cmd, LPCValue para)
            {
                NoticeMsgUI.ShowPanel(para.AsMapping["text"].AsString);
            });
            // 补偿钻石和活动时间的通知写入玩家数据，活动面板从那里读
            MsgM.RegisterMsgHandler("msg_notify_gem_compensate_info", delegate(string cmd, LPCValue para)
            {
                // The whole message is stored, not a single field.
                ME.user.dbase.Set("gem_compensate", para);
            });
            MsgM.RegisterMsgHandler("msg_notify_activity_time", delegate(string cmd, LPCValue para)
            {
                ME.user.dbase.Set("activity_time", para.AsMapping["activity_time"]);
            });
            MsgM.RegisterMsgHandler("msg_evocation_info_new", delegate(string cmd, LPCValue para)
            {
                EvocationM.evocationNew = para;
            });
            // 玩家成为神后由服务器通知选择称号
            MsgM.RegisterMsgHandler("MSG_CHOICE_GOD_RANK", delegate(string cmd, LPCValue para)
            {
                GodKingdomUI.OpenSelectRankDialog();
            });
            MsgM.RegisterMsgHandler("MSG_GAMBLE_LIST", delegate(string cmd, LPCValue para)
            {
                InstanceM.SetGambleList(para);
            });
            // 物件消失（如卖出）：从玩家的携带栏中去掉
            MsgM.RegisterMsgHandler("MSG_PROPERTY_VANISHED", delegate(string cmd, LPCValue para)
            {
                // Items that are not in a carry slot are ignored.
                string pos = Rid.FindPosByRid(para.AsMapping["rid"].AsString);
                if (pos != null)
                {
                    ME.user.dbase.Delete("carry/" + pos);
                }
            });
            // 竞技大赛的战报存下，进入赛场时显示；排行榜存下，再看时不用查询
            MsgM.RegisterMsgHandler("msg_notify_tournament_msg", delegate(string cmd, LPCValue para)
            {
                // Each report gets an NGUI colour tag and a localized heading in front of it.
                TournamentM.tournamentMsg.Add("[d9d9d9]" + L.TournamentFight_18 + para.AsMapping["msg"].AsString);
            });
            MsgM.RegisterMsgHandler("msg_notify_tournament_top", delegate(string cmd, LPCValue para)
            {
                TournamentM.tournamentTop = para;
            });
            MsgM.RegisterMsgHandler("MSG_CROSS_FIGHTING_DETAIL", delegate(string cmd, LPCValue para)
            {
                CrossWarM.fightingDetail = para.AsMapping["detail"];
            });
            MsgM.eventDisconnect += delegate()
            {
                // Only the flag is cleared; the player data stays as it was.
                ME.isInGame = false;
            };
        }

        // 帐号服务器验证通过，转到它指定的游戏服务器
        static void OnNotifyGS(string cmd, LPCValue para)
        {
            LPCMapping m = para.AsMapping;
            ME.serverID = m["server_id"].AsInt;
            // The account connection is closed before the game server is tried.
            Communicate.AAAConnector.Close();
            PhoneTool.OnLogin("帐号验证通过，连接游戏服务器");
            // When the connection fails, the reason is shown and the disconnect path runs, so the
            // in-game flag is cleared.
            if (!Communicate.GSConnector.Connect(m["ip"].AsString, m["port"].AsInt))
            {
                PhoneTool.OnLogin("连接服务器失败");
                MsgM.OnDisconnect();
                return;
            }
            // Logs in with the stored account name, or an empty one, and the cookie from the
            // account server.
            Operation.CmdLoginGS.Go(Communicate.AccountInfo.Query("account", string.Empty), m["cookie"].AsString);
        }

        static void OnLoginFailed(string cmd, LPCValue para)
        {
            PhoneTool.OnLogin(para.AsMapping["reason"].AsString);
            App.alart.Show(para.AsMapping["reason"].AsString);
        }

        // 玩家数据到达，进入游戏
        static void OnEnterGame(string cmd, LPCValue para)
        {
            // The player object is replaced with a new one built from the received data.
            ME.user = new Property(para.AsMapping["data"]);
            ME.isInGame = true;
            PhoneTool.OnLogin("进入游戏：" + ME.user.GetRid());
            // Listeners run after isInGame is set, so they see the new player as already in the
            // game.
            if (ME.eventLoginOK != null)
            {
                ME.eventLoginOK();
            }
            // 进入主城
            SceneM.LoadScene("Pathing");
        }

        // 对象（玩家或其物品）属性变化：逐个字段写入 dbase，触发登记的任务
        static void OnUpdateAttrib(string cmd, LPCValue para)
        {
            Property ob = Rid.FindObjectByRid(para.AsMapping["rid"].AsString);
            // Updates for rids the client does not know are dropped.
            if (ob == null)
            {
                return;
            }
            LPCMapping dbase = para.AsMapping["dbase"].AsMapping;
            // Only the keys in the update are written; all other fields keep their values.
            foreach (LPCValue key in dbase.Keys)
            {
                ob.dbase.Set(key.AsString, dbase[key]);
            }
        }
    }
}
