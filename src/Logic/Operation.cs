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
    }
}
