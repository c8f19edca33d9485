/*
 * Manages two TCP links, one to the account server and one to the game server, and keeps a server
 * clock as an offset from local UTC. Connector prefixes each outgoing LPC value with a 4-byte
 * big-endian length. In Update it drains the socket into a byte buffer, cuts out each complete
 * frame and passes the decoded value to MsgM.Receive. Disconnect closes the link and notifies
 * MsgM, while Close only drops the socket. Current picks the game-server link whenever it is up.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using Logic.LPC;
using UnityEngine;

namespace Logic
{
    /// <summary>
    /// 与帐号服务器（AAA）和游戏服务器（GS）的连接
    /// </summary>
    public static class Communicate
    {
        public static Connector AAAConnector = new Connector("AAA");
        public static Connector GSConnector = new Connector("GS");

        // 登录帐号的信息：account、password、version、extra
        public static Dbase AccountInfo = new Dbase();

        static int timeOffset = 0;

        /// <summary>
        /// 服务器时间（秒）
        /// </summary>
        public static int ServerTime
        {
            get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + timeOffset; }
            // Setting stores the difference from local time. For example, if the server says 1000
            // while local time is 990, the offset is 10 and later reads return local time + 10.
            set { timeOffset = value - (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }

        public static bool IsConnected()
        {
            return AAAConnector.IsConnected || GSConnector.IsConnected;
        }

        public static void Disconnect()
        {
            AAAConnector.Disconnect();
            GSConnector.Disconnect();
        }

        // 命令发往已连接的服务器，游戏服务器优先
        public static Connector Current
        {
            get { return GSConnector.IsConnected ? GSConnector : AAAConnector; }
        }
    }

    /// <summary>
    /// 一条 TCP 连接。每个包为 4 字节大端长度加 UTF-8 的 LPC 存盘字符串：({"消息名", 参数...})
    /// </summary>
    public class Connector
    {
        string name;
        Socket socket;
        /// <summary>
        /// Holds received bytes that do not yet form a full frame; it is kept across Update calls.
        /// </summary>
        List<byte> buffer = new List<byte>();

        public Connector(string name)
        {
            this.name = name;
        }

        public bool IsConnected
        {
            get { return socket != null; }
        }

        public bool Connect(string ip, int port)
        {
            // Any previous socket is closed first, silently and without a disconnect notification.
            Close();
            try
            {
                Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IAsyncResult r = s.BeginConnect(ip, port, null, null);
                // Waits up to 5 seconds. On timeout the socket is closed and a TimedOut
                // SocketException goes to the catch, which logs it and returns false.
                if (!r.AsyncWaitHandle.WaitOne(5000))
                {
                    s.Close();
                    throw new SocketException((int)SocketError.TimedOut);
                }
                s.EndConnect(r);
                // Turns off Nagle's algorithm, so small command packets go out at once.
                s.NoDelay = true;
                socket = s;
                // Drops any bytes left over from an earlier connection.
                buffer.Clear();
                App.log.Trace("Communicate.cs", "连接{0}服务器{1}:{2}成功", name, ip, port);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogWarning(string.Format("连接{0}服务器{1}:{2}失败：{3}", name, ip, port, e.Message));
                return false;
            }
        }

        public void Send(LPCValue msg)
        {
            if (socket == null)
            {
                return;
            }
            byte[] body = Encoding.UTF8.GetBytes(LPCRestoreString.SaveToString(msg));
            // BitConverter uses machine byte order, so the length is reversed on little-endian
            // hosts to send it big-endian; for example, 300 goes out as 00 00 01 2C.
            byte[] head = BitConverter.GetBytes(body.Length);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(head);
            }
            try
            {
                socket.Send(head);
                socket.Send(body);
            }
            catch (SocketException)
            {
                // A send error tears the connection down, with notification.
                Disconnect();
            }
        }

        /// <summary>
        /// 收取数据，把完整的包交给 MsgM；对方断开时关闭连接
        /// </summary>
        public void Update(float deltaTime)
        {
            if (socket == null)
            {
                return;
            }
            try
            {
                // Reads everything currently available without blocking.
                while (socket.Available > 0)
                {
                    byte[] data = new byte[socket.Available];
                    int n = socket.Receive(data);
                    for (int i = 0; i < n; i++)
                    {
                        buffer.Add(data[i]);
                    }
                }
                // A socket that polls as readable with nothing to read means the peer closed. This
                // is checked before parsing, so frames that already arrived are still delivered.
                bool closed = socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0;
                while (buffer.Count >= 4)
                {
                    // Reads the big-endian length from the first four bytes. For example, 00 00 00
                    // 05 needs 9 buffered bytes before the frame is taken.
                    int len = (buffer[0] << 24) | (buffer[1] << 16) | (buffer[2] << 8) | buffer[3];
                    if (buffer.Count < 4 + len)
                    {
                        break;
                    }
                    string s = Encoding.UTF8.GetString(buffer.GetRange(4, len).ToArray());
                    // The frame is removed before dispatch, so the loop then moves on to the next
                    // frame.
                    buffer.RemoveRange(0, 4 + len);
                    MsgM.Receive(LPCRestoreString.RestoreFromString(s));
                }
                if (closed)
                {
                    Disconnect();
                }
            }
            catch (SocketException)
            {
                Disconnect();
            }
        }

        /// <summary>
        /// 断开连接并通知 MsgM.eventDisconnect
        /// </summary>
        public void Disconnect()
        {
            // Close returns false when the socket is already closed, so the notification fires
            // once per connection.
            if (Close())
            {
                Debug.Log(string.Format("与{0}服务器的连接已断开", name));
                MsgM.OnDisconnect();
            }
        }

        // 只关闭连接，不通知（转到另一服务器时用）
        public bool Close()
        {
            if (socket == null)
            {
                return false;
            }
            try
            {
                socket.Close();
            }
            catch (Exception)
            {
            }
            // socket is cleared even if closing it threw, so IsConnected turns false.
            socket = null;
            return true;
        }
    }
}
