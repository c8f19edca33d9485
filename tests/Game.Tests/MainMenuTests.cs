/*
 * Tests the main-screen menu in two ways. Enter logs in against a local server seeded with a
 * player file and then loads the main screen. Load instead builds the player straight from an LPC
 * string and loads the screen with no server at all. The tests then tap paths under the UI root,
 * move game time on with Wait or RunUntil, and read active flags and label text through the Scene
 * helpers, while the lines the client sends collect in received for Got to check. Much of the
 * menu's state is static, so Dispose resets every static field these tests change.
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
    public class MainMenuTests : IDisposable
    {
        /// <summary>
        /// Path prefixes: M is the UI root and Menu the main menu under it. H is the parent under
        /// which opened screens, such as the bank and activity windows, appear.
        /// </summary>
        const string M = "/新界面/";
        const string Menu = M + "主界面/MainMenu/";
        const string H = "/新界面/全屏界面挂载点/";
        readonly Scene scene = new Scene();
        readonly List<string> received = new List<string>();
        /// <summary>
        /// This stays null unless Enter runs, so the tests built on Load never start a server;
        /// Dispose checks for null before it stops one.
        /// </summary>
        GameServer.Server server;

        public void Dispose()
        {
            scene.Dispose();
            if (server != null) server.Stop();
            // These statics outlive the scene. Left as they are, the next test would start already
            // in game, with the menu expanded, the old online reward time and fade lists, a
            // leftover chat line or quick-select entry, a loading flag, or the slower frame time
            // the notice test sets.
            ME.isInGame = false;
            Player.expand = false;
            MainMenuItem.onlineRewardTime = 0;
            MainMenuItem.IsFade.Clear();
            MainMenuItem.fadePicture.Clear();
            ChatUIM.smallMessage = string.Empty;
            ActivityUI.quickSelectMenu = null;
            SceneM.IsLoading = false;
            Engine.frameTime = 1f / 30f;
        }

        /// <summary>Logs in with the test's player file and loads the main screen, as the example does.</summary>
        void Enter()
        {
            // The player file sets the starting data; in the first test it leaves 日常 hidden until
            // the level update arrives.
            server = Scene.StartServer("tests/Game.Tests/data/mainmenu.lpc");
            server.Received += t => { lock (received) received.Add(t); };
            scene.game.Run("login hero");
            Assert.True(scene.game.RunUntil(() => ME.isInGame));
            scene.game.Run("scene prefabs/MainMenu/MainScreen");
        }

        /// <summary>For the rules: the player's data without a server, the menu expanded, then the main screen.</summary>
        void Load(string data, int serverTime = 1000)
        {
            // The user is replaced as a whole and in-game is set directly, so no login event or
            // server message is involved. serverTime is the clock the menu's countdowns are
            // measured against.
            ME.user = new Property(LPCRestoreString.RestoreFromString(data));
            ME.isInGame = true;
            Communicate.ServerTime = serverTime;
            // The menu is expanded in advance, so its buttons are already visible when the screen
            // loads and no tap animation is needed.
            Player.expand = true;
            scene.game.Run("scene prefabs/MainMenu/MainScreen");
            // The short wait lets the screen's start-up run before the test reads any state.
            scene.game.Wait(0.1f);
        }

        /// <summary>
        /// Polls until that exact line has been sent. It takes the lock because the server's
        /// handler writes to the same list.
        /// </summary>
        bool Got(string cmd) { return scene.game.RunUntil(() => { lock (received) return received.Contains(cmd); }); }
        void Expand()
        {
            // A tap on Player toggles the menu. The one-second wait covers the staggered reveal,
            // which the first test shows is complete within about 0.62 s.
            scene.game.Run("tap " + M + "Player");
            scene.game.Wait(1);
        }

        [Fact]
        public void MenuExpandsButtonAfterButtonAndCollapses()
        {
            Enter();
            scene.game.Wait(0.1f);
            Assert.False(Active(Menu + "活动"));
            Assert.False(Active(Menu + "RightMenu"));
            // Buttons appear one after another: some show right after the tap, VIP only after 0.12
            // s, and the rest within roughly 0.62 s.
            scene.game.Run("tap " + M + "Player");
            Assert.True(Active(Menu + "活动"));
            Assert.True(Active(Menu + "神迹"));
            Assert.False(Active(Menu + "VIP"));
            scene.game.Wait(0.12f);
            Assert.True(Active(Menu + "VIP"));
            Assert.False(Active(Menu + "系统"));
            scene.game.Wait(0.5f);
            Assert.True(Active(Menu + "好友"));
            Assert.True(Active(Menu + "在线奖励"));
            Assert.True(Active(Menu + "grid/ChargeReward"));
            Assert.True(Active(Menu + "RightMenu/兑换"));
            Assert.False(Active(Menu + "日常"));
            Assert.False(Active(Menu + "声望"));
            Assert.False(Active(Menu + "天赋"));
            Assert.False(Active(Menu + "QQVip"));
            // Without the daily button VIP takes its slot; a level update shows it at once and VIP moves back.
            Assert.Equal(new Vector3(504, -47, 0), GameObject.Find(Menu + "VIP").transform.localPosition);
            // Level 20 is the daily threshold that UnlockRules pins down. The update alone shows
            // the button and moves VIP, with no second tap needed.
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([\"level\":20,])");
            Assert.True(scene.game.RunUntil(() => Active(Menu + "日常")));
            Assert.Equal(new Vector3(607, -47, 0), GameObject.Find(Menu + "VIP").transform.localPosition);
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([\"checkpoints\":([\"峡谷入口\":1,\"蛇形小径\":1,\"落石坡\":1,\"古树林\":1,\"瀑布\":1,\"巨石阵\":1,\"亚马逊方塔\":1,\"峡谷深处\":1,\"" + L.MainMenu_1 + "\":1,]),])");
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([\"talent\":1,])");
            // 天赋 appears only after the checkpoint update and the talent update have both been
            // handled.
            Assert.True(scene.game.RunUntil(() => Active(Menu + "天赋")));

            // The second tap collapses everything at once with no stagger, including grid and
            // RightMenu.
            scene.game.Run("tap " + M + "Player");
            Assert.False(Active(Menu + "活动"));
            Assert.False(Active(Menu + "VIP"));
            Assert.False(Active(Menu + "grid"));
            Assert.False(Active(Menu + "RightMenu"));
        }

        [Fact]
        public void MenuSendsCommandsAndAlertsOnceEachHalfSecond()
        {
            Enter();
            Expand();
            // The second tap comes within half a second of the first and is dropped, so only one
            // CMD_START_ARENA goes out, as the Assert.Single at the end checks. The 0.6 s waits
            // between the later taps keep clear of that limit.
            scene.game.Run("tap " + Menu + "RightMenu/竞技");
            scene.game.Run("tap " + Menu + "RightMenu/竞技");
            scene.game.Wait(0.6f);
            scene.game.Run("tap " + Menu + "RightMenu/排名");
            // 排名 only shows the L.MainMenu_3 message for this player.
            Assert.Equal(L.MainMenu_3, Text("/新界面/Message(Clone)/Label"));
            scene.game.Wait(0.6f);
            scene.game.Run("tap " + Menu + "RightMenu/领奖");
            // With no bonus_list, 领奖 prints an alert instead of sending. Once the server sends a
            // non-empty list, the next tap sends CMD_RECEIVE_BONUS.
            Assert.Contains("\"" + L.MainMenu_2 + "\"", ExampleGame.Print());
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([\"bonus_list\":({([\"money\":100,]),}),])");
            scene.game.Wait(0.6f);
            scene.game.Run("tap " + Menu + "RightMenu/领奖");
            Assert.True(Got("({\"CMD_RECEIVE_BONUS\",})"));
            scene.game.Wait(0.6f);
            scene.game.Run("tap " + Menu + "RightMenu/聚魂");
            // 聚魂 first requests its info, and its screen then opens under H.
            Assert.True(Got("({\"CMD_REQUEST_EVOCATION_INFO\",})"));
            Assert.True(scene.game.RunUntil(() => Active(H + "ui_EvocationUI(Clone)")));
            lock (received) Assert.Single(received, r => r == "({\"CMD_START_ARENA\",})");
        }

        [Fact]
        public void MenuOpensScreensUnderTheirLayer()
        {
            Enter();
            Expand();
            scene.game.Run("tap " + Menu + "RightMenu/兑换");
            Assert.True(scene.game.RunUntil(() => Active(H + "ui_BankUI(Clone)/remain")));
            scene.game.Wait(0.6f);
            scene.game.Run("tap " + Menu + "系统");
            // The system menu opens directly under the UI root, not under H.
            Assert.True(scene.game.RunUntil(() => Active("/新界面/ui_SystemMenu(Clone)")));
            scene.game.Wait(0.6f);
            scene.game.Run("tap " + Menu + "grid/InvestGem");
            // InvestGem reaches the activity screen by setting quickSelectMenu to its own name
            // before the screen opens.
            Assert.Equal("InvestGem", ActivityUI.quickSelectMenu);
            Assert.True(scene.game.RunUntil(() => Active(H + "ui_ActivityUI(Clone)")));
            scene.game.Wait(0.6f);
            // SevenDaysTask keeps its own screen.
            ActivityUI.quickSelectMenu = null;
            scene.game.Run("tap " + Menu + "grid/SevenDaysTask");
            Assert.True(scene.game.RunUntil(() => Active(H + "ui_SevenDaysTask(Clone)")));
            Assert.Null(ActivityUI.quickSelectMenu);
            scene.game.Wait(0.6f);
            // The QQVip button is not shown for this player, so the test activates it to reach its
            // tap handler.
            MainMenu.instance.qqVipBtn.SetActive(true);
            scene.game.Run("tap " + Menu + "QQVip");
            Assert.True(scene.game.RunUntil(() => Active(H + "ui_QQVip(Clone)")));
        }

        [Theory]
        [InlineData("daily", "\"level\":19,", false)]
        [InlineData("daily", "\"level\":20,", true)]
        [InlineData("friend", "\"checkpoints\":([\"峡谷入口\":1,\"蛇形小径\":1,\"落石坡\":1,\"古树林\":1,\"瀑布\":1,\"巨石阵\":1,\"亚马逊方塔\":1,\"峡谷深处\":0,]),", false)]
        [InlineData("friend", "\"checkpoints\":([\"峡谷入口\":1,\"蛇形小径\":1,\"落石坡\":1,\"古树林\":1,\"瀑布\":1,\"巨石阵\":1,\"亚马逊方塔\":1,\"峡谷深处\":1,]),", true)]
        [InlineData("talen", "\"checkpoints\":([\"迷雾沼泽\":1,]),", true)]
        [InlineData("talen", "", false)]
        [InlineData("reputaion", "\"newbie_step\":1509,", false)]
        [InlineData("reputaion", "\"newbie_step\":1510,", true)]
        [InlineData("miracle", "\"newbie_step\":1310,", true)]
        [InlineData("vip", "", true)]
        public void UnlockRules(string button, string data, bool unlocked)
        {
            ME.user = new Property(LPCRestoreString.RestoreFromString("([" + data + "])"));
            // CheckActive only reads ME.user, so no scene is needed. The table pins these rules:
            // daily at level 20, friend only when all eight listed checkpoints are 1, talen with
            // the 迷雾沼泽 checkpoint, reputaion from newbie_step 1510, miracle already at 1310, and
            // vip even with empty data.
            Assert.Equal(unlocked, MainMenu.CheckActive(button));
        }

        [Theory]
        [InlineData(980, 380, true)]
        [InlineData(980, 379, false)]
        [InlineData(1000, 2000, false)]
        public void MenuShowsInRoom980FromNewbieStep380(int room, int step, bool shown)
        {
            // The menu shows only in room 980 with newbie_step at 380 or more. Step 379 hides it,
            // and so does room 1000, even at step 2000.
            Load("([\"newbie_step\":" + step + ",\"current_room\":([\"rno\":" + room + ",]),])");
            Assert.Equal(shown, Active(Menu + "活动"));
        }

        [Theory]
        [InlineData("ChargeReward", "\"charge_vip\":([\"cost\":0,\"fc_bonus\":0,]),", true, false)]
        [InlineData("ChargeReward", "\"charge_vip\":([\"cost\":60,\"fc_bonus\":0,]),", true, true)]
        [InlineData("ChargeReward", "\"charge_vip\":([\"cost\":60,\"fc_bonus\":1,]),", false, false)]
        [InlineData("InvestGem", "", true, true)]
        [InlineData("InvestGem", "\"gem_invest\":([\"step\":1,\"list\":({([\"rebate\":1,\"rebate1\":1,\"rebate2\":1,\"days0\":5,]),}),]),", true, false)]
        [InlineData("InvestGem", "\"gem_invest\":([\"step\":1,\"list\":({([\"rebate\":1,\"rebate1\":1,\"days2\":5,]),}),]),", true, true)]
        [InlineData("InvestGem", "\"gem_invest\":([\"step\":3,\"list\":({([]),([]),([\"finished\":1,]),}),]),", false, false)]
        [InlineData("MorrowLogin", "\"morrow_bonus\":1,", true, true)]
        [InlineData("MorrowLogin", "\"morrow_bonus\":2,", false, false)]
        [InlineData("SevenDaysTask", "", true, true)]
        [InlineData("SevenDaysTask", "\"seven_days_task\":([\"finish\":1,]),", false, false)]
        public void EventButtonsAndTheirTips(string item, string data, bool shown, bool tip)
        {
            // Step 2000 in room 980 makes the menu visible, so only the item's data varies.
            // ChargeReward is hidden once fc_bonus is set and shows its tip only while cost is
            // above 0. InvestGem is hidden when step 3's last entry is finished; at step 1 the tip
            // depends on which rebate and days fields the entry has. MorrowLogin is shown with its
            // tip at 1 and hidden at 2. SevenDaysTask is hidden once finish is set.
            Load("([\"newbie_step\":2000,\"current_room\":([\"rno\":980,])," + data + "])");
            Assert.Equal(shown, Active(Menu + "grid/" + item));
            Assert.Equal(tip, Active(Menu + "grid/" + item + "/tip"));
        }

        [Theory]
        [InlineData("\"online_bonus\":([\"id\":0,\"start_time\":1000,]),", 1000, "00：05：00", "money")]
        [InlineData("\"online_bonus\":([\"id\":2,\"start_time\":100,]),", 1000, "00：05：00", "lineage_point")]
        [InlineData("\"online_bonus\":([\"id\":1,\"start_time\":1000,]),", 1600, "", "faith")]
        [InlineData("\"online_bonus\":([\"id\":3,\"start_time\":1000,]),", 1000, null, null)]
        [InlineData("", 1000, null, null)]
        public void OnlineRewardButtonCountsDownToTheNextRow(string data, int now, string label, string reward)
        {
            // Each row waits a fixed time counted from start_time. For id 0, started at 1000 and
            // read at 1000, 00：05：00 remains. For id 2, which waits 1200 s, a start at 100 leaves
            // 300 s at 1000. Id 1 read at 1600 is due, so its label is empty and its tip shows. Id
            // 3, or no online_bonus at all, hides the button.
            Load("([\"newbie_step\":2000,\"current_room\":([\"rno\":980,])," + data + "])", now);
            string b = Menu + "在线奖励";
            Assert.Equal(label != null, Active(b));
            if (label == null) return;
            string shown = Text(b + "/Label(在线奖励)");
            // The server time runs in real seconds: one may pass while the screen loads.
            Assert.True(shown == label || label == "00：05：00" && shown == "00：04：59", shown);
            Assert.Equal(label == "", Active(b + "/tip"));
            // onlineRewardInfo is the row the button currently stands for, and its text names that
            // row's reward.
            Assert.Contains("\"" + reward + "\"", GameObject.Find(b).GetComponent<MainMenuItem>().onlineRewardInfo.ToString());
        }

        [Fact]
        public void OnlineRewardWaitsForItsTimeThenClaims()
        {
            Enter();
            // The server time is set 3725 s, or 1 h 2 min 5 s, before 1700000600. The label
            // therefore reads 01：02：05, or one second less, which is why only the prefix is
            // checked.
            server.SendLine("MSG_SERVER_TIME " + (1700000600 - 3725));
            Expand();
            Assert.StartsWith("01：02：0", Text(Menu + "在线奖励/Label(在线奖励)"));
            scene.game.Run("tap " + Menu + "在线奖励");
            const string D = "/Model/OnlineRewardDialog(Clone)/content/";
            scene.game.Wait(0.1f);
            string print = ExampleGame.Print();
            Assert.Contains("\"[ffc75a]金币 +2000\"", print);
            Assert.Contains("\"[ffc75a]信仰 +10\"", print);
            Assert.Equal(L.OnlineRewardDIALOG_3, Text(D + "confirm/Label"));
            // Before the reward is due, confirm is grayed and shows L.OnlineRewardDIALOG_3.
            // Tapping it must send nothing, as the Single check below proves.
            Assert.True(GrayCtr.IsGray(GameObject.Find(D + "confirm")));
            Assert.StartsWith("01：02：0", Text(D + "remainTime"));
            scene.game.Run("tap " + D + "confirm");

            // A server time one second past the due time switches the already open dialog to its
            // claim state, with no need to reopen it.
            server.SendLine("MSG_SERVER_TIME 1700000601");
            Assert.True(scene.game.RunUntil(() => Text(D + "confirm/Label") == L.OnlineRewardDIALOG_4));
            Assert.False(GrayCtr.IsGray(GameObject.Find(D + "confirm")));
            Assert.Equal(L.OnlineRewardDIALOG_5, Text(D + "remainTime"));
            Assert.True(Active(Menu + "在线奖励/tip"));
            scene.game.Run("tap " + D + "confirm");
            // The claim names the current row, id 0.
            Assert.True(Got("({\"CMD_GET_ONLINE_BONUS\",0,})"));
            lock (received) Assert.Single(received, r => r.StartsWith("({\"CMD_GET_ONLINE_BONUS\""));
            scene.game.Wait(0.1f);
            Assert.False(Active("/Model/OnlineRewardDialog(Clone)"));

            // The server's answer moves the button to the next row.
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([\"online_bonus\":([\"id\":2,\"start_time\":1700000601,]),])");
            // onlineRewardTime is start_time plus the row's wait, which is 1200 s for id 2.
            Assert.True(scene.game.RunUntil(() => MainMenuItem.onlineRewardTime == 1700000601 + 1200));
        }

        [Fact]
        public void OnlineRewardDialogClosesOnCloseAndOnDisconnect()
        {
            Load("([\"newbie_step\":2000,\"current_room\":([\"rno\":980,]),\"online_bonus\":([\"id\":0,\"start_time\":1000,]),])");
            scene.game.Run("tap " + Menu + "在线奖励");
            Assert.True(Active("/Model/OnlineRewardDialog(Clone)"));
            scene.game.Run("tap /Model/OnlineRewardDialog(Clone)/content/close");
            scene.game.Wait(0.1f);
            Assert.False(Active("/Model/OnlineRewardDialog(Clone)"));
            // The wait clears the half-second tap limit before the button is tapped again.
            scene.game.Wait(0.6f);
            scene.game.Run("tap " + Menu + "在线奖励");
            // Calling OnDisconnect directly, with no server running, is enough to close the
            // dialog.
            MsgM.OnDisconnect();
            scene.game.Wait(0.1f);
            Assert.False(Active("/Model/OnlineRewardDialog(Clone)"));
        }

        [Fact]
        public void PortraitShowsItsTimeAndOpensTheShop()
        {
            Enter();
            // The server time is set 2 days 5 hours before 1700200000. The label shows 3天,
            // rounding the remaining time up to whole days.
            server.SendLine("MSG_SERVER_TIME " + (1700200000 - 2 * 86400 - 5 * 3600));
            Assert.True(scene.game.RunUntil(() => Text(M + "Portrait/TimeLabel") == "[ffc75a]3天"));
            Assert.Equal("monstericon_25", GameObject.Find(M + "Portrait/Frame/icon").GetComponent<UITexture>().mainTexture.name);
            Assert.False(Active(M + "Portrait/InitIcon"));
            scene.game.Run("tap " + M + "Portrait/Frame");
            Assert.True(scene.game.RunUntil(() => Active(H + "ui_PortraitShop(Clone)")));
        }

        [Theory]
        [InlineData("({2,13600,})", "[ffc75a]4小时", "monstericon_25")]
        [InlineData("({2,1630,})", "[ffc75a]11分钟", "monstericon_25")]
        [InlineData("({1,1240,})", "[ffc75a]即将到期", "small_1")]
        [InlineData("0", null, null)]
        public void PortraitTimeRoundsUpAndNewIconWithoutOne(string info, string time, string icon)
        {
            // The second element is the end time, read against server time 1000. 13600 leaves
            // 12600 s, or 3.5 h, shown as 4小时. 1630 leaves 630 s, or 10.5 min, shown as 11分钟. 1240
            // leaves 240 s, shown as 即将到期. A bare 0 means there is no portrait, so InitIcon shows
            // instead of the frame.
            Load("([\"style\":1,\"user_portrait_info\":" + info + ",])", 1000);
            scene.game.Wait(0.1f);
            Assert.Equal(time == null, Active(M + "Portrait/InitIcon"));
            Assert.Equal(time != null, Active(M + "Portrait/Frame"));
            if (time == null)
            {
                // One tap fetches and opens the shop once.
                string log = Log(() => { scene.game.Run("tap " + M + "Portrait/InitIcon"); scene.game.Wait(0.1f); });
                // Exactly one log line naming ui_PortraitShop shows that the shop was loaded and
                // opened only once.
                Assert.Single(log.Split('\n'), l => l.Contains("ui_PortraitShop"));
                return;
            }
            Assert.Equal(time, Text(M + "Portrait/TimeLabel"));
            Assert.Equal(icon, GameObject.Find(M + "Portrait/Frame/icon").GetComponent<UITexture>().mainTexture.name);
        }

        [Fact]
        public void ChatStripShowsTheLatestChatAndItsLink()
        {
            Enter();
            const string C = M + "Chat/";
            // The chat line carries color tags and a url tag. Tapping the strip's label sends the
            // url's target with CMD_GET_TAG_CONTENT.
            server.SendLine("msg_channel 1, \"[ff0000]勇者[-]：看我的[url=equip:1001]屠龙刀[/url]\"");
            Assert.True(scene.game.RunUntil(() => Text(C + "聊天栏/smallText/Label").Contains("屠龙刀")));
            scene.game.Run("tap " + C + "聊天栏/smallText/Label");
            Assert.True(Got("({\"CMD_GET_TAG_CONTENT\",\"equip:1001\",})"));
            scene.game.Run("tap " + C + "bigBtn");
            Assert.True(scene.game.RunUntil(() => Active(H + "ui_PhoneFullChatUI(Clone)")));
        }

        [Fact]
        public void NoticeBannerScrollsEachTextThenGoes()
        {
            Enter();
            // At 60 frames a second a step of the default speed is under a pixel.
            Engine.frameTime = 1f / 60f;
            const string N = "/新界面/ui_NoticeMsgUI(Clone)";
            server.SendLine("MSG_NOTICE \"服务器将于今晚维护\"");
            server.SendLine("MSG_NOTICE \"活动开始了\"");
            Assert.True(scene.game.RunUntil(() => Active(N + "/cnt") && Text(N + "/cnt") == "服务器将于今晚维护"));
            // Each text must scroll through before the next one appears, and the banner removes
            // itself after the last one. Both of those waits are allowed up to 60 s.
            Assert.True(scene.game.RunUntil(() => Text(N + "/cnt") == "活动开始了", 60));
            Assert.True(scene.game.RunUntil(() => !Active(N), 60));
        }

        [Fact]
        public void NoticeWithoutTheRootWaitsInTheQueue()
        {
            Enter();
            const string N = "/新界面/ui_NoticeMsgUI(Clone)";
            GameObject ui = GameObject.Find("/新界面");
            ui.SetActive(false);
            server.SendLine("MSG_NOTICE \"服务器将于今晚维护\"");
            // With the root inactive, the notice must neither throw nor be dropped. Once the root
            // is back, the first notice is the one that shows.
            Assert.DoesNotContain("Exception", Log(() => scene.game.Wait(1)));
            ui.SetActive(true);
            server.SendLine("MSG_NOTICE \"活动开始了\"");
            Assert.True(scene.game.RunUntil(() => Active(N + "/cnt") && Text(N + "/cnt") == "服务器将于今晚维护"));
        }

        [Fact]
        public void MapButtonsOpenSettingsReturnToTheWorldMapAndSlide()
        {
            Enter();
            const string B = M + "MapButtons/";
            scene.game.Run("tap " + B + "Setting");
            // Setting opens the system menu under the root's Main Camera, unlike the menu's 系统
            // button, which opens it directly under the root.
            Assert.True(scene.game.RunUntil(() => Active(M + "Main Camera/ui_SystemMenu(Clone)")));
            scene.game.Run("tap " + B + "Shopping");
            Assert.Equal("抱歉,本功能尚未开放", Text("/新界面/Message(Clone)/Label"));
            scene.game.Run("tap " + B + "Return");
            Assert.Equal("确定要返回世界地图？", Text("/Model/BoolDialog(Clone)/text"));
            scene.game.Run("tap /Model/BoolDialog(Clone)/ok");
            // Confirming the dialog sends CMD_ENTER_ROOM with room 1000 written as a string.
            Assert.True(Got("({\"CMD_ENTER_ROOM\",\"1000\",})"));

            MissionTargetTrace trace = GameObject.Find(B).GetComponent<MissionTargetTrace>();
            trace.Move();
            // Move and ReverseMove slide the buttons toward their positions in coroutines, so the
            // test polls until each position matches exactly.
            Assert.True(scene.game.RunUntil(() => trace.ReturnBtn.transform.localPosition == trace.ReturnBtnTargetPos
                && trace.SettingBtn.transform.localPosition == trace.SettingBtnTargetPos));
            trace.ReverseMove();
            Assert.True(scene.game.RunUntil(() => trace.ReturnBtn.transform.localPosition == trace.StartPos));
            // The last call takes the buttons over from the coroutines of the earlier ones.
            trace.Move();
            trace.ReverseMove();
            trace.Move();
            scene.game.Wait(1);
            Assert.Equal(trace.ReturnBtnTargetPos, trace.ReturnBtn.transform.localPosition);
            Assert.Equal(trace.SettingBtnTargetPos, trace.SettingBtn.transform.localPosition);
        }

        [Fact]
        public void NextPageButtonSelectsItsItemOrClosesTheMenu()
        {
            Enter();
            // The object is built inactive so bg can be set before the component starts. The
            // assert below shows the component hides its own object when it is activated.
            GameObject go = new GameObject("next");
            go.SetActive(false);
            GameObject bg = new GameObject("bg");
            bg.transform.parent = go.transform;
            bg.AddComponent<BoxCollider>();
            bg.AddComponent<CButton>();
            NextPageButton next = go.AddComponent<NextPageButton>();
            next.bg = bg;
            go.SetActive(true);
            Assert.False(go.activeSelf);

            // For a page item, Escape acts as the button. It sends the whole mapping back in
            // CMD_SELECT_MENU_ITEM and then hides the button.
            next.Show(LPCRestoreString.RestoreFromString("([\"type\":\"page\",\"id\":3,])"));
            scene.game.Wait(0.1f);
            scene.game.Run("key Escape");
            Assert.True(Got("({\"CMD_SELECT_MENU_ITEM\",([\"type\":\"page\",\"id\":3,]),})"));
            Assert.False(go.activeSelf);

            MenuFactory.ShowBoolDialog("", "对话", null);
            // A close item instead closes the open BoolDialog and leaves its own object active.
            next.Show(LPCRestoreString.RestoreFromString("([\"type\":\"close\",])"));
            scene.game.Wait(0.1f);
            scene.game.Run("tap /next/bg");
            scene.game.Wait(0.1f);
            Assert.False(Active("/Model/BoolDialog(Clone)"));
            Assert.True(go.activeSelf);
        }

        [Fact]
        public void LotteryOpensTheRaffleWhenNothingLoads()
        {
            Enter();
            // While IsLoading is set, the test only checks that the raffle prefab loaded without
            // failure. The screen itself is expected to appear once the flag is cleared.
            SceneM.IsLoading = true;
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([\"status\":([\"LOTTERY\":1,]),])");
            scene.game.Wait(4);
            Assert.False(ResourceM.CheckFail("prefabs/instance/ui_InstanceRaffleUI"));
            SceneM.IsLoading = false;
            Assert.True(scene.game.RunUntil(() => Active(H + "ui_InstanceRaffleUI(Clone)")));
        }
    }
}
