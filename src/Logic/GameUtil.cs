using System;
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
        /// 字符串表示的整数，不是整数时为 0
        /// </summary>
        public static int atoi(string s)
        {
            int n;
            int.TryParse(s, out n);
            return n;
        }

        /// <summary>
        /// 从服务器时间到 time 还剩的时间；时数不按天折算，可到 72 小时
        /// </summary>
        public static TimeSpan get72HourTimeSpan(int time)
        {
            return TimeSpan.FromSeconds(time - Communicate.ServerTime);
        }
    }
}
