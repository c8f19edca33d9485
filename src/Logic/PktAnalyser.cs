/*
 * Keeps descriptions of incoming messages, each a name with its ordered argument names, and uses
 * them to turn a received array into a mapping. ReadDesc parses the line format that
 * MsgM.LoadMessageFile also uses for outgoing commands. A description loaded later replaces an
 * earlier one with the same name.
 */
using System.Collections.Generic;
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 收到的消息的格式描述：每行为消息名和各参数名
    /// </summary>
    public static class PktAnalyser
    {
        public enum EncapType
        {
            ET_MAPPING,
        }

        static Dictionary<string, string[]> descs = new Dictionary<string, string[]>();

        public static void LoadCommDescFile(string name, string text, EncapType type)
        {
            foreach (KeyValuePair<string, string[]> d in ReadDesc(GameUtil.Explode(text, "\n")))
            {
                descs[d.Key] = d.Value;
            }
        }

        /// <summary>
        /// 逐行读出 名字 -> 各参数名，跳过空行和 # 开头的行；命令表也用这一格式
        /// </summary>
        public static Dictionary<string, string[]> ReadDesc(string[] lines)
        {
            Dictionary<string, string[]> r = new Dictionary<string, string[]>();
            foreach (string line in lines)
            {
                // Splits on runs of spaces and tabs, so "MSG_A  x\ty" gives the name MSG_A with
                // fields x and y; a name alone gives no fields.
                string[] words = line.Trim().Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                string[] fields = new string[words.Length - 1];
                System.Array.Copy(words, 1, fields, 0, fields.Length);
                r[words[0]] = fields;
            }
            return r;
        }

        /// <summary>
        /// 按描述把参数封装成映射；未描述的消息返回 null
        /// </summary>
        public static LPCValue Unpack(string msg, LPCArray args)
        {
            string[] fields;
            if (!descs.TryGetValue(msg, out fields))
            {
                return null;
            }
            LPCValue para = LPCValueFactory.CreateMapping();
            // Element 0 is the message name, so field i takes element i + 1; extra fields or
            // elements are dropped, e.g. fields a, b with ["MSG", 5] yields only a: 5.
            for (int i = 0; i < fields.Length && i + 1 < args.Count; i++)
            {
                para.AsMapping.Add(fields[i], args[i + 1]);
            }
            return para;
        }
    }
}
