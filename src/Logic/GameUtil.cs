using System;
using System.Collections.Generic;
using UnityEngine;

namespace Logic
{
    public static class GameUtil
    {
        /// <summary>
        /// 按分隔符拆分字符串，去掉空串
        /// </summary>
        public static string[] Explode(string s, string sep)
        {
            if (string.IsNullOrEmpty(s))
            {
                return new string[0];
            }
            return s.Split(new string[] { sep }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// 游戏启动后的毫秒数
        /// </summary>
        public static int Tick
        {
            get { return (int)(Time.realtimeSinceStartup * 1000); }
        }

        /// <summary>
        /// 把 键, 值, 键, 值... 组成表
        /// </summary>
        public static Dictionary<string, object> NewMapping(object[] args)
        {
            Dictionary<string, object> m = new Dictionary<string, object>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                m[args[i].ToString()] = args[i + 1];
            }
            return m;
        }

        /// <summary>
        /// 从现在（服务器时间）到 time 还剩的时间，已过时为 0
        /// </summary>
        public static TimeSpan GetTimeSpan(int time)
        {
            return TimeSpan.FromSeconds(Math.Max(0, time - Communicate.ServerTime));
        }

        /// <summary>
        /// 今天 hour 点（本地时间）的服务器时间
        /// </summary>
        public static int GetTodayTime(int hour)
        {
            DateTime now = DateTimeOffset.FromUnixTimeSeconds(Communicate.ServerTime).LocalDateTime;
            return Communicate.ServerTime - (int)(now - now.Date.AddHours(hour)).TotalSeconds;
        }
    }
}
