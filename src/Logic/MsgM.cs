/*
 * Moves commands out and messages in. LoadMessageFile fills sendArgs with each outgoing command's
 * argument count, and SendMsg refuses any command whose name or count does not match before
 * sending through Communicate.Current. Receive only queues a message. Update must be called to
 * drain the queue, turn each message into a mapping through PktAnalyser.Unpack, and pass any
 * registered handler and then each done hook to Scheduler.Call. The handler tables are static and
 * keyed by message name, so a second handler for a message replaces the first.
 */
using System.Collections.Generic;
using Logic.LPC;
using UnityEngine;

namespace Logic
{
    /// <summary>
    /// 消息管理：发送命令，分发收到的消息给处理函数和完成钩子
    /// </summary>
    public static class MsgM
    {
        public delegate void MsgHandler(string cmd, LPCValue para);
        public delegate void DisconnectHook();

        public static bool debug = false;
        public static DisconnectHook eventDisconnect;

        /// <summary>
        /// Maps a command name to the number of argument names read for it; SendMsg compares this
        /// with the argument count it is given.
        /// </summary>
        static Dictionary<string, int> sendArgs = new Dictionary<string, int>();
        static Dictionary<string, MsgHandler> handlers = new Dictionary<string, MsgHandler>();
        /// <summary>
        /// Maps a message name to hooks keyed by a caller-chosen key, so several hooks can watch
        /// one message and each can be removed alone.
        /// </summary>
        static Dictionary<string, Dictionary<string, MsgHandler>> doneHooks = new Dictionary<string, Dictionary<string, MsgHandler>>();
        static Queue<LPCValue> received = new Queue<LPCValue>();

        /// <summary>
        /// 载入可发送的命令表：每行为命令名和各参数名
        /// </summary>
        public static void LoadMessageFile(string name, string[] lines)
        {
            foreach (KeyValuePair<string, string[]> d in PktAnalyser.ReadDesc(lines))
            {
                // Only the count is kept: a line "CMD_X a b" stores 2, and a repeated name keeps
                // the later line.
                sendArgs[d.Key] = d.Value.Length;
            }
        }

        public static void RegisterMsgHandler(string msg, MsgHandler f)
        {
            handlers[msg] = f;
        }

        public static void RegisterDoneHook(string msg, string key, MsgHandler f)
        {
            if (!doneHooks.ContainsKey(msg))
            {
                doneHooks[msg] = new Dictionary<string, MsgHandler>();
            }
            doneHooks[msg][key] = f;
        }

        public static void RemoveDoneHook(string msg, string key)
        {
            if (doneHooks.ContainsKey(msg))
            {
                doneHooks[msg].Remove(key);
            }
        }

        /// <summary>
        /// 向当前连接的服务器发送命令
        /// </summary>
        public static bool SendMsg(string cmd, params LPCValue[] args)
        {
            int n;
            // Both the name and the count must match, so a command with no table line, or called
            // with one argument when its line lists none, returns false here.
            if (!sendArgs.TryGetValue(cmd, out n) || n != args.Length)
            {
                Debug.LogError(string.Format("命令{0}不在命令表中或参数个数不对", cmd));
                return false;
            }
            Connector c = Communicate.Current;
            if (!c.IsConnected)
            {
                App.log.Trace("MsgM.cs", "未连接服务器，命令{0}未发送", cmd);
                return false;
            }
            // The wire message is an array whose first element is the command name, e.g.
            // ["CMD_SELL_PROPERTY", rid, 2].
            LPCValue msg = LPCValueFactory.CreateArray();
            msg.AsArray.Add(LPCValueFactory.Create(cmd));
            msg.AsArray.AddRange(args);
            if (debug)
            {
                Debug.Log("发送：" + msg);
            }
            c.Send(msg);
            return true;
        }

        public static void Receive(LPCValue msg)
        {
            received.Enqueue(msg);
        }

        /// <summary>
        /// 处理收到的消息：先执行消息处理函数，再执行完成钩子
        /// </summary>
        public static void Update()
        {
            while (received.Count > 0)
            {
                LPCValue msg = received.Dequeue();
                if (debug)
                {
                    Debug.Log("收到：" + msg);
                }
                // Anything other than a non-empty array starting with a string is logged and
                // skipped, so one bad message does not stop the loop.
                if (!msg.IsArray || msg.AsArray.Count == 0 || !msg.AsArray[0].IsString)
                {
                    Debug.LogError("消息格式错误：" + msg);
                    continue;
                }
                string cmd = msg.AsArray[0].AsString;
                LPCValue para = PktAnalyser.Unpack(cmd, msg.AsArray);
                if (para == null)
                {
                    Debug.LogError("未知消息：" + cmd);
                    continue;
                }
                MsgHandler h;
                if (handlers.TryGetValue(cmd, out h))
                {
                    Scheduler.Call(delegate() { h(cmd, para); });
                }
                if (doneHooks.ContainsKey(cmd))
                {
                    // Iterates over a copy, so the hook table can change without breaking the
                    // enumeration.
                    foreach (MsgHandler f in new List<MsgHandler>(doneHooks[cmd].Values))
                    {
                        Scheduler.Call(delegate() { f(cmd, para); });
                    }
                }
            }
        }

        public static void OnDisconnect()
        {
            if (eventDisconnect == null)
            {
                return;
            }
            foreach (DisconnectHook f in eventDisconnect.GetInvocationList())
            {
                Scheduler.Call(delegate() { f(); });
            }
        }
    }
}
