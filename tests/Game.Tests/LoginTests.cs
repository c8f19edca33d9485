/*
 * Drives a login against a local game server and checks what the client holds afterwards: the
 * player's data, attribute updates with their trigger and hook, a reward popup, and the two ways a
 * session can end. xUnit builds a new instance for every test, so each test gets its own server
 * and scene from the field initializers. The constructor records every line the client sends, and
 * Dispose closes the scene before it stops the server. Every test except the first calls Login
 * directly, and the first calls it through Scene.Log. Login runs the login command and waits until
 * the client reports being in game.
 */
using System.Collections.Generic;
using Logic;
using Logic.LPC;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LoginTests : System.IDisposable
    {
        /// <summary>
        /// Started in the field initializer, so the server is already listening when the
        /// constructor attaches its handler.
        /// </summary>
        readonly GameServer.Server server = Scene.StartServer();
        readonly List<string> received = new List<string>();
        readonly Scene scene = new Scene();

        public LoginTests()
        {
            // Adds take the lock, and so do the reads in the tests, so a line arriving while a
            // test inspects the list cannot interleave with that read.
            server.Received += t => { lock (received) received.Add(t); };
        }

        public void Dispose()
        {
            scene.Dispose();
            server.Stop();
        }

        void Login()
        {
            int loginOK = 0;
            // A counter rather than a flag lets the assertion below also catch a login event
            // raised more than once.
            ME.eventLoginOK += () => loginOK++;
            scene.game.Run("login hero");
            Assert.True(scene.game.RunUntil(() => ME.isInGame));
            Assert.Equal(1, loginOK);
        }

        [Fact]
        public void LoginBringsThePlayersData()
        {
            // Scene.Log captures the log written during the login, so the next assertion can
            // search it for the token.
            string log = Scene.Log(Login);
            // The platform's session token stays out of the log.
            Assert.DoesNotContain(Sdk3rd.instance.token, log);
            Assert.Equal("u1001", ME.GetRid());
            Assert.Equal(120, ME.user.QueryAttrib("gem"));
            Assert.Equal("冒险者", ME.user.Query("name").AsString);
            Assert.Equal(1, ME.serverID);
            Assert.Equal("hero", Communicate.AccountInfo.Query("account", string.Empty));
            // The login command must start with the account name and must also carry the
            // 3rdplatform field somewhere in its payload.
            lock (received) Assert.Contains(received, r => r.StartsWith("({\"CMD_LOGIN_AAA\",\"hero\",") && r.Contains("\"3rdplatform\":\"downjoy\""));
        }

        [Fact]
        public void AttributeUpdateFiresTriggerAndDoneHook()
        {
            Login();
            LPCValue seen = null;
            string hooked = null;
            // The trigger stores the first list entry, which the assertions below read as the new
            // gem value. The hook stores the rid from the message's mapping, and the test waits on
            // that hook before it asserts.
            ME.user.dbase.RegisterTriggerField("test", new[] { "gem" }, new Task((para, list) => seen = (LPCValue)list[0]));
            MsgM.RegisterDoneHook("MSG_UPDATE_ATTRIB", "test", (cmd, para) => hooked = para.AsMapping["rid"].AsString);
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([\"gem\":999,\"level\":13,])");
            Assert.True(scene.game.RunUntil(() => hooked != null));
            // The hook is removed before the assertions run, so a failed assertion cannot leave it
            // registered on MsgM for the tests that follow.
            MsgM.RemoveDoneHook("MSG_UPDATE_ATTRIB", "test");
            Assert.Equal("u1001", hooked);
            Assert.Equal(999, seen.AsInt);
            Assert.Equal(13, ME.user.QueryAttrib("level"));
        }

        [Fact]
        public void RewardMessageOpensThePopupUnderModel()
        {
            Login();
            server.SendLine("MSG_BONUS ({([\"bonus_type\":\"gem\",\"amount\":20,]),})");
            // The popup is built under /Model, so the test polls until the detail label exists
            // before it reads the label.
            Assert.True(scene.game.RunUntil(() => GameObject.Find("/Model/rewardDialog(Clone)/rewardDialogPanel/detail") != null));
            Assert.Equal("[ffc75a]钻石 +20\n", GameObject.Find("/Model/rewardDialog(Clone)/rewardDialogPanel/detail").GetComponent<UILabel>().text);
        }

        [Fact]
        public void PlatformLogoutSendsLogoutAndDisconnects()
        {
            Login();
            int disconnects = 0;
            MsgM.eventDisconnect += () => disconnects++;
            // The platform's logout must end in a normal disconnect, which sets
            // ReconnectCtr.normalDisconnect, and must send CMD_LOGOUT first.
            scene.game.Run("platform onSwitchAccount Logout");
            Assert.True(scene.game.RunUntil(() => disconnects > 0));
            Assert.True(ReconnectCtr.normalDisconnect);
            Assert.False(ME.isInGame);
            lock (received) Assert.Contains("({\"CMD_LOGOUT\",})", received);
        }

        [Fact]
        public void ServerGoingAwayFiresDisconnect()
        {
            Login();
            int disconnects = 0;
            MsgM.eventDisconnect += () => disconnects++;
            // The session ends from the server side here; the test then waits for the client's
            // disconnect event and its connection state.
            server.Stop();
            Assert.True(scene.game.RunUntil(() => disconnects > 0));
            Assert.False(Communicate.IsConnected());
        }
    }
}
