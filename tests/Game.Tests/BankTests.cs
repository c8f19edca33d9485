/*
 * Drives the bank screen through the Scene harness against a local GameServer. The test logs in,
 * opens the bank and checks the shown counts and prices. It then steps the exchange count, sends
 * one exchange, feeds the server's attribute update back and checks that the screen refreshes.
 * Client commands reach the test through the server's Received event into the received list, and
 * server lines go out with SendLine.
 */
using System.Collections.Generic;
using Logic;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    public class BankTests : System.IDisposable
    {
        /// <summary>
        /// Each test instance gets its own server and scene; Dispose tears down the scene first and
        /// then stops the server.
        /// </summary>
        readonly GameServer.Server server = Scene.StartServer();
        readonly List<string> received = new List<string>();
        readonly Scene scene = new Scene();
        const string B = "/新界面/全屏界面挂载点/ui_BankUI(Clone)/";

        public BankTests()
        {
            // Every command the client sends is appended under the same lock that the asserts take
            // when they read the list.
            server.Received += t => { lock (received) received.Add(t); };
        }

        public void Dispose()
        {
            scene.Dispose();
            server.Stop();
        }


        [Fact]
        public void BankExchangesGemsForMoney()
        {
            scene.game.Run("login hero");
            Assert.True(scene.game.RunUntil(() => ME.isInGame));
            FullScreenUICtr.Open("prefabs/Bank/BankUI", prefab => FullScreenHardPoint.Attach(prefab));
            // Waits for the remain label to exist, then 0.1 s more before any label is read.
            Assert.True(scene.game.RunUntil(() => GameObject.Find(B + "remain") != null));
            scene.game.Wait(0.1f);
            // exchange_money 5 and bank_times 1 leave 5; the 2nd exchange costs 20 gems and gives 20 * (1000 + 100 * 12).
            Assert.Equal("[d9d9d9]今日剩余兑换次数：[ffc75a]5", Text(B + "remain"));
            Assert.Equal("[ffc75a]20", Text(B + "costGem"));
            Assert.Equal("[ffc75a]44000", Text(B + "getMoney"));
            Assert.Equal(L.Bank_7, Text(B + "bankLab"));
            Assert.Equal("monsterhalficon_5", GameObject.Find(B + "portrait").GetComponent<UITexture>().mainTexture.name);
            Assert.Equal(string.Format(L.Bank_5, "[ffc75a]") + "\n" + string.Format(L.Bank_6, "[ffc75a]"), Text(B + "InfoPanel(Clone)/text"));
            Assert.Equal("[ffc75a]120", Text(B + "InfoPanel(Clone)/attrib1/num"));

            // Tapping reduce at the starting count puts Bank_4 in the message label.
            scene.game.Run("tap " + B + "reduce");
            Assert.Equal(L.Bank_4, Text("/新界面/Message(Clone)/Label"));
            // Five taps on add leave the count at 5, the remaining times, with Bank_3 in the
            // printed log; 286000 is 130 gems times the same 2200 money per gem that turns 20 gems
            // into 44000.
            for (int i = 0; i < 5; i++) scene.game.Run("tap " + B + "add");
            Assert.Contains("\"" + L.Bank_3 + "\"", Example.ExampleGame.Print());
            Assert.Equal("[d9d9d9]5", Text(B + "excNum"));
            Assert.Equal("[ffc75a]130", Text(B + "costGem"));
            Assert.Equal("[ffc75a]286000", Text(B + "getMoney"));

            // The exchange button ignores presses within 5 s of the last one, and of the game's start.
            scene.game.Wait(5.5f - Time.realtimeSinceStartup);
            scene.game.Run("tap " + B + "InfoPanel(Clone)/Panel/按钮(右->左)/1");
            // The command carries the chosen count, 5.
            Assert.True(scene.game.RunUntil(() => { lock (received) return received.Contains("({\"CMD_BANK_EXCHANGE\",5,})"); }));

            // The server raises bank_times to 2 and empties both gem balances, so remain ends in 4
            // and the count drops back to 1.
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([\"bank_times\":2,\"gem\":0,\"bind_gem\":0,])");
            Assert.True(scene.game.RunUntil(() => Text(B + "remain").EndsWith("4")));
            Assert.Equal("[d9d9d9]1", Text(B + "excNum"));
            // A second press right away prints Bank_2, and the Single check at the end confirms
            // that no second exchange command went out.
            scene.game.Run("tap " + B + "InfoPanel(Clone)/Panel/按钮(右->左)/1");
            Assert.Contains("\"" + L.Bank_2 + "\"", Example.ExampleGame.Print());

            // Button 0 closes the bank.
            scene.game.Run("tap " + B + "InfoPanel(Clone)/Panel/按钮(右->左)/0");
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find(B));
            lock (received) Assert.Single(received, r => r.StartsWith("({\"CMD_BANK_EXCHANGE\""));
        }
    }
}
