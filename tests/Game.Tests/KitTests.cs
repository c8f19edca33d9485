/*
 * Tests that drive the game's UI kit (the quit prompt, reward popups, the two-option select
 * dialog, the info panel, full-screen screens and resource downloads) through a Scene. The Scene's
 * game runs text commands such as "quit", "tap" and "key" and advances time with Wait and
 * RunUntil. The constructor installs a logged-in user, and Dispose resets the static flags that
 * tests change, so each test starts from the same state. Checks find cloned prefabs under fixed
 * hierarchy paths and read their labels with the statically imported Text, or search the text dump
 * from ExampleGame.Print.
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
    public class KitTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own Scene, and
        /// Dispose releases it.
        /// </summary>
        readonly Scene scene = new Scene();

        public KitTests()
        {
            // The user's dbase comes from LPC save text. The info-panel test later changes money
            // through this same dbase and expects the label to follow.
            ME.user = new Property(LPCRestoreString.RestoreFromString("([\"rid\":\"u1\",\"money\":100,\"gem\":7,\"bind_gem\":3,\"level\":12,])"));
            ME.isInGame = true;
        }

        public void Dispose()
        {
            // These are statics, so they outlive the test instance. The waiting-popup test sets
            // isWait and the current scene, and leaving them set would hide popups in later tests.
            RewardDialog.isWait = false;
            SceneM.currScene = string.Empty;
            ME.isInGame = false;
            scene.Dispose();
        }

        /// <summary>
        /// Shorthand for parsing LPC save text into the bonus lists that RewardDialog.ShowReward
        /// takes.
        /// </summary>
        static LPCValue Lpc(string s) { return LPCRestoreString.RestoreFromString(s); }

        [Fact]
        public void QuitAsksFirstAndEndsThroughExit()
        {
            // The quit command only opens a BoolDialog titled L.App_1. Escape and cancel dismiss
            // it without quitting, and only ok sets hasQuit.
            scene.game.Run("quit");
            Assert.False(Application.hasQuit);
            Assert.Equal(L.App_1, Text("/Model/BoolDialog(Clone)/title"));
            scene.game.Run("key Escape");
            // Gives the dialog's close a moment to finish before Find checks that it is gone.
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find("/Model/BoolDialog(Clone)"));
            scene.game.Run("quit");
            scene.game.Run("tap /Model/BoolDialog(Clone)/cancel");
            Assert.False(Application.hasQuit);
            scene.game.Run("quit");
            scene.game.Run("tap /Model/BoolDialog(Clone)/ok");
            Assert.True(Application.hasQuit);
        }

        [Fact]
        public void RewardPopupsCloseNewestFirstAndOnDisconnect()
        {
            // The title entry supplies the popup heading, and the money and gem entries become
            // colour-tagged lines in one detail text. A second ShowReward follows, so two popups
            // are open at once.
            RewardDialog.ShowReward(Lpc("({([\"bonus_type\":\"money\",\"amount\":500,]),([\"bonus_type\":\"gem\",\"amount\":20,]),([\"bonus_type\":\"title\",\"content\":\"任务奖励\",]),})"));
            scene.game.Wait(0.1f);
            RewardDialog.ShowReward(Lpc("({([\"bonus_type\":\"exp\",\"amount\":-3,]),})"));
            scene.game.Wait(0.1f);
            string print = ExampleGame.Print();
            Assert.Contains("\"任务奖励\"", print);
            Assert.Contains("\"[ffc75a]金币 +500\\n[ffc75a]钻石 +20\\n\"", print);
            Assert.Contains("texture:money", print);
            // The exp entry with amount -3 is listed by name only, with no count.
            Assert.Contains("\"[ffc75a]经验\\n\"", print);
            // A tap closes the newest popup (exp) and leaves the older money/gem popup in place.
            scene.game.Run("tap");
            scene.game.Wait(0.1f);
            print = ExampleGame.Print();
            Assert.DoesNotContain("经验", print);
            Assert.Contains("金币 +500", print);
            RewardDialog.ShowReward(Lpc("({([\"bonus_type\":\"sp\",\"amount\":1,]),})"));
            // Return closes the sp popup before it has been waited on, so its text never shows in
            // the dump. That leaves one popup counted.
            scene.game.Run("key Return");
            scene.game.Wait(0.1f);
            Assert.DoesNotContain("白魂", ExampleGame.Print());
            Assert.Equal(1, RewardDialog.counter);
            // A disconnect clears every remaining popup, bringing the counter to zero and removing
            // the dialog object.
            MsgM.OnDisconnect();
            scene.game.Wait(0.1f);
            Assert.Equal(0, RewardDialog.counter);
            Assert.Null(GameObject.Find("/Model/rewardDialog(Clone)"));
        }

        // While isWait is set, or during a fight, the popup stays hidden and a tap leaves it.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RewardPopupWaitsHiddenWhileIsWaitOrInCombat(bool wait)
        {
            // With true the test blocks through isWait; with false it blocks by making the current
            // scene "Combat". The tap while blocked does not discard the popup, because the panel
            // appears once both conditions are cleared.
            RewardDialog.isWait = wait;
            SceneM.currScene = wait ? string.Empty : "Combat";
            RewardDialog.ShowReward(Lpc("({([\"bonus_type\":\"money\",\"amount\":5,]),})"));
            scene.game.Run("tap");
            scene.game.Wait(0.2f);
            Assert.Null(GameObject.Find("/Model/rewardDialog(Clone)/rewardDialogPanel"));
            RewardDialog.isWait = false;
            SceneM.currScene = string.Empty;
            scene.game.Wait(0.1f);
            Assert.NotNull(GameObject.Find("/Model/rewardDialog(Clone)/rewardDialogPanel"));
        }

        [Theory]
        [InlineData("([\"bonus_type\":\"item\",\"class_id\":10001,\"amount\":3,])", "[d9d9d9]生命药水 x3\n", "potion_hp")]
        [InlineData("([\"bonus_type\":\"item\",\"class_id\":52600,\"lineage_id\":1,\"color\":3,])", "[ffc75a]龙之血统·血统之书\n", "lineage_book")]
        [InlineData("([\"bonus_type\":\"item\",\"class_id\":54507,\"skill_id\":101,\"skill_level\":3,])", "[46bfb8]技能书：烈焰斩（高级）\n", "book_fire")]
        [InlineData("([\"bonus_type\":\"item\",\"class_id\":54508,\"ex_skill_id\":2,])", "[ffc75a]神佑神技卷轴\n", "502")]
        [InlineData("([\"bonus_type\":\"pet\",\"class_id\":3002,\"color\":7,])", "[e4751b]传说宠物：岩石巨人\n", "monstericon_3002")]
        [InlineData("([\"bonus_type\":\"god\",\"rank\":2,])", "[ffc75a]神祇：智慧女神\n", "monstericon_9002")]
        [InlineData("([\"bonus_type\":\"totem\",\"pos\":\"3\",])", "[ffc75a]铠甲图腾\n", "totem3")]
        [InlineData("([\"bonus_type\":\"ac_ins_chip\",\"amount\":4,])", "活动碎片 +4\n", "national_chip")]
        [InlineData("([\"bonus_type\":\"suit\",\"id\":1,\"step\":2,])", "[ffc75a]烈焰战斧\n", "axe_3")]
        [InlineData("([\"bonus_type\":\"darkgolden\",\"id\":1,])", "[e4751b]暗金战甲\n", "armor_7")]
        [InlineData("([\"bonus_type\":\"money\",\"amount\":500,]),([\"bonus_type\":\"darkgolden\",\"id\":1,])", "[ffc75a]金币 +500\n[e4751b]暗金战甲\n", "money")]
        [InlineData("([\"bonus_type\":\"gsp\",\"amount\":0,\"color\":8,])", "[b6ff83]金魂\n", "gsp")]
        public void EachBonusTypeGivesItsTextAndIcon(string bonus, string detail, string icon)
        {
            // Each case is a single mapping (or, in one case, two) wrapped into the array form
            // that ShowReward reads. The detail label and the first item icon's texture name are
            // then compared.
            RewardDialog.ShowReward(Lpc("({" + bonus + ",})"));
            scene.game.Wait(0.1f);
            Assert.Equal(detail, Text("/Model/rewardDialog(Clone)/rewardDialogPanel/detail"));
            // Find returns the first item(Clone). In the money-plus-darkgolden case that is the
            // money icon, even though the detail text lists both lines.
            Assert.Equal(icon, GameObject.Find("/Model/rewardDialog(Clone)/rewardDialogPanel/items/item(Clone)/icon").GetComponent<UITexture>().mainTexture.name);
        }

        [Fact]
        public void RewardLayoutsForDescAndEnchase()
        {
            // A title plus a desc entry switches the panel to the L.RewardDIALOG_2 tip and fills
            // the desc label with the content text.
            RewardDialog.ShowReward(Lpc("({([\"bonus_type\":\"title\",\"content\":\"聚魂\",]),([\"bonus_type\":\"desc\",\"content\":\"说明\",]),([\"bonus_type\":\"money\",\"amount\":9,]),})"));
            scene.game.Wait(0.1f);
            Assert.Equal(L.RewardDIALOG_2, Text("/Model/rewardDialog(Clone)/rewardDialogPanel/tip"));
            Assert.Equal("说明", Text("/Model/rewardDialog(Clone)/rewardDialogPanel/desc"));
            // Closes this popup so that the later Finds see only the enchase popup.
            scene.game.Run("tap");
            scene.game.Wait(0.1f);
            // An enchase bonus uses the L.RewardDIALOG_3 tip and a two-line desc giving the slot
            // and the attribute.
            RewardDialog.ShowReward(Lpc("({([\"bonus_type\":\"enchase\",\"id\":1,]),})"));
            scene.game.Wait(0.1f);
            Assert.Equal(L.RewardDIALOG_3, Text("/Model/rewardDialog(Clone)/rewardDialogPanel/tip"));
            Assert.Equal("[ffc75a]镶嵌部位：武器\n[d9d9d9]属性：攻击 +50", Text("/Model/rewardDialog(Clone)/rewardDialogPanel/desc"));
            Assert.Equal("enchase_ruby", GameObject.Find("/Model/rewardDialog(Clone)/rewardDialogPanel/items/item(Clone)/icon").GetComponent<UITexture>().mainTexture.name);
        }

        GameObject ShowSelect(List<string> done)
        {
            // Option1 costs 50 with a gem texture and both flags set. Option2 costs 0 with no
            // texture and both flags cleared. Each option's callback records its own tag in done.
            SelectDialog.ShowDialog("选一个", () => done.Add("cancel"),
                "强化", "成功率高", 50, new Texture2D("gem"), "按钮1", true, true, () => done.Add("ok1"),
                "普通", "成功率低", 0, null, "按钮2", false, false, () => done.Add("ok2"));
            // The dialog loads asynchronously, so the helper runs until the tip exists. The extra
            // Wait lets the options finish filling in.
            Assert.True(scene.game.RunUntil(() => GameObject.Find("/Model/ui_SelectDialog(Clone)/tip") != null));
            scene.game.Wait(0.1f);
            return GameObject.Find("/Model/ui_SelectDialog(Clone)");
        }

        [Fact]
        public void SelectDialogShowsBothOptionsAndRunsTheChosen()
        {
            List<string> done = new List<string>();
            ShowSelect(done);
            const string d = "/Model/ui_SelectDialog(Clone)/";
            Assert.Equal("选一个", Text(d + "tip"));
            // A cost of 50 shows the number, a cost-type icon and the rebate mark. A cost of 0
            // instead shows the L.ScrollInfoPanel_1 text and no icon.
            Assert.Equal("50", Text(d + "option1/cost"));
            Assert.NotNull(GameObject.Find(d + "option1/costType"));
            Assert.NotNull(GameObject.Find(d + "option1/rebate"));
            Assert.Equal(L.ScrollInfoPanel_1, Text(d + "option2/cost"));
            Assert.Null(GameObject.Find(d + "option2/costType"));
            Assert.True(GrayCtr.IsGray(GameObject.Find(d + "option2")));
            Assert.False(GrayCtr.IsGray(GameObject.Find(d + "option1")));
            // Option2 is greyed, so tapping it runs nothing. Tapping option1 runs ok1 and then
            // closes the dialog.
            scene.game.Run("tap " + d + "option2/btn");
            Assert.Empty(done);
            scene.game.Run("tap " + d + "option1/btn");
            scene.game.Wait(0.1f);
            Assert.Equal(new[] { "ok1" }, done);
            Assert.Null(GameObject.Find("/Model/ui_SelectDialog(Clone)"));
        }

        [Fact]
        public void SelectDialogCloseAndEscapeRunTheCancel()
        {
            List<string> done = new List<string>();
            GameObject dialog = ShowSelect(done);
            // Escape and the close button each run the cancel callback, so it is recorded twice.
            // The test then destroys the dialog itself before opening the next one.
            scene.game.Run("key Escape");
            scene.game.Run("tap /Model/ui_SelectDialog(Clone)/close");
            Assert.Equal(new[] { "cancel", "cancel" }, done);
            UnityEngine.Object.Destroy(dialog);
            scene.game.Wait(0.1f);
            // This dialog has a null cancel callback and a cost of -1, which shows an empty cost
            // text. Escape still closes it.
            SelectDialog.ShowDialog("无取消", null, "a", "b", -1, null, "x", true, false, null, "c", "d", 1, null, "y", true, false, null);
            Assert.True(scene.game.RunUntil(() => GameObject.Find("/Model/ui_SelectDialog(Clone)/tip") != null));
            scene.game.Wait(0.1f);
            Assert.Equal(string.Empty, Text("/Model/ui_SelectDialog(Clone)/option1/cost"));
            scene.game.Run("key Escape");
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find("/Model/ui_SelectDialog(Clone)"));
        }

        [Fact]
        public void InfoBarButtonsCountersAndText()
        {
            GameObject go = GameObjectLoader.InstantiateLayer(ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel"), GameObject.Find("新界面").transform);
            ScrollInfoPanel info = go.GetComponent<ScrollInfoPanel>();
            List<int> clicked = new List<int>();
            // Six buttons fill the panel, and a seventh AddButton throws.
            for (int i = 0; i < 6; i++) info.AddButton(new Texture2D("兑换"), index => clicked.Add(index));
            Assert.Throws<Exception>(() => info.AddButton(null, null));
            // Buttons are laid right to left, 86 apart from x = 420. Button 5 therefore sits at
            // 420 - 430 = -10.
            Assert.Equal(420 - 5 * 86, info.GetButton(5).transform.localPosition.x);
            // Button 1 gets a priced cost with an icon, and button 2 gets the free text with no
            // icon. Button 3 is disabled, and button 4 no longer exists under its path.
            info.SetButtonCost(1, 250, new Texture2D("gem"));
            info.SetButtonShowFree(2);
            info.EnableButton(3, false);
            info.EnableButton(4, true, true);
            const string p = "/新界面/InfoPanel(Clone)/", b = p + "Panel/按钮(右->左)/";
            Assert.Equal("250", Text(b + "1/cost/num"));
            Assert.Equal(16, GameObject.Find(b + "1/cost").transform.localPosition.x);
            Assert.Equal(L.ScrollInfoPanel_1, Text(b + "2/cost/num"));
            Assert.Null(GameObject.Find(b + "2/cost/icon"));
            Assert.Null(GameObject.Find(b + "4"));
            // The disabled button 3 ignores the tap, so only index 1 reaches the callback.
            scene.game.Run("tap " + b + "3");
            scene.game.Run("tap " + b + "1");
            Assert.Equal(new[] { 1 }, clicked);
            info.ClearButton();
            Assert.Null(GameObject.Find(b + "1"));
            // A pooled button taken again with no callback drops its old one.
            info.AddButton(new Texture2D("装备"), null);
            scene.game.Run("tap " + b + "0");
            Assert.Equal(new[] { 1 }, clicked);
            info.ClearButton();
            // The callback receives the button's index, so tapping button 0 records 10 + 0.
            info.AddButton(new Texture2D("返回"), index => clicked.Add(10 + index));
            scene.game.Run("tap " + b + "0");
            Assert.Equal(new[] { 1, 10 }, clicked);
            Assert.False(GrayCtr.IsGray(info.GetButton(0)));

            // Three attribute slots are allowed, and a fourth AddAttribInfo throws. Slots are
            // named attrib0, attrib1 and so on, in the order they are added.
            info.AddAttribInfo("money", new Texture2D("money"));
            info.AddAttribInfo("gem", new Texture2D("gem"));
            info.AddAttribInfo("level", null);
            Assert.Throws<Exception>(() => info.AddAttribInfo("sp", null));
            // Changing money in the user's dbase updates the attrib0 label, which shows the new
            // value with the gold colour tag.
            ME.user.dbase.Set("money", LPCValueFactory.Create(250));
            Assert.Equal("[ffc75a]250", Text(p + "attrib0/num"));
            info.ClearAttrib();
            Assert.Null(GameObject.Find(p + "attrib0"));

            // Seven lines are given, but the text shows only the first five. ShowLastText then
            // scrolls so that the last five (三 to 七) are shown.
            info.UpdateText(new List<string> { "一", "二", "三", "四", "五", "六", "七" });
            scene.game.Wait(0.1f);
            Assert.Equal("一\n二\n三\n四\n五", Text(p + "text"));
            info.scrollText.ShowLastText();
            Assert.Equal("三\n四\n五\n六\n七", Text(p + "text"));
        }

        [Fact]
        public void FullScreenOpensUnderTheHardPointAndCloses()
        {
            // Open loads the prefab, and the callback attaches it under the full-screen hard
            // point. No Mask object is placed there.
            FullScreenUICtr.Open("prefabs/Bank/BankUI", prefab => FullScreenHardPoint.Attach(prefab));
            Assert.True(scene.game.RunUntil(() => GameObject.Find("/新界面/全屏界面挂载点/ui_BankUI(Clone)") != null));
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find("/新界面/全屏界面挂载点/Mask"));
            FullScreenUICtr.Close();
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find("/新界面/全屏界面挂载点/ui_BankUI(Clone)"));

            // Once the user's COMBAT status is set, Open shows nothing even after half a second.
            ME.user.dbase.Set("status/COMBAT", LPCValueFactory.Create(1));
            FullScreenUICtr.Open("prefabs/Bank/BankUI", prefab => FullScreenHardPoint.Attach(prefab));
            scene.game.Wait(0.5f);
            Assert.Null(GameObject.Find("/新界面/全屏界面挂载点/ui_BankUI(Clone)"));
        }

        [Fact]
        public void FailedDownloadCallsFailAndFailsAtOnceNextTime()
        {
            int fails = 0, loads = 0;
            // The resource does not exist, so only the fail callback runs, and that happens
            // asynchronously.
            ResourceCtr.DownLoad("prefabs/Nowhere/NoScreen", ob => loads++, ob => fails++, ResourceCtr.PRIORITY.HIGHT);
            Assert.True(scene.game.RunUntil(() => fails == 1));
            // A second request for the same path fails at once, with no waiting. The failure is
            // remembered regardless of priority.
            ResourceCtr.DownLoad("prefabs/Nowhere/NoScreen", ob => loads++, ob => fails++, ResourceCtr.PRIORITY.NORMAL);
            Assert.Equal(2, fails);
            // The bare folder path "prefabs/" also fails immediately. Across all three calls the
            // load callback never runs.
            ResourceCtr.DownLoad("prefabs/", ob => loads++, ob => fails++);
            Assert.Equal(3, fails);
            Assert.Equal(0, loads);
        }

        [Fact]
        public void NormalDownloadsStartThreeAtATime()
        {
            // Six normal-priority requests are queued, and after one Engine.Frame the NORMAL count
            // reports three.
            for (int i = 0; i < 6; i++) ResourceCtr.DownLoad("prefabs/Nowhere/Screen" + i, ob => { });
            Engine.Frame();
            Assert.Equal(3, ResourceCtr.GetCount(ResourceCtr.PRIORITY.NORMAL));
        }
    }
}
