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
            LPCValue m = LPCValueFactory.CreateMapping();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                m.AsMapping.Add(args[i].ToString(), Pack(args[i + 1]));
            }
            return m;
        }

        static LPCValue Pack(object v)
        {
            if (v is LPCValue)
            {
                return (LPCValue)v;
            }
            if (v is int)
            {
                return LPCValueFactory.Create((int)v);
            }
            return LPCValueFactory.Create(v == null ? string.Empty : v.ToString());
        }

        /// <summary>
        /// 连接帐号服务器并登录
        /// </summary>
        public static class CmdLoginAAA
        {
            public static bool Go(string account, string password, string ip, int port, string ver, LPCValue extra)
            {
                Communicate.AccountInfo.Set("account", LPCValueFactory.Create(account));
                Communicate.AccountInfo.Set("password", LPCValueFactory.Create(password));
                Communicate.AccountInfo.Set("version", LPCValueFactory.Create(ver));
                Communicate.AccountInfo.Set("extra", extra);
                Communicate.Disconnect();
                if (!Communicate.AAAConnector.Connect(ip, port))
                {
                    PhoneTool.OnLogin("连接服务器失败");
                    return false;
                }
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
                return MsgM.SendMsg("CMD_BANK_EXCHANGE", LPCValueFactory.Create(times));
            }
        }

        public static class CmdLogout
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_LOGOUT");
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
                return MsgM.SendMsg("CMD_SELECT_MENU_ITEM", item);
            }
        }
    }
}
