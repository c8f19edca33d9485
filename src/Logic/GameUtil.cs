/*
 * Provides string splitting, key/value list building and time arithmetic. The time helpers take
 * Unix seconds and compare them with Communicate.ServerTime. Calendar calculations are done in the
 * device's local time zone.
 */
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
            // Empty pieces are dropped: "a||b|" split on "|" gives {"a","b"}.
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
            // A trailing key with no value is ignored, so {"a",1,"b"} gives {a:1}. A repeated key
            // keeps its last value.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                m[args[i].ToString()] = args[i + 1];
            }
            return m;
        }

        /// <summary>
        /// 今天 hour 点（本地时间）的服务器时间
        /// </summary>
        public static int GetTodayTime(int hour)
        {
            DateTime now = DateTimeOffset.FromUnixTimeSeconds(Communicate.ServerTime).LocalDateTime;
            // Subtracts the seconds that have passed since hour o'clock today. At local 15:30 with
            // hour 10, 5.5 h (19800 s) is subtracted, giving today's 10:00. When hour is still
            // ahead, the difference is negative and the result lies in the future.
            return Communicate.ServerTime - (int)(now - now.Date.AddHours(hour)).TotalSeconds;
        }

        /// <summary>
        /// 时刻 time 与服务器的现在是否同一天，每天从 hour 点开始；用来判断今天是否已领过
        /// </summary>
        public static bool IsGetReward(int time, int hour)
        {
            DateTime now = DateTimeOffset.FromUnixTimeSeconds(Communicate.ServerTime).LocalDateTime.AddHours(-hour);
            // Both times are shifted back by hour hours before their dates are compared, which
            // moves the day boundary to hour. With hour 5, 04:00 still counts as the previous day.
            return DateTimeOffset.FromUnixTimeSeconds(time).LocalDateTime.AddHours(-hour).Date == now.Date;
        }

        /// <summary>
        /// 服务器时刻 time 的本地时间
        /// </summary>
        public static DateTime GetServerTime(int time)
        {
            return DateTimeOffset.FromUnixTimeSeconds(time).LocalDateTime;
        }

        /// <summary>
        /// 从服务器的现在到时刻 time 的时长，已过去时为负
        /// </summary>
        public static TimeSpan GetTimeSpan(int time)
        {
            // Positive while time is in the future: 90 seconds ahead gives 00:01:30.
            return TimeSpan.FromSeconds(time - Communicate.ServerTime);
        }

        /// <summary>
        /// 字符串表示的整数，不是整数时为 0
        /// </summary>
        public static int atoi(string s)
        {
            int n;
            // TryParse leaves n at 0 when parsing fails, so "abc" and null both give 0.
            int.TryParse(s, out n);
            return n;
        }

        /// <summary>
        /// 从服务器时间到 time 还剩的时间；时数不按天折算，可到 72 小时
        /// </summary>
        public static TimeSpan get72HourTimeSpan(int time)
        {
            // Returns exactly GetTimeSpan(time). The 72-hour range is not enforced here; callers
            // read TotalHours for the hour count.
            return GetTimeSpan(time);
        }
    }
}
