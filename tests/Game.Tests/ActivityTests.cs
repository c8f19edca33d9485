/*
 * Tests the activity hub screen end to end against a local test server. Each test logs in as
 * "hero", opens the screen through game commands, taps tabs, list items and the shared reward
 * button, and then checks both what the screen shows and the command lines the client sent. The
 * server's Received handler collects every line into received, and every read and write of that
 * list takes its lock. The server changes player attributes with MSG_UPDATE_ATTRIB, and each test
 * then runs the game until a condition shows the change arrived. Dispose clears the static hub and
 * scene state and stops the server, so one test cannot leak into the next.
 */
using System;
using System.Collections.Generic;
using Logic;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    public class ActivityTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own server, scene and
        /// received list, and Dispose tears them down.
        /// </summary>
        readonly GameServer.Server server = Scene.StartServer();
        readonly List<string> received = new List<string>();
        readonly Scene scene = new Scene();
        /// <summary>
        /// Root path of the hub screen under the full-screen mount point; the tab, panel and button
        /// paths below are all built on it.
        /// </summary>
        const string A = "/新界面/全屏界面挂载点/ui_ActivityUI(Clone)/";
        /// <summary>
        /// The reward button in the hub's info panel. Tapping it sends the claim command for the
        /// selected item, and it is greyed while nothing can be claimed; its sibling "0" is the
        /// return button.
        /// </summary>
        const string R = A + "Panel/InfoPanel(Clone)/Panel/按钮(右->左)/1";
        /// <summary>
        /// The rank-reward picker dialog, opened by the credit packets that offer a choice.
        /// </summary>
        const string D = "/Model/RankRewardDialog(Clone)/";

        public ActivityTests()
        {
            server.Received += t => { lock (received) received.Add(t); };
            scene.game.Run("login hero");
            // The constructor fails the test at once if login never reaches the in-game state, so
            // no test starts half logged in.
            Assert.True(scene.game.RunUntil(() => ME.isInGame));
        }

        public void Dispose()
        {
            // Both of these are statics: one test sets quickSelectMenu and another sets currScene,
            // and without the reset they would carry into later tests.
            ActivityUI.quickSelectMenu = null;
            SceneM.currScene = string.Empty;
            scene.Dispose();
            server.Stop();
        }

        /// <summary>
        /// A path counts as shown when GameObject.Find resolves it; tests use this both for
        /// visibility and for greyed markers and badges.
        /// </summary>
        static bool Shown(string path) { return GameObject.Find(path) != null; }
        static string Tab(string name) { return A + "menu/grid/" + name; }

        // The player's attributes change on the server; the game has them once the condition holds.
        void Attrib(string dbase, Func<bool> arrived)
        {
            // dbase is the body of a mapping and must end each entry with a comma, as every caller
            // does; RunUntil then waits until the arrived condition sees the change.
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([" + dbase + "])");
            Assert.True(scene.game.RunUntil(arrived));
        }

        void Open()
        {
            // The 0.2 s wait gives the screen time to build and send its first request; the first
            // test expects CMD_GET_GEM_RETURN_INFO right after Open.
            scene.game.Run("load prefabs/Activity/ui_ActivityUI /新界面/全屏界面挂载点");
            scene.game.Wait(0.2f);
        }

        void Show(string panel)
        {
            scene.game.Run("tap " + Tab(panel));
            scene.game.Wait(0.1f);
        }

        void TapItem(string panel, int i)
        {
            // Sends OnClick straight to the i-th row of a panel's list, without the tap command;
            // the index counts the grid's children in order.
            GameObject.Find(A + "panels/" + panel + "/grid").transform.GetChild(i).gameObject.SendMessage("OnClick");
        }

        bool Got(string command)
        {
            // Needs an exact match on the whole command line, arguments included.
            return scene.game.RunUntil(() => { lock (received) return received.Contains(command); });
        }

        int Count(string prefix)
        {
            // Matches by prefix, so arguments are ignored; tests use it to show a command went out
            // once and was not repeated.
            lock (received) return received.FindAll(r => r.StartsWith(prefix)).Count;
        }

        [Fact]
        public void HubPagesTabsMovesMarkerAndShowsBadges()
        {
            Open();
            Assert.True(Got("({\"CMD_GET_GEM_RETURN_INFO\",})"));
            Assert.True(Shown(A + "panels/DailyCheckReward"));
            Assert.True(Shown(Tab("DailyCheckReward") + "/SelectOb"));
            // Badges: not signed in today plus step 5 claimable; unpaid first charge; crystal tier 2; two credit packets.
            Assert.Equal("2", Text(Tab("DailyCheckReward") + "/Hint/Num"));
            // Each badge number comes from the state listed above; GemReward has nothing
            // claimable, so it shows no badge at all.
            Assert.Equal("1", Text(Tab("ChargeReward") + "/Hint/Num"));
            Assert.False(Shown(Tab("GemReward") + "/Hint"));
            Assert.Equal("1", Text(Tab("CrystalGift") + "/Hint/Num"));
            Assert.Equal("2", Text(Tab("CreditReward") + "/Hint/Num"));
            Assert.Equal("每日签到", Text(Tab("DailyCheckReward") + "/Label"));

            // Ten tabs, six to a page: the last page starts at the fifth.
            Assert.True(Grey(A + "menu/prePage"));
            Assert.False(Grey(A + "menu/nextPage"));
            Assert.False(Shown(Tab("CompensationReward")));
            // With ten tabs and six per page, the second page shows tabs five to ten. CrystalGift
            // sits before them and drops out, and nextPage greys because no page follows.
            scene.game.Run("tap " + A + "menu/nextPage");
            Assert.False(Shown(Tab("CrystalGift")));
            Assert.True(Shown(Tab("HolidayFeedback")) && Shown(Tab("IOSComment")));
            Assert.True(Grey(A + "menu/nextPage"));
            Assert.False(Grey(A + "menu/prePage"));

            // Selecting a tab on the second page swaps the panel and moves the SelectOb marker off
            // the first tab.
            Show("CompensationReward");
            Assert.False(Shown(A + "panels/DailyCheckReward"));
            Assert.True(Shown(A + "panels/CompensationReward"));
            Assert.False(Shown(Tab("DailyCheckReward") + "/SelectOb"));
            Assert.True(Shown(Tab("CompensationReward") + "/SelectOb"));
            // Going back a page brings the first tab into view again.
            scene.game.Run("tap " + A + "menu/prePage");
            Assert.True(Shown(Tab("DailyCheckReward")));
        }

        [Theory]
        [InlineData("GemReward", "GemReward")]
        [InlineData("ChargeReward", "ChargeReward")]
        [InlineData("InvestGem", "DailyCheckReward")]
        public void QuickEntryOpensOnItsTabWithTheMenuHidden(string entry, string panel)
        {
            // As the main menu opens it.
            ActivityUI.quickSelectMenu = entry;
            FullScreenUICtr.Open("prefabs/Activity/ActivityUI", prefab => FullScreenHardPoint.Attach(prefab));
            Assert.True(scene.game.RunUntil(() => Shown(A + "panels/" + panel)));
            Assert.False(Shown(A + "menu"));
            Assert.True(Shown(A + "panels/" + panel));
            // When the menu is hidden, the panel sits at y = 40 in place of its menu layout.
            Assert.Equal(new Vector3(0, 40, 0), GameObject.Find(A + "panels/" + panel).transform.localPosition);
            // The entry is consumed when the screen opens, so a later plain open starts on the
            // default tab.
            Assert.True(string.IsNullOrEmpty(ActivityUI.quickSelectMenu));
        }

        [Theory]
        [InlineData(2000000000, true)]
        [InlineData(1600000000, false)]
        public void PlayerWithValentineScoreLandsOnItWhileItRuns(int end, bool lands)
        {
            // The sum_score of 10 makes the player eligible. Only the later end time (2000000000)
            // keeps the activity running, so only that case skips the menu and lands on
            // HolidayFeedback.
            Attrib("\"charge_vip\":([\"sum_score\":10,]),\"activity_time\":([\"vip_feedback\":" + end + ",]),",
                () => ME.user.dbase.Query("charge_vip/sum_score", 0) == 10);
            Open();
            Assert.Equal(lands, Shown(A + "panels/HolidayFeedback"));
            Assert.Equal(!lands, Shown(A + "menu"));
        }

        [Theory]
        [InlineData("", false)]
        [InlineData("WorldMap", true)]
        public void ReturnClosesTheScreenOrGoesBackToTheCity(string from, bool toCity)
        {
            // An empty scene name means the return button just closes the screen; "WorldMap" also
            // sends the player to "Pathing".
            SceneM.currScene = from;
            Open();
            scene.game.Run("tap " + A + "Panel/InfoPanel(Clone)/Panel/按钮(右->左)/0");
            scene.game.Wait(0.1f);
            Assert.False(Shown(A));
            Assert.Equal(toCity, SceneM.currScene == "Pathing");
        }

        [Fact]
        public void GemReturnInfoRebuildsTheMenu()
        {
            // These attributes take the claim out of several tabs: gem compensation 0, mobile auth
            // 2, first charge bonus taken and today's charge bonus taken. The menu is left with
            // the six tabs counted below.
            Attrib("\"gem_compensate\":([\"gem\":0,]),\"mobile_auth\":2,\"charge_vip\":([\"fc_bonus\":1,]),"
                + "\"daily_charge_bonus\":({" + Communicate.ServerTime + ",}),", () => ME.user.QueryAttrib("mobile_auth") == 2);
            Open();
            // Six tabs fit one page: no page buttons.
            Assert.False(Shown(A + "menu/nextPage") || Shown(A + "menu/prePage"));
            Assert.False(Shown(Tab("CompensationReward")));
            // A compensation of 50 adds the CompensationReward tab, and the return-info message
            // triggers the menu rebuild that shows it.
            server.SendLine("msg_notify_gem_compensate_info 50, \"维护补偿\"");
            server.SendLine("MSG_NOTIFY_GEM_RETURN_INFO");
            // The seventh tab is past the first page: the page buttons come back.
            Assert.True(scene.game.RunUntil(() => Shown(A + "menu/nextPage") && Shown(A + "menu/prePage")));
            scene.game.Run("tap " + A + "menu/nextPage");
            Assert.True(scene.game.RunUntil(() => Shown(Tab("CompensationReward"))));
            Show("CompensationReward");
            Assert.Equal("维护补偿", Text(A + "panels/CompensationReward/label"));
        }

        [Fact]
        public void DailyCheckSignsInAndClaimsTheFirstClaimableStep()
        {
            Open();
            // Before signing in, the button carries the sign-in label and the info text offers the
            // 5-day step.
            Assert.Equal(L.DailyCheckReward_6, Text(A + "panels/DailyCheckReward/checkBtn/Label"));
            Assert.Equal("[ffc75a]连续签到5天\n[d9d9d9]钻石×20", Text(A + "Panel/InfoPanel(Clone)/text"));
            scene.game.Run("tap " + A + "panels/DailyCheckReward/checkBtn");
            Assert.True(Got("({\"CMD_SIGN_IN\",})"));
            scene.game.Run("tap " + R);
            Assert.True(Got("({\"CMD_DO_SIGN_IN_BONUS\",5,})"));

            // Signed in today with step 5 taken, nothing is left to do: both buttons grey, the
            // label changes and the badge goes. A second tap below sends nothing, so the count
            // stays at 1.
            Attrib("\"sign_in\":6,\"sign_in_bonus\":5,\"sign_in_time\":" + Communicate.ServerTime + ",",
                () => Text(A + "panels/DailyCheckReward/checkBtn/Label") == L.DailyCheckReward_3);
            Assert.True(Grey(A + "panels/DailyCheckReward/checkBtn") && Grey(R));
            Assert.False(Shown(Tab("DailyCheckReward") + "/Hint"));
            scene.game.Run("tap " + A + "panels/DailyCheckReward/checkBtn");
            scene.game.Wait(0.2f);
            Assert.Equal(1, Count("({\"CMD_SIGN_IN\""));
        }

        [Fact]
        public void SignInStepsClaimableBetweenBonusAndStreak()
        {
            Open();
            // Streak 20 with the 5-day bonus taken: 10 and 20 are claimable, 10 first; signed yesterday.
            Attrib("\"sign_in\":20,\"sign_in_bonus\":5,\"sign_in_time\":" + (Communicate.ServerTime - 86400) + ",",
                () => Text(Tab("DailyCheckReward") + "/Hint/Num") == "3");
            scene.game.Run("tap " + R);
            Assert.True(Got("({\"CMD_DO_SIGN_IN_BONUS\",10,})"));
            // Once bonus 20 is taken, no step lies between bonus and streak, so the reward button
            // greys. The badge of 1 is only the missing sign-in.
            Attrib("\"sign_in_bonus\":20,", () => Grey(R));
            Assert.Equal("1", Text(Tab("DailyCheckReward") + "/Hint/Num"));
            // A streak of 30 counts as signed in whatever the date.
            Attrib("\"sign_in\":30,", () => !Grey(R));
            Assert.Equal(L.DailyCheckReward_3, Text(A + "panels/DailyCheckReward/checkBtn/Label"));
            Assert.Equal("1", Text(Tab("DailyCheckReward") + "/Hint/Num"));
        }

        [Fact]
        public void ChargeRewardChargesUnpaidAndClaimsWithAFreeSlot()
        {
            Open();
            Show("ChargeReward");
            Assert.True(Grey(R));
            Assert.StartsWith("[ffc75a]活动剩余时间：", Text(A + "time"));
            // Cleared first, so RunUntil sees the value written by this tap rather than one left
            // from earlier.
            DJGameListener.mCallbackMsg = string.Empty;
            scene.game.Run("tap " + A + "panels/ChargeReward/chargeBtn");
            Assert.True(scene.game.RunUntil(() => DJGameListener.mCallbackMsg == "unpaid"));

            // A charge (cost 60) with the first-charge bonus unclaimed makes the reward claimable
            // and relabels the charge button.
            Attrib("\"charge_vip\":([\"cost\":60,\"fc_bonus\":0,]),", () => !Grey(R));
            Assert.Equal(L.ChargeReward_2, Text(A + "panels/ChargeReward/chargeBtn/Label"));
            // Page 1 of the bag has no slots, so a claim only shows the ChargeReward_1 message.
            // Once one slot frees at "0-1-0", the claim goes out, and Count shows the blocked tap
            // sent nothing.
            Attrib("\"page_size\":([\"1\":0,]),", () => ME.user.baggage.GetFreePos(1) == string.Empty);
            scene.game.Run("tap " + R);
            Assert.Equal(L.ChargeReward_1, Text("/新界面/Message(Clone)/Label"));
            Attrib("\"carry\":([]),\"page_size\":([\"1\":1,]),", () => ME.user.baggage.GetFreePos(1) == "0-1-0");
            scene.game.Run("tap " + R);
            Assert.True(Got("({\"CMD_FETCH_FIRST_CHARGE_BONUS\",})"));
            Assert.Equal(1, Count("({\"CMD_FETCH_FIRST_CHARGE_BONUS\""));
        }

        [Fact]
        public void CompensationIsClaimedUntilTheNoticeClearsIt()
        {
            Open();
            scene.game.Run("tap " + A + "menu/nextPage");
            Show("CompensationReward");
            TapItem("CompensationReward", 0);
            // The amount of 50 comes from the server's compensation notice and is formatted into
            // the info text.
            Assert.Equal(string.Format(L.CompensationReward_1, 50), Text(A + "Panel/InfoPanel(Clone)/text"));
            scene.game.Run("tap " + R);
            Assert.True(Got("({\"CMD_GET_GEM_COMPENSATE\",})"));
            // A notice with amount 0 clears the compensation: the reward greys and the tab's badge
            // disappears.
            server.SendLine("msg_notify_gem_compensate_info 0, \"\"");
            Assert.True(scene.game.RunUntil(() => Grey(R)));
            Assert.False(Shown(Tab("CompensationReward") + "/Hint"));
        }

        [Fact]
        public void CreditPackOpensThePickerAndBonusIsClaimedDirectly()
        {
            Open();
            Show("CreditReward");
            // 1200 points puts the player at rank 2 of the credit ranking, as the label shows.
            Assert.Equal("[df624d]我的积分：1200，可获得积分第二名礼包", Text(A + "panels/CreditReward/labelRank"));
            // The first claimable packet, rank 2, is selected: its picker starts at the rank-2 tier.
            scene.game.Run("tap " + R);
            Assert.Equal(L.CALC_CREDIT_REWARD_RANK2, Text(D + "tips"));
            scene.game.Run("tap " + D + "confirm");
            // Confirming with no row picked only warns; picking row 1 shows its reward, and
            // confirming then sends rank 2 with the picked row's value.
            Assert.Equal(L.RankRewardSelectWarn, Text("/新界面/Message(Clone)/Label"));
            GameObject.Find(D + "panel").transform.GetChild(1).gameObject.SendMessage("OnClick");
            Assert.Equal("[ffc75a]金币×600000", Text(D + "selectName"));
            scene.game.Run("tap " + D + "confirm");
            Assert.True(Got("({\"CMD_GET_SHOP_POINT_BONUS\",2,5,})"));
            scene.game.Wait(0.1f);
            Assert.False(Shown(D));

            // With only the c1000 packet left, the badge drops to 1. That packet has no picker, so
            // the tap sends id 4 with -1 at once.
            Attrib("\"user_shop_point_bonus\":([\"point\":1200,\"rank\":2,\"bonus\":([\"c1000\":1,]),]),",
                () => Text(Tab("CreditReward") + "/Hint/Num") == "1");
            scene.game.Run("tap " + R);
            Assert.True(Got("({\"CMD_GET_SHOP_POINT_BONUS\",4,-1,})"));
        }

        [Theory]
        [InlineData(0, "CMD_GET_SHOP_POINT_BONUS\",1,", "RANK1")]
        [InlineData(2, "CMD_GET_SHOP_POINT_BONUS\",3,", "RANK3")]
        [InlineData(3, "CMD_GET_SHOP_POINT_BONUS\",4,-1,", null)]
        [InlineData(4, "CMD_GET_SHOP_POINT_BONUS\",5,-1,", null)]
        [InlineData(5, "CMD_GET_SHOP_POINT_BONUS\",6,-1,", null)]
        public void CreditPacketsGoOutUnderTheirIds(int item, string command, string tip)
        {
            // Five packets are owned. List items 0, 2, 3, 4 and 5 go out as ids 1, 3, 4, 5 and 6.
            // The rank packets first open the picker, where row 0 is chosen; the others send -1
            // directly.
            Attrib("\"user_shop_point_bonus\":([\"rank\":1,\"bonus\":([\"rank1\":1,\"rank3\":1,\"c1000\":1,\"c500\":1,\"c100\":1,]),]),",
                () => ActivityM.GetCreditRewardCount() == 5);
            Open();
            Show("CreditReward");
            TapItem("CreditReward", item);
            scene.game.Run("tap " + R);
            if (tip != null)
            {
                Assert.Equal(L._("CALC_CREDIT_REWARD_" + tip), Text(D + "tips"));
                GameObject.Find(D + "panel").transform.GetChild(0).gameObject.SendMessage("OnClick");
                scene.game.Run("tap " + D + "confirm");
            }
            // Matched by prefix, because the value of the chosen picker row follows the id.
            Assert.True(scene.game.RunUntil(() => { lock (received) return received.Exists(r => r.StartsWith("({\"" + command)); }));
        }

        [Fact]
        public void CrystalGiftPreselectsTheFirstClaimableTierOnShow()
        {
            Open();
            Show("CrystalGift");
            // CrystalGift shows its countdown in its own label and empties the hub's shared time
            // label.
            Assert.StartsWith("[ffc75a]活动剩余时间：", Text(A + "panels/CrystalGift/label2"));
            Assert.Equal(string.Empty, Text(A + "time"));
            Assert.True(Grey(R));
            // Leaving and coming back re-runs the preselection on show, which picks tier 2, the
            // first claimable tier.
            Show("GemReward");
            Show("CrystalGift");
            Assert.Equal("[ffc75a]消费1000钻石\n[d9d9d9]精炼石×5", Text(A + "Panel/InfoPanel(Clone)/text"));
            scene.game.Run("tap " + R);
            Assert.True(Got("({\"CMD_FETCH_CRYSTAL_GIFT\",2,})"));
            // Once tier 2 is marked as taken, nothing is left to claim and the badge goes.
            Attrib("\"crystal_gift_bonus\":([2:0,]),", () => Grey(R));
            Assert.False(Shown(Tab("CrystalGift") + "/Hint"));
        }

        [Fact]
        public void GemRewardIsClaimedOnceChargedToday()
        {
            Open();
            Show("GemReward");
            Assert.True(Grey(R));
            // Charging today (the server's current time) makes the daily gem reward claimable and
            // gives the tab a badge of 1.
            Attrib("\"daily_charge\":" + Communicate.ServerTime + ",", () => !Grey(R));
            Assert.Equal("1", Text(Tab("GemReward") + "/Hint/Num"));
            scene.game.Run("tap " + R);
            Assert.True(Got("({\"CMD_FETCH_DAILY_CHARGE_BONUS\",1,})"));
            // Once today's bonus is recorded, the button greys, and the later tap does not send a
            // second claim.
            Attrib("\"daily_charge_bonus\":({" + Communicate.ServerTime + ",}),", () => Grey(R));
            scene.game.Run("tap " + R);
            scene.game.Wait(0.2f);
            Assert.Equal(1, Count("({\"CMD_FETCH_DAILY_CHARGE_BONUS\""));
        }

        [Fact]
        public void HolidayFeedbackClaimsAReachedTierAndRefusesAfterTheFinish()
        {
            // At VIP rank level 3, two of the four holiday tiers are reached.
            Attrib("\"charge_vip\":([\"rank_level\":3,]),", () => VipM.GetUserVipRankLevel() == 3);
            Open();
            Show("HolidayFeedback");
            Assert.Equal("[df624d]已达成2/4档", Text(A + "panels/HolidayFeedback/label3"));
            TapItem("HolidayFeedback", 1);
            scene.game.Run("tap " + R);
            Assert.True(Got("({\"CMD_FETCH_VIP_FEEDBACK\",2,})"));
            // With tier 2 claimed, only tier 1 is left, so the badge reads 1.
            Attrib("\"vip_feedback_bonus\":({2,}),", () => Grey(R));
            Assert.Equal("1", Text(Tab("HolidayFeedback") + "/Hint/Num"));

            TapItem("HolidayFeedback", 0);
            // The activity's end is moved 10 s before server time, so it reads as finished.
            // Claiming then only shows HolidayFeedback_11, and the count stays at one.
            server.SendLine("msg_notify_activity_time ([\"vip_feedback\":" + (Communicate.ServerTime - 10) + ",])");
            Assert.True(scene.game.RunUntil(() => Text(A + "panels/HolidayFeedback/label2") == L.HolidayFeedback_8));
            scene.game.Run("tap " + R);
            Assert.Equal(L.HolidayFeedback_11, Text("/新界面/Message(Clone)/Label"));
            Assert.Equal(1, Count("({\"CMD_FETCH_VIP_FEEDBACK\""));
        }

        [Theory]
        [InlineData(0, 0, false)]
        [InlineData(1, 1, false)]
        [InlineData(2, 2, true)]
        [InlineData(4, 3, true)]
        [InlineData(7, 4, true)]
        public void HolidayTierIsReachedAtItsVipOrAboveThePreviousTier(int vip, int badge, bool secondReached)
        {
            // Worked cases for each VIP level: 0 reaches no tier, 1 reaches one, 2 reaches two, 4
            // reaches three and 7 reaches all four. The badge counts the reached tiers, and the
            // second tier opens from VIP 2.
            Attrib("\"charge_vip\":([\"rank_level\":" + vip + ",]),", () => VipM.GetUserVipRankLevel() == vip);
            Open();
            Assert.Equal(badge > 0, Shown(Tab("HolidayFeedback") + "/Hint"));
            Assert.Equal(badge.ToString(), GameObject.Find(Tab("HolidayFeedback")).GetComponent<ActivityMenuHint>().num.text);
            Show("HolidayFeedback");
            TapItem("HolidayFeedback", 1);
            Assert.Equal(secondReached, !Grey(R));
        }

        [Fact]
        public void BindingPhoneOpensTheUrlAndClaimsOnceBound()
        {
            Open();
            scene.game.Run("tap " + A + "menu/nextPage");
            Show("BindingPhone");
            Assert.True(Got("({\"CMD_CHECK_MOBILE_AUTH\",})"));
            Assert.True(Grey(R));
            Assert.Equal(L.BindingPhone_7, Text(A + "panels/BindingPhone/bindBtn/Label"));
            // Tapping the bind button logs the OpenURL line that the Application stub writes,
            // which shows the bind URL was opened.
            Assert.Contains("Application.OpenURL http://127.0.0.1/bind_phone", Log(() => scene.game.Run("tap " + A + "panels/BindingPhone/bindBtn")));
            Attrib("\"mobile_auth\":1,", () => !Grey(R));
            Assert.Equal(L.BindingPhone_4, Text(A + "panels/BindingPhone/bindBtn/Label"));
            scene.game.Run("tap " + R);
            // After mobile_auth becomes 1 the reward unlocks, and the bind button's label changes.
            Assert.True(Got("({\"CMD_DO_MOBILE_AUTH_BONUS\",})"));
        }

        [Fact]
        public void CommentIsSentByTheRateButtonThenClaimed()
        {
            Open();
            scene.game.Run("tap " + A + "menu/nextPage");
            Show("IOSComment");
            Assert.True(Grey(R));
            scene.game.Run("tap " + A + "panels/IOSComment/commentBtn");
            // The rate button sends CMD_DO_COMMENT, and the claim sends the same command again, so
            // the test waits for a count of 2.
            Assert.True(Got("({\"CMD_DO_COMMENT\",})"));
            Attrib("\"comment_flag\":1,", () => !Grey(R));
            Assert.True(Grey(A + "panels/IOSComment/commentBtn"));
            scene.game.Run("tap " + R);
            Assert.True(scene.game.RunUntil(() => Count("({\"CMD_DO_COMMENT\"") == 2));
        }

        [Fact]
        public void ExchangeSendsATypedCodeAndStopsAtAnEmptyOne()
        {
            Open();
            scene.game.Run("tap " + A + "menu/nextPage");
            Show("ExchangeReward");
            Assert.True(Grey(R));
            // The hub's Reward button with nothing typed: the alert, and nothing is sent.
            ActivityUI.singleton.getReward();
            Assert.Equal(L.ExchangeReward_1, Text("/新界面/Message(Clone)/Label"));
            // The code is typed with surrounding spaces. The command sent carries "vip-2024"
            // without them, and the input is emptied afterwards.
            scene.game.Run("type " + A + "panels/ExchangeReward/input  vip-2024 ");
            Assert.False(Grey(R));
            scene.game.Run("tap " + R);
            Assert.True(Got("({\"CMD_INPUT_BILLING_CARD\",\"vip-2024\",0,})"));
            Assert.Equal(string.Empty, GameObject.Find(A + "panels/ExchangeReward/input").GetComponent<UIInput>().text);
            Assert.Equal(1, Count("({\"CMD_INPUT_BILLING_CARD\""));
        }
    }
}
