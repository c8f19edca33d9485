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
        /// 聚魂：请求旧版聚魂界面的信息
        /// </summary>
        public static class CmdRequestEvocationInfo
        {
            public static bool Go()
            {
                return MsgM.SendMsg("CMD_REQUEST_EVOCATION_INFO");
            }
        }

        /// <summary>
        /// 聚魂：attrib 为 "sp"（白魂）或 "bsp"（蓝魂），fast_mode 为 1 时十连
        /// </summary>
        public static class CmdDoEvocationNew
        {
            public static bool Go(string attrib, int fastMode)
            {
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
    }
}
