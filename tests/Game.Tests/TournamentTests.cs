/*
 * Exercises the tournament screen, its fight view, the jigsaw set picker and the cross-server war
 * screen. There are two ways in. Enter starts a local server, logs in and pushes attributes, so
 * the commands the client sends can be checked. Load builds the player from an LPC string without
 * any server, for rules that only read data. Attribute pushes carry a rising mark that is waited
 * on, and Notice sends the activity notice that makes open tournament screens refresh. These
 * screens keep static state, which Dispose clears for the next test.
 */
using System;
using System.Collections.Generic;
using Example;
using Logic;
using Logic.LPC;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    public class TournamentTests : IDisposable
    {
        const string H = "/新界面/全屏界面挂载点/";
        const string T = H + "ui_TournamentUI(Clone)/";
        const string F = T + "Fight/";
        const string J = "/Model/ui_JigsawActivityDialog(Clone)/";
        const string C = H + "ui_CrossWar(Clone)/";
        const string Chat = "/Model/TypeChatDialog(Clone)/";
        /// <summary>
        /// Two fighter pairs: the first holds two players, the second only one, so one place stays
        /// empty.
        /// </summary>
        const string Fighters = "\"fighters\":({({([\"name\":\"剑圣\",\"level\":30,]),([\"name\":\"狂战士\",\"level\":28,]),}),({([\"name\":\"法师\",\"level\":25,]),}),}),";
        readonly Scene scene = new Scene();
        readonly List<string> received = new List<string>();
        /// <summary>
        /// Set only by Enter; tests that use Load never start it, hence the null check in Dispose.
        /// </summary>
        GameServer.Server server;
        /// <summary>
        /// Stamp counter for Attrib: each push carries the next mark.
        /// </summary>
        int mark;

        public TournamentTests()
        {
            // No chat was said before this test.
            typeof(ChatUIM).GetField("lastSayTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0);
        }

        public void Dispose()
        {
            // Everything reset after the scene is static and would otherwise carry a message,
            // ranking, tab or running fight into the next test. ME.isInGame is cleared too,
            // because Load sets it without a login.
            scene.Dispose();
            if (server != null) server.Stop();
            ME.isInGame = false;
            TournamentM.tournamentMsg.Clear();
            TournamentM.tournamentTop = null;
            CrossWar.selectIndex = 0;
            CrossWar.isFighting = false;
            CrossWarM.chatMsg.Clear();
            CrossWarM.fightingDetail = null;
        }

        static bool Shown(string path) { return GameObject.Find(path) != null; }
        static string Button(string parent, int i) { return parent + "InfoPanel(Clone)/Panel/按钮(右->左)/" + i; }
        /// <summary>
        /// Child by position under a path, for rows reached by index rather than by name.
        /// </summary>
        static GameObject Child(string path, int i) { return GameObject.Find(path).transform.GetChild(i).gameObject; }

        /// <summary>Logs in with the player file; the server then sends the attributes given.</summary>
        void Enter(string dbase = null)
        {
            // The server starts here rather than in a field, so Load-only tests run without one.
            server = Scene.StartServer();
            // Filled from the server's callback; Got and Count lock the same list when reading.
            server.Received += t => { lock (received) received.Add(t); };
            scene.game.Run("login hero");
            Assert.True(scene.game.RunUntil(() => ME.isInGame));
            if (dbase != null) Attrib(dbase);
        }

        void Attrib(string dbase)
        {
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([" + dbase + "\"mark\":" + ++mark + ",])");
            // Waiting for the mark to come back means the fields sent with it have arrived; the
            // default of 0 covers the time before the first push.
            Assert.True(scene.game.RunUntil(() => ME.user.dbase.Query("mark", 0) == mark));
        }

        // The server's notice that the tournament changed.
        void Notice()
        {
            // The tournament activity notice makes open tournament screens reread the player's
            // data, and 0.2 s gives them time to do so.
            server.SendLine("msg_notify_activity_time ([]), \"tournament\"");
            scene.game.Wait(0.2f);
        }

        /// <summary>For the rules: the player's data without a server.</summary>
        void Load(string data, string prefab)
        {
            // No login: the player is rebuilt from the string with rid u1001, level 20 and 120
            // gems plus the test's fields, then marked in game.
            ME.user = new Property(LPCRestoreString.RestoreFromString("([\"rid\":\"u1001\",\"level\":20,\"gem\":120," + data + "])"));
            ME.isInGame = true;
            scene.game.Run("load " + prefab + " /新界面/全屏界面挂载点");
            scene.game.Wait(0.1f);
        }

        /// <summary>
        /// Unlike the raffle helper, this passes no second argument to RunUntil.
        /// </summary>
        bool Got(string cmd) { return scene.game.RunUntil(() => { lock (received) return received.Contains(cmd); }); }
        int Count(string prefix) { lock (received) return received.FindAll(r => r.StartsWith(prefix)).Count; }

        void Open(string prefab)
        {
            // Loads the prefab under the full-screen mount point and gives it 0.1 s to build.
            scene.game.Run("load " + prefab + " /新界面/全屏界面挂载点");
            scene.game.Wait(0.1f);
        }

        [Fact]
        public void TournamentShowsStateRewardsAndCounters()
        {
            Enter();
            Open("prefabs/Tournament/ui_TournamentUI");
            Assert.Equal("竞技大赛 第3届", Text(T + "title"));
            Assert.Equal(L.Tournament_5, Text(T + "label1"));
            Assert.Equal("[df624d]" + L.Tournament_6, Text(T + "label2"));
            Assert.Equal(L.Tournament_9, Text(T + "joinBtn/Label"));
            Assert.False(Shown(F + "title"));
            Assert.False(Shown(Button(T + "Panel/", 2)));
            Assert.Equal("[ffc75a]200", Text(T + "Panel/InfoPanel(Clone)/attrib0/num"));
            Assert.Equal("[ffc75a]120", Text(T + "Panel/InfoPanel(Clone)/attrib1/num"));

            // Before the event: one reward per rank tier, the first selected and described.
            Assert.Equal(5, GameObject.Find(T + "grid").transform.childCount);
            // Five rank tiers, the first selected. OnClick on the fifth moves the selection there
            // and shows the participation reward.
            Assert.True(Child(T + "grid", 0).transform.Find("Selected").gameObject.activeSelf);
            Assert.Equal("[ffc75a]冠军\n[d9d9d9]纹章×1000", Text(T + "Panel/InfoPanel(Clone)/text"));
            Child(T + "grid", 4).SendMessage("OnClick");
            Assert.False(Child(T + "grid", 0).transform.Find("Selected").gameObject.activeSelf);
            Assert.Equal("[ffc75a]参赛奖\n[d9d9d9]纹章×50", Text(T + "Panel/InfoPanel(Clone)/text"));

            // Button 0 of the panel closes the tournament screen.
            scene.game.Run("tap " + Button(T + "Panel/", 0));
            scene.game.Wait(0.1f);
            Assert.False(Shown(T));
        }

        [Fact]
        public void TournamentSignsUpFreeOrPaidAndBuysPrayers()
        {
            Enter();
            Open("prefabs/Tournament/ui_TournamentUI");
            scene.game.Run("tap " + T + "joinBtn");
            // A free sign-up sends 0; the paid one, whose confirmation quotes 28, sends 1.
            Assert.True(Got("({\"CMD_APPLY_TOURNAMENT\",0,})"));

            scene.game.Run("tap " + T + "preBtn");
            Assert.Equal(string.Format(L.Tournament_15, 28), Text("/Model/BoolDialog(Clone)/title"));
            scene.game.Run("tap /Model/BoolDialog(Clone)/ok");
            Assert.True(Got("({\"CMD_APPLY_TOURNAMENT\",1,})"));

            // The pray status costs what five prayers cost.
            scene.game.Run("tap " + T + "prayBtn");
            // The pray dialog quotes 80, and its ok sends status type 0 with 1.
            Assert.Equal(string.Format(L.Tournament_16, 80), Text("/Model/BoolDialog(Clone)/title"));
            scene.game.Run("tap /Model/BoolDialog(Clone)/ok");
            Assert.True(Got("({\"CMD_BUY_SPECIAL_TOURNAMENT_STATUS\",0,1,})"));

            // Gems are counted when the player confirms.
            scene.game.Run("tap " + T + "prayBtn");
            // Gems drop to 79 while the dialog is open, so ok shows the not-enough message instead
            // of sending.
            Attrib("\"gem\":79,");
            scene.game.Run("tap /Model/BoolDialog(Clone)/ok");
            Assert.Equal(L.Tournament_14, Text("/新界面/Message(Clone)/Label"));

            // Signed up and prayed: the server's notice greys both.
            Attrib("\"tournament\":([\"step\":0,\"apply\":1,\"auto_pray\":1,]),");
            // With apply and auto_pray set, the notice greys both buttons, and taps on them open
            // nothing; there is still only one paid sign-up.
            Notice();
            Assert.True(Grey(T + "preBtn"));
            Assert.True(Grey(T + "prayBtn"));
            Assert.Equal(L.Tournament_4, Text(T + "label1"));
            scene.game.Run("tap " + T + "preBtn");
            scene.game.Run("tap " + T + "prayBtn");
            Assert.False(Shown("/Model/BoolDialog(Clone)"));
            Assert.Equal(1, Count("({\"CMD_APPLY_TOURNAMENT\",1"));
        }

        [Fact]
        public void FinishedTournamentShowsThePlayersRewardToClaim()
        {
            // Finished with a bonus at rank 3, the grid holds only the player's own reward.
            Enter("\"tournament\":([\"finish\":1,\"bonus\":1,\"rank\":3,\"apply\":1,\"type\":\"第3届\",]),");
            Open("prefabs/Tournament/ui_TournamentUI");
            Assert.Equal(L.Tournament_1, Text(T + "label1"));
            Assert.False(Shown(T + "joinBtn") || Shown(T + "preBtn") || Shown(T + "prayBtn"));
            Assert.Equal(1, GameObject.Find(T + "grid").transform.childCount);
            Assert.Equal("[ffc75a]本届名次：第3名\n[d9d9d9]纹章×300", Text(T + "Panel/InfoPanel(Clone)/text"));
            // Button 2 claims the bonus; it disappears once bonus reads 0.
            scene.game.Run("tap " + Button(T + "Panel/", 2));
            Assert.True(Got("({\"CMD_FETCH_TOURNAMENT_BONUS\",})"));

            // Claimed: the button goes with the next notice.
            Attrib("\"tournament\":([\"finish\":1,\"bonus\":0,\"rank\":3,]),");
            Notice();
            Assert.False(Shown(Button(T + "Panel/", 2)));
        }

        [Theory]
        [InlineData("\"step\":-1,\"apply_end\":1,", "Tournament_3", "Tournament_11", true, false, null)]
        [InlineData("\"step\":-1,\"apply_end\":2000000000,", "Tournament_3", "Tournament_9", false, false, "({\"CMD_APPLY_TOURNAMENT\",0,})")]
        [InlineData("\"step\":0,", "Tournament_5", "Tournament_9", false, false, "({\"CMD_APPLY_TOURNAMENT\",0,})")]
        [InlineData("\"step\":0,\"auto_apply\":1,", "Tournament_4", "Tournament_9", false, true, "({\"CMD_APPLY_TOURNAMENT\",0,})")]
        [InlineData("\"step\":0,\"apply\":1,", "Tournament_4", "Tournament_11", true, true, null)]
        [InlineData("\"step\":3,\"apply\":1,", "Tournament_7", "Tournament_10", false, true, "({\"CMD_CHANGE_TOURNAMENT_FOCUS_STATUS\",1,})")]
        [InlineData("\"step\":3,", "Tournament_7", "Tournament_9", false, false, "({\"CMD_APPLY_TOURNAMENT\",0,})")]
        public void JoinButtonFollowsTheStepAndSignUp(string state, string label1, string join, bool joinGrey, bool preGrey, string command)
        {
            // Cases: at step -1, apply_end 1 greys join and sends nothing, while a far-off
            // apply_end lets join sign up for free. At step 0 join signs up for free unless the
            // player has already applied, and auto_apply only greys the paid button. At step 3, an
            // applied player's join sends focus 1, and an unapplied one's signs up for free.
            Enter("\"tournament\":([" + state + "]),");
            Open("prefabs/Tournament/ui_TournamentUI");
            Assert.Equal(L._(label1), Text(T + "label1"));
            Assert.Equal(L._(join), Text(T + "joinBtn/Label"));
            Assert.Equal(joinGrey, Grey(T + "joinBtn"));
            Assert.Equal(preGrey, Grey(T + "preBtn"));
            scene.game.Run("tap " + T + "joinBtn");
            scene.game.Wait(0.2f);
            // Find returns the first received command naming TOURNAMENT, or null, so the null
            // cases prove nothing was sent.
            lock (received) Assert.Equal(command, received.Find(r => r.Contains("TOURNAMENT")));
        }

        [Fact]
        public void FightViewShowsInTheTournamentAndFollowsTheNotices()
        {
            Enter("\"tournament\":([\"step\":1,\"apply\":1,\"round\":3,\"type\":\"第3届\"," + Fighters + "]),");
            // This battle message arrives before the screen opens and must still appear in its
            // log.
            server.SendLine("msg_notify_tournament_msg \"剑圣击败了游侠\"");
            Open("prefabs/Tournament/ui_TournamentUI");
            Assert.False(Shown(F + "title"));
            // At step 1 and applied, join asks to watch; the TOURNAMENT status then brings up the
            // fight view.
            scene.game.Run("tap " + T + "joinBtn");
            Assert.True(Got("({\"CMD_CHANGE_TOURNAMENT_FOCUS_STATUS\",1,})"));
            Attrib("\"status\":([\"TOURNAMENT\":1,]),");
            scene.game.Wait(0.1f);

            Assert.Equal("竞技大赛 第3届", Text(F + "title"));
            // Round 3 at step 1 shows 23, as in RoundLabelCountsDownTheEliteRounds.
            Assert.Equal(string.Format(L.TournamentFight_7, 23), Text(F + "round"));
            Assert.Equal("剑圣", Text(F + "left/player(Clone)/Name"));
            Assert.Equal("Lv.28", Text(F + "right/player(Clone)/Level"));
            // The second pair's single fighter takes the left column's third child. Its absent
            // partner and the missing fourth entry show blank names.
            Assert.Equal("法师", Child(F + "left", 2).transform.Find("Name").GetComponent<UILabel>().text);
            Assert.Equal("", Child(F + "right", 2).transform.Find("Name").GetComponent<UILabel>().text);
            Assert.Equal("", Child(F + "left", 3).transform.Find("Name").GetComponent<UILabel>().text);
            // With pray 0 and no burst, prayers read 0 and a grey burst label quotes 3; after the
            // update, pray 1 reads 20 and in_burst shows a gold label with 30.
            Assert.Equal(string.Format(L.TournamentFight_9, 0), Text(F + "pray"));
            Assert.Equal("[8e8e8e]" + string.Format(L.TournamentFight_11, 3), Text(F + "burstLeft"));
            // The battle log kept while the view was closed.
            Assert.Contains("[d9d9d9]【战报】剑圣击败了游侠", Text(F + "Panel/InfoPanel(Clone)/text"));

            server.SendLine("msg_notify_tournament_msg \"法师击败了剑圣\"");
            // The update leaves a single pair holding one fighter, so the right name empties; the
            // new battle message is appended last.
            Attrib("\"tournament\":([\"step\":1,\"apply\":1,\"round\":4,\"pray\":1,\"burst\":1,\"in_burst\":1,\"fighters\":({({([\"name\":\"法师\",\"level\":25,]),}),}),]),");
            Notice();
            Assert.Equal("法师", Text(F + "left/player(Clone)/Name"));
            Assert.Equal("", Text(F + "right/player(Clone)/Name"));
            Assert.Equal(string.Format(L.TournamentFight_9, 20), Text(F + "pray"));
            Assert.Equal("[ffc75a]" + string.Format(L.TournamentFight_10, 30), Text(F + "burst"));
            Assert.EndsWith("[d9d9d9]【战报】法师击败了剑圣", Text(F + "Panel/InfoPanel(Clone)/text"));

            // Button 0 stops watching with focus 0, and clearing the status returns to the
            // tournament view.
            scene.game.Run("tap " + Button(F + "Panel/", 0));
            Assert.True(Got("({\"CMD_CHANGE_TOURNAMENT_FOCUS_STATUS\",0,})"));
            Attrib("\"status\":([]),");
            Assert.False(Shown(F + "title"));
            Assert.True(Shown(T + "title"));
        }

        [Theory]
        [InlineData("\"step\":0,", 0, "淘汰赛进行中")]
        [InlineData("\"step\":1,\"round\":3,", 95, "剩余23轮  01:3")]
        [InlineData("\"step\":2,\"round\":3,", 10, "剩余22轮  00:3")]
        [InlineData("\"step\":1,\"round\":3,", -10, "剩余23轮")]
        public void RoundLabelCountsDownTheEliteRounds(string state, int left, string round)
        {
            // Odd steps count down to the next round; even steps rest 25 s more.
            Communicate.ServerTime = 1700000000;
            // Worked cases: at step 1, a next_time 95 s ahead reads 01:35. At step 2, 10 s plus
            // the 25 s rest reads 00:35. A next_time 10 s in the past drops the clock.
            Load("\"status\":([\"TOURNAMENT\":1,]),\"tournament\":([" + state + "\"next_time\":" + (1700000000 + left) + ",]),", "prefabs/Tournament/ui_TournamentUI");
            Assert.StartsWith(round, Text(F + "round"));
            // The expected prefix stops before the last digit of the seconds, so a shown clock
            // adds one character; a past time or step 0 adds none.
            Assert.Equal(round.Length + (round.EndsWith("轮") || left == 0 ? 0 : 1), Text(F + "round").Length);
        }

        [Theory]
        [InlineData(0, "money", "10000")]
        [InlineData(1, "money", "20000")]
        [InlineData(2, "gem", "20")]
        [InlineData(4, "gem", "60")]
        [InlineData(5, null, null)]
        public void PrayCostsMoneyThenGemsUpToFive(int prayed, string icon, string cost)
        {
            Load("\"status\":([\"TOURNAMENT\":1,]),\"tournament\":([\"step\":0,\"pray\":" + prayed + ",]),", "prefabs/Tournament/ui_TournamentUI");
            // Up to five prayers: the first two cost money, 10000 then 20000, and later ones cost
            // gems, 20 at the third and 60 at the fifth. At five the button hides.
            Assert.Equal(icon != null, Shown(Button(F + "Panel/", 2)));
            if (icon == null) return;
            Assert.Equal(icon, GameObject.Find(Button(F + "Panel/", 2) + "/cost/icon").GetComponent<UITexture>().mainTexture.name);
            Assert.Equal(cost, Text(Button(F + "Panel/", 2) + "/cost/num"));
            scene.game.Run("tap " + Button(F + "Panel/", 2));
            // The dialog counts the prayers left, 5 minus those made, and names the cost's
            // currency.
            Assert.Equal("[b6ff83]" + string.Format(L.TournamentFight_3, "", 5 - prayed), Text("/Model/BoolDialog(Clone)/title"));
            Assert.Equal(string.Format(L.TournamentFight_4, cost, L._(icon == "gem" ? "TournamentFight_2" : "TournamentFight_1")), Text("/Model/BoolDialog(Clone)/text"));
        }

        [Fact]
        public void FightViewPraysBurstsRanksAndShouts()
        {
            Enter("\"status\":([\"TOURNAMENT\":1,]),\"tournament\":([\"step\":1,\"apply\":1,\"burst\":1,]),");
            Open("prefabs/Tournament/ui_TournamentUI");
            scene.game.Run("tap " + Button(F + "Panel/", 2));
            scene.game.Run("tap /Model/BoolDialog(Clone)/ok");
            // Praying sends type 0 with 0; bursting sends type 1 with 0, after a dialog quoting 2.
            Assert.True(Got("({\"CMD_BUY_SPECIAL_TOURNAMENT_STATUS\",0,0,})"));
            scene.game.Run("tap " + F + "fightBtn");
            Assert.Equal("[b6ff83]" + string.Format(L.TournamentFight_13, "", 2), Text("/Model/BoolDialog(Clone)/title"));
            scene.game.Run("tap /Model/BoolDialog(Clone)/ok");
            Assert.True(Got("({\"CMD_BUY_SPECIAL_TOURNAMENT_STATUS\",1,0,})"));
            // Bursting: the button greys and takes no tap. The fighters, absent at the start, show.
            Attrib("\"tournament\":([\"step\":1,\"apply\":1,\"burst\":2,\"in_burst\":1," + Fighters + "]),");
            // Burst 2 with in_burst set greys the fight button, and the fighters arrive with this
            // update.
            Notice();
            Assert.True(Grey(F + "fightBtn"));
            Assert.Equal("剑圣", Text(F + "left/player(Clone)/Name"));
            scene.game.Run("tap " + F + "fightBtn");
            Assert.False(Shown("/Model/BoolDialog(Clone)"));

            // The ranking is asked once, then shown from the cache.
            scene.game.Run("tap " + F + "reportBtn");
            // The first ranking tap queries the server; the second shows the cached list without
            // another query.
            Assert.True(Got("({\"CMD_QUERY_TOURNAMENT_TOP\",})"));
            server.SendLine("msg_notify_tournament_top ({([\"name\":\"剑圣\",\"score\":90,]),([\"name\":\"法师\",\"score\":70,]),})");
            Assert.True(scene.game.RunUntil(() => Shown(F + "top")));
            Assert.Equal("1. 剑圣  积分90\n2. 法师  积分70", Text(F + "top/list/text"));
            scene.game.Run("tap " + F + "top");
            Assert.False(Shown(F + "top"));
            scene.game.Run("tap " + F + "reportBtn");
            Assert.True(Shown(F + "top"));
            Assert.Equal(1, Count("({\"CMD_QUERY_TOURNAMENT_TOP\""));

            // Shouts go to channel 3 with banned words masked; a second one so soon is refused.
            for (int i = 0; i < 2; i++)
            {
                // Button 1 opens the chat dialog. The first send goes out on channel 3 with the
                // banned part masked; the second is refused and leaves a too-fast note in the log.
                scene.game.Run("tap " + Button(F + "Panel/", 1));
                scene.game.Run("type " + Chat + "input 别用外挂");
                scene.game.Run("tap " + Chat + "send");
            }
            Assert.True(Got("({\"cmd_channel\",3,\"别用**\",})"));
            Assert.Contains("[df624d]发言太快了", Text(F + "Panel/InfoPanel(Clone)/text"));
            // Channel 1 stays out of the fight log; channel 3 is shown and kept as the last
            // tournament message.
            server.SendLine("msg_channel 1, \"喇叭消息\"");
            server.SendLine("msg_channel 3, \"冒险者：加油\"");
            Assert.True(scene.game.RunUntil(() => Text(F + "Panel/InfoPanel(Clone)/text").EndsWith("冒险者：加油")));
            Assert.DoesNotContain("喇叭消息", Text(F + "Panel/InfoPanel(Clone)/text"));
            Assert.Equal("冒险者：加油", TournamentM.tournamentMsg[TournamentM.tournamentMsg.Count - 1]);
            // Only the first of the two shouts was sent.
            Assert.Equal(1, Count("({\"cmd_channel\""));
        }

        [Fact]
        public void JigsawPickerListsSortedSetsAndOpensTheChosenOne()
        {
            Enter();
            Open("prefabs/Tournament/ui_TournamentUI");
            scene.game.Run("tap " + Button(T + "Panel/", 1));
            Assert.True(scene.game.RunUntil(() => Shown(J + "panel")));
            // The sets sit under the panel from child index 1, spaced 130 apart starting at -120.
            Assert.Equal("monsterhalficon_31008", GameObject.Find(J + "tipsIcon").GetComponent<UITexture>().mainTexture.name);
            // Three sets of the tournament, by their sort (the last has the lowest suit), spaced for three.
            string[] names = { "烈焰套装", "星辰套装", "深海套装" };
            float[] x = { -120, 10, 140 };
            for (int i = 0; i < 3; i++)
            {
                GameObject item = Child(J + "panel", i + 1);
                Assert.Equal(names[i], item.transform.Find("Name").GetComponent<UILabel>().text);
                Assert.Equal(x[i], item.transform.localPosition.x);
            }
            Assert.Equal("jigsaw_4", Child(J + "panel", 1).transform.Find("Icon").GetComponent<UITexture>().mainTexture.name);

            // Confirm with nothing chosen shows a notice. Clicking set 3 and then set 2 leaves
            // only set 2 selected.
            scene.game.Run("tap " + J + "confirm");
            Assert.Equal(L.JigsawActivityDialog_4, Text("/新界面/Message(Clone)/Label"));
            Child(J + "panel", 3).SendMessage("OnClick");
            Child(J + "panel", 2).SendMessage("OnClick");
            Assert.False(Child(J + "panel", 3).transform.Find("selectOb").gameObject.activeSelf);
            Assert.True(Child(J + "panel", 2).transform.Find("selectOb").gameObject.activeSelf);
            Assert.Equal("[ffc75a]星辰套装", Text(J + "selectName"));

            scene.game.Run("tap " + J + "confirm");
            // Confirming opens the jigsaw screen for the chosen set with 16 chips and closes the
            // picker.
            Assert.True(scene.game.RunUntil(() => Shown(H + "ui_Jigsaw(Clone)/name")));
            Assert.False(Shown(J));
            Assert.Equal("星辰套装", Text(H + "ui_Jigsaw(Clone)/name"));
            Assert.Equal(string.Format(L.JigsawUI_1, 16), Text(H + "ui_Jigsaw(Clone)/chips"));
        }

        [Theory]
        [InlineData("close")]
        [InlineData("cancel")]
        public void JigsawPickerClosesWithoutChoosing(string button)
        {
            // Load is enough here, since the picker sends nothing to the server.
            Load("", "prefabs/Tournament/ui_TournamentUI");
            scene.game.Run("tap " + Button(T + "Panel/", 1));
            Assert.True(scene.game.RunUntil(() => Shown(J + "panel")));
            // Close and cancel both leave the tournament screen showing.
            scene.game.Run("tap " + J + button);
            scene.game.Wait(0.1f);
            Assert.False(Shown(J));
            Assert.True(Shown(T + "title"));
        }

        [Fact]
        public void CrossWarTabsChatAndReturn()
        {
            Enter("\"level\":20,");
            Open("prefabs/CrossWar/ui_CrossWar");
            Assert.Equal(L.CrossWar_16, Text(C + "menu/0/Label"));
            // Tab 0 starts selected with its panel; tapping tab 1 moves both the selection and the
            // panel.
            Assert.True(Shown(C + "menu/0/Selected") && Shown(C + "panels/0"));
            scene.game.Run("tap " + C + "menu/1");
            Assert.False(Shown(C + "menu/0/Selected") || Shown(C + "panels/0"));
            Assert.True(Shown(C + "menu/1/Selected") && Shown(C + "panels/1"));

            // Button 1 opens chat. The horn sends on channel 1, and an incoming channel-1 line
            // appears in the screen's info panel.
            scene.game.Run("tap " + Button(C, 1));
            Assert.Equal(L.CHATDIALOG_1, Text(Chat + "title"));
            scene.game.Run("type " + Chat + "input 你好");
            scene.game.Run("tap " + Chat + "horn");
            Assert.True(Got("({\"cmd_channel\",1,\"你好\",})"));
            server.SendLine("msg_channel 1, \"冒险者：你好\"");
            Assert.True(scene.game.RunUntil(() => Text(C + "InfoPanel(Clone)/text") == "冒险者：你好"));

            // Button 0 asks to leave the war scene, and cross_war_panel reads 1 afterwards.
            scene.game.Run("tap " + Button(C, 0));
            Assert.True(Got("({\"CMD_CROSS_CLOSE_SCENE\",})"));
            Assert.Equal(1, ME.user.dbase.Query("cross_war_panel", 0));
        }

        [Theory]
        [InlineData("\"stage\":\"group_prepare\",\"stage_time\":1700003725,", "CrossWar_1", "01：02：0")]
        [InlineData("\"stage\":\"group\",\"round_stage\":([\"stage\":\"rest\",\"timeout\":1700000125,]),", "CrossWar_2", "00：02：0")]
        [InlineData("\"stage\":\"group\",\"round_stage\":([\"stage\":\"gaming\",]),", "CrossWar_3", "")]
        [InlineData("\"stage\":\"final_prepare\",\"stage_time\":1699999000,", "CrossWar_12", "00：00：00")]
        [InlineData("\"stage\":\"final\",\"round_stage\":([\"stage\":\"rest\",\"timeout\":1700000065,]),", "CrossWar_13", "00：01：0")]
        [InlineData("\"stage\":\"final\",\"round_stage\":([\"stage\":\"rest\",]),\"final_server\":([\"1\":({2,}),]),", "CrossWar_14", "")]
        [InlineData("\"stage\":\"final\",\"round_stage\":([\"stage\":\"gaming\",]),", "CrossWar_15", "")]
        public void CrossWarTimerTellsTheStage(string war, string text, string time)
        {
            // Times are relative to the fixed server time. A stage_time 3725 s ahead reads
            // 01：02：05, a rest timeout 125 s ahead 00：02：05, one 65 s ahead 00：01：05, and a past
            // final_prepare 00：00：00. Gaming stages, and a final rest without a timeout, show no
            // clock.
            Communicate.ServerTime = 1700000000;
            Load("\"cross_war\":([" + war + "]),", "prefabs/CrossWar/ui_CrossWar");
            Assert.StartsWith("[ffc75a]" + L._(text) + time, Text(C + "time"));
        }

        [Fact]
        public void CrossWarTimerGivesTheFinalsDayAfterTheGroups()
        {
            DateTime start = new DateTime(2024, 6, 7, 20, 30, 0, DateTimeKind.Local);
            // With the groups finished, the label names the finals day and the stage_time's local
            // clock time, 20：30.
            Load("\"cross_war\":([\"stage\":\"group\",\"group_finished\":1,\"stage_time\":" + new DateTimeOffset(start).ToUnixTimeSeconds() + ",]),", "prefabs/CrossWar/ui_CrossWar");
            Assert.Equal("[ffc75a]" + string.Format(L.CrossWar_11, L.CrossWar_9, "20：30"), Text(C + "time"));
        }

        [Theory]
        [InlineData(1, "group", 0, false, false, 2)]
        [InlineData(0, "group", 1, true, false, 2)]
        [InlineData(1, "final", 0, false, true, 0)]
        public void CrossWarTabsGreyOutsideTheTeamAndInTheFinal(int inTeam, string stage, int selected, bool firstGrey, bool thirdGrey, int after)
        {
            // Outside the team the first tab greys and tab 1 starts selected; in the final the
            // third tab greys. Taps on grey tabs are ignored, so tapping 0 then 2 ends on 2, 2 and
            // 0 in the three cases.
            Load("\"cross_war\":([\"in_team\":" + inTeam + ",\"stage\":\"" + stage + "\",]),", "prefabs/CrossWar/ui_CrossWar");
            Assert.True(Shown(C + "menu/" + selected + "/Selected"));
            Assert.Equal(firstGrey, Grey(C + "menu/0"));
            Assert.Equal(thirdGrey, Grey(C + "menu/2"));
            scene.game.Run("tap " + C + "menu/0");
            scene.game.Run("tap " + C + "menu/2");
            Assert.Equal(after, CrossWar.selectIndex);
        }

        /// <summary>
        /// Builds a fighting detail with five-place formations for each side but player data only
        /// for a1, a5 and b1. a1 is dead, the next fight is 125 s after the current server time,
        /// and b1's portrait id is a string.
        /// </summary>
        static string Detail(string dist1, string dist2, int round, int result)
        {
            return "([\"dist1\":\"" + dist1 + "\",\"dist2\":\"" + dist2 + "\",\"formation1\":({\"a1\",\"a2\",\"a3\",\"a4\",\"a5\",}),\"formation2\":({\"b1\",\"b2\",\"b3\",\"b4\",\"b5\",}),"
                + "\"players\":([\"" + dist1 + "\":([\"a1\":([\"rid\":\"a1\",\"name\":\"张三\",\"level\":40,\"style\":1,\"portrait_id\":0,\"arena_score\":1200,]),\"a5\":([\"rid\":\"a5\",\"name\":\"李四\",\"level\":38,\"style\":2,\"portrait_id\":5,\"arena_score\":1100,]),]),"
                + "\"" + dist2 + "\":([\"b1\":([\"rid\":\"b1\",\"name\":\"王五\",\"level\":41,\"style\":3,\"portrait_id\":\"7\",\"arena_score\":1300,]),]),]),"
                + "\"dead\":({\"a1\",}),\"result\":" + result + ",\"round\":" + round + ",\"next_time\":" + (Communicate.ServerTime + 125) + ",\"group\":\"A\",])";
        }

        [Fact]
        public void CrossWarFightShowsBothTeamsUntilItEnds()
        {
            // In the team during a gaming round, so a fighting detail from the server opens the
            // fight view.
            Enter("\"level\":20,\"cross_war\":([\"stage\":\"group\",\"round_stage\":([\"stage\":\"gaming\",]),\"in_team\":1,]),");
            Open("prefabs/CrossWar/ui_CrossWar");
            Assert.False(Shown(C + "Fight"));
            server.SendLine("MSG_CROSS_FIGHTING_DETAIL " + Detail("1", "2", 0, 0));
            Assert.True(scene.game.RunUntil(() => Shown(C + "Fight/title")));
            scene.game.Wait(0.1f);
            Assert.Equal("A组", Text(C + "Fight/title"));
            Assert.Equal(L.CrossWarFight_3, Text(C + "Fight/round"));
            // next_time is 125 s ahead, shown as 02:05.
            Assert.StartsWith("下一场：02:0", Text(C + "Fight/time"));
            Assert.Equal("[46bfb8]一区战队", Text(C + "Fight/team1/server"));
            Assert.Equal("[46bfb8]二区战队", Text(C + "Fight/team2/server"));
            Assert.Equal("张三", Text(C + "Fight/team1/fighter/Name"));
            // a1, with portrait id 0 and style 1, shows big_1; b1's string id 7 still gives
            // portrait_7.
            Assert.Equal("big_1", GameObject.Find(C + "Fight/team1/fighter/Icon").GetComponent<UITexture>().mainTexture.name);
            Assert.Equal("portrait_7", GameObject.Find(C + "Fight/team2/fighter/Icon").GetComponent<UITexture>().mainTexture.name);
            Assert.True(Shown(C + "Fight/team1/p0/Dead"));
            Assert.False(Shown(C + "Fight/team2/p0/Dead"));
            Assert.Equal("portrait_5", GameObject.Find(C + "Fight/team1/p4/Icon").GetComponent<UITexture>().mainTexture.name);

            scene.game.Run("tap " + C + "Fight/team1/p4");
            Assert.Equal("[ffc75a]李四\n[d9d9d9]" + string.Format(L.CrossWarFightTeam_2, 38) + "\n[d9d9d9]" + string.Format(L.CrossWarFightTeam_3, 1100), Text(C + "Fight/InfoPanel(Clone)/text"));
            // The last round puts the last player up; a result names the winner and closes the view 5 s later.
            server.SendLine("MSG_CROSS_FIGHTING_DETAIL " + Detail("1", "2", 5, 2));
            // Round 5 puts a5 up front, and result 2 marks team 2 the winner.
            Assert.True(scene.game.RunUntil(() => Text(C + "Fight/team1/fighter/Name") == "李四"));
            Assert.Equal(L.CrossWarFight_7, Text(C + "Fight/round"));
            Assert.Equal("[ffc75a]LOSE", Text(C + "Fight/team1/fighter/Win"));
            Assert.Equal("[ffc75a]WIN", Text(C + "Fight/team2/fighter/Win"));
            // The view closes between 4.5 and 5.5 s after the result and clears isFighting.
            scene.game.Wait(4.5f);
            Assert.True(Shown(C + "Fight"));
            scene.game.Wait(1f);
            Assert.False(Shown(C + "Fight"));
            Assert.False(CrossWar.isFighting);
        }

        [Fact]
        public void CrossWarFightPutsOwnServerLeftAndStopsWatching()
        {
            Enter();
            Open("prefabs/CrossWar/ui_CrossWar");
            // With the dists swapped, the side with dist 1 still shows on the left, so the dead a1
            // of dist 2 appears as team 2's first player.
            server.SendLine("MSG_CROSS_FIGHTING_DETAIL " + Detail("2", "1", 1, 0));
            Assert.True(scene.game.RunUntil(() => Shown(C + "Fight/title")));
            scene.game.Wait(0.1f);
            Assert.Equal("[46bfb8]一区战队", Text(C + "Fight/team1/server"));
            Assert.Equal("[46bfb8]二区战队", Text(C + "Fight/team2/server"));
            Assert.True(Shown(C + "Fight/team2/p0/Dead"));

            // Leaving the fight stops watching and returns the screen to chat.
            scene.game.Run("tap " + C + "Fight/InfoPanel(Clone)/Panel/按钮(右->左)/0");
            Assert.True(Got("({\"CMD_CROSS_CANCLE_LOOK_ON\",})"));
            Assert.False(Shown(C + "Fight"));
            Assert.True(CrossWar.singleton.isChat);
        }
    }
}
