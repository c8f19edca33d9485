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
    }
}
