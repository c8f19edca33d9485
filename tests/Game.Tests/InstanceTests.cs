/*
 * Tests the instance stage panel, which is reached through the world map, along with sweeps, stage
 * rewards, the battle report, the alliance invasion screen and the scene markers. These run
 * against a stub server. The constructor resets static UI memory and logs in. Attrib pushes
 * attribute changes marked with a rising counter, and Got and Count inspect the commands the
 * server received. Textures and grey states are read from ExampleGame.Print's dump of the scene.
 * InstanceRuleTests then checks InstanceMapRound's rules with player data set directly and no
 * server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using Logic;
using Logic.LPC;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    public class InstanceTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the server is already up when
        /// login runs there.
        /// </summary>
        readonly GameServer.Server server = Scene.StartServer();
        readonly List<string> received = new List<string>();
        readonly Scene scene = new Scene();
        const string M = "/新界面/全屏界面挂载点/";
        const string P = M + "ui_InstancePanel2(Clone)/";
        const string I = P + "InfoPanel(Clone)/";
        const string R = M + "ui_ComfirmReport(Clone)/";
        /// <summary>
        /// Update counter for Attrib; it starts at 0 in each test instance.
        /// </summary>
        int t;

        public InstanceTests()
        {
            server.Received += s => { lock (received) received.Add(s); };
            // These statics remember the last stage, chapter and scene. Clearing them makes the
            // world map open on its overview and the panel pick its own stage.
            InstancePanel2.lastIndex = -1;
            WorldMapControl.lastInstance = string.Empty;
            InstanceM.lastInstanceName = string.Empty;
            SceneM.currScene = string.Empty;
            scene.game.Run("login hero");
            Assert.True(scene.game.RunUntil(() => ME.isInGame));
        }

        public void Dispose()
        {
            scene.Dispose();
            server.Stop();
        }

        static string Tile(int n) { return P + "Content/Panel/instances/" + n + "/"; }
        static string Sprite(string path) { return GameObject.Find(path).GetComponent<UISprite>().spriteName; }
        static string Print() { return ExampleGame.Print(); }
        bool Got(string cmd) { return scene.game.RunUntil(() => { lock (received) return received.Contains(cmd); }, 2f); }
        /// <summary>
        /// Counts commands by prefix, so sends with any arguments are counted.
        /// </summary>
        int Count(string prefix) { lock (received) return received.Count(r => r.StartsWith(prefix)); }

        // The server changes the player's attributes; t marks the update as arrived.
        void Attrib(string fields)
        {
            // t is raised before it is sent, so an earlier update, whose t is lower, cannot
            // satisfy this wait.
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([" + fields + "\"t\":" + ++t + ",])");
            Assert.True(scene.game.RunUntil(() => ME.user.QueryAttrib("t") == t));
        }

        // The example's load of the world map stands for the main screen's world-map button.
        void Open(string chapter)
        {
            // Once a chapter was opened, the world map opens it again by itself.
            bool reopens = WorldMapControl.lastInstance != string.Empty;
            scene.game.Run("load prefabs/WorldMap/ui_WorldMapUI " + M.TrimEnd('/'));
            if (!reopens) scene.game.Run("tap " + M + "ui_WorldMapUI(Clone)/WorldMapPanel/" + chapter);
            // The challenge button on the bar existing means the stage panel has been built.
            Assert.True(scene.game.RunUntil(() => GameObject.Find(I + "Panel/按钮(右->左)/1") != null));
        }

        void Select(int n)
        {
            scene.game.Run("tap " + Tile(n) + "background");
        }

        void AfterGuard()
        {
            // Waits until 5.5 s of real time have passed since start-up, covering the 5 s guard
            // with 0.5 s to spare. If that time has already passed, the argument is zero or
            // negative.
            scene.game.Wait(5.5f - Time.realtimeSinceStartup);
        }

        [Fact]
        public void TilesShowTheirStateAndSelectionFillsTheInfoBar()
        {
            Open("亚马逊峡谷");
            Assert.Equal("Lv.15", Text(Tile(5) + "level"));
            Assert.Equal("[ffc75a]巨石阵", Text(Tile(5) + "name"));
            Assert.Equal("奖励图标小", Sprite(Tile(5) + "flagPanel/flag"));
            Assert.Equal("攻击图标小", Sprite(Tile(6) + "flagPanel/flag"));
            // Tile 0 has no flag at all.
            Assert.Null(GameObject.Find(Tile(0) + "flagPanel"));
            // Tile 7 is locked, so it gets the black mask.
            Assert.Equal("黑色遮罩", Sprite(Tile(7) + "mask"));
            // All three progresses reached gives tag 3, pass and fast pass tag 2, none tag 0.
            string print = Print();
            Assert.Contains(Tile(0) + "tag texture:tag_3", print);
            Assert.Contains(Tile(5) + "tag texture:tag_2", print);
            Assert.Contains(Tile(6) + "tag texture:tag_0", print);

            // The panel opens on the last open stage.
            Assert.Equal("关卡选中遮罩", Sprite(Tile(6) + "mask"));
            Assert.Equal("亚马逊峡谷·亚马逊方塔  消耗体力：6", Text(P + "Top/Panel/title"));
            // The last open stage offers no sweep button.
            Assert.Null(GameObject.Find(I + "Panel/按钮(右->左)/2"));

            Select(5);
            Assert.Null(GameObject.Find(Tile(6) + "mask"));
            print = Print();
            Assert.Contains(I + "Panel/按钮(右->左)/0/icon texture:返回", print);
            Assert.Contains(I + "Panel/按钮(右->左)/1/icon texture:挑战", print);
            Assert.Contains(I + "Panel/按钮(右->左)/2/icon texture:扫荡", print);
            Assert.Contains(I + "Panel/按钮(右->左)/2/cost/icon texture:money", print);
            Assert.Contains(I + "Panel/按钮(右->左)/3/icon texture:领奖x2", print);
            // This stage's sweep costs 1500 money, and 15 sweeps are left today.
            Assert.Equal("1500", Text(I + "Panel/按钮(右->左)/2/cost/num"));
            Assert.Equal("\n岩石巨人守卫着巨石阵。\n[8e8e8e]扫荡一次消耗1500金币，今日还可扫荡15次\n\n[46bfb8]通关：[46bfb8]通关 [8e8e8e]金币+1500", Text(I + "text"));

            // AmazonCanyon's stages up to index 4 are never swept.
            Select(4);
            Assert.Contains(I + "Panel/按钮(右->左)/1/icon texture:挑战", Print());
            Assert.Null(GameObject.Find(I + "Panel/按钮(右->左)/2"));

            // A locked stage selects the last open one.
            Select(7);
            Assert.Equal("关卡选中遮罩", Sprite(Tile(6) + "mask"));
            Assert.Equal("黑色遮罩", Sprite(Tile(7) + "mask"));

            // Button 0 is Return, and it closes the panel.
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/0");
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find(P));
            // After Return the world map opens on its overview.
            scene.game.Run("load prefabs/WorldMap/ui_WorldMapUI " + M.TrimEnd('/'));
            scene.game.Wait(0.5f);
            Assert.NotNull(GameObject.Find(M + "ui_WorldMapUI(Clone)/WorldMapPanel/亚马逊峡谷"));
            Assert.Null(GameObject.Find(P));
        }

        [Fact]
        public void EnterChecksVigorAndConfirmsBeforeSending()
        {
            Open("亚马逊峡谷");
            // Without the wait, a tap this soon after start-up would fall inside the guard.
            AfterGuard();
            Attrib("\"vigor\":0,");
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/1");
            Assert.Contains("\"[d9d9d9]体力不足，无法进入。[b6ff83]体力会随时间恢复。\"", Print());

            // Inside another instance's room, leaving asks first.
            Attrib("\"vigor\":30,\"current_room\":([\"rno\":1101,]),");
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/1");
            // The dialog names room 1101 of the other instance.
            Assert.Equal("[d9d9d9]你正在峡谷入口[d9d9d9]中，确定离开吗？", Text("/Model/BoolDialog(Clone)/text"));
            scene.game.Run("tap /Model/BoolDialog(Clone)/cancel");

            // A teleport to another stage asks before it is given up; of two quick confirmations
            // the 5 s guard lets one through.
            Attrib("\"current_room\":([\"rno\":0,]),\"status\":([\"INSTANCE_TELEPORT\":1,]),\"condition\":([\"INSTANCE_TELEPORT\":([\"name\":\"瀑布\",]),]),");
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/1");
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/1");
            Assert.Equal("[d9d9d9]进入[b6ff83]亚马逊方塔[d9d9d9]，消耗[b6ff83]6[d9d9d9]点体力", Text("/Model/BoolDialog(Clone)/title"));
            Assert.Equal("[d9d9d9]你可以传送回瀑布[d9d9d9]，进入这里将放弃传送，确定吗？", Text("/Model/BoolDialog(Clone)/text"));
            // Nothing is sent before the dialog is confirmed.
            Assert.Equal(0, Count("({\"CMD_ENTER_INSTANCE\""));
            scene.game.Run("tap /Model/BoolDialog(Clone)/ok");
            scene.game.Wait(0.1f);
            scene.game.Run("tap /Model/BoolDialog(Clone)/ok");
            Assert.True(Got("({\"CMD_ENTER_INSTANCE\",\"亚马逊方塔\",})"));
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find(P));
            Assert.Null(GameObject.Find("/Model/BoolDialog(Clone)"));
            Assert.Equal(1, Count("({\"CMD_ENTER_INSTANCE\""));
            // Entering records the stage name for the next opening.
            Assert.Equal("亚马逊方塔", InstanceM.lastInstanceName);

            // The teleport's own stage shows Continue and teleports.
            Open("亚马逊峡谷");
            Select(4);
            Assert.Equal(4, InstancePanel2.lastIndex);
            Assert.Contains(I + "Panel/按钮(右->左)/1/icon texture:继续", Print());
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/1");
            Assert.True(Got("({\"CMD_INSTANCE_TELEPORT\",})"));
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find(P));
        }

        [Fact]
        public void AbyssFloorsOpenUpToTheReachedStep()
        {
            Attrib("\"abyss_step\":1,");
            scene.game.Run("load prefabs/WorldMap/ui_WorldMapUI " + M.TrimEnd('/'));
            // The map's back button closes it, so Open below starts from a fresh map and taps the
            // abyss chapter.
            scene.game.Run("tap " + M + "ui_WorldMapUI(Clone)/WorldMapPanel/4BottomRight/返回按钮");
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find(M + "ui_WorldMapUI(Clone)"));
            Open("深渊");
            Assert.Equal("Lv.20", Text(Tile(0) + "level"));
            // With abyss_step 1 only the first floor is open.
            Assert.Equal("黑色遮罩", Sprite(Tile(1) + "mask"));
            Assert.Equal("深渊", Text(P + "Top/Panel/title"));
            Assert.Equal("第一层的守卫并不强大。\n", Text(I + "text"));
            AfterGuard();
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/1");
            // The first floor is sent as 1.
            Assert.True(Got("({\"CMD_ENTER_TASK_INSTANCE\",\"abyss\",1,})"));
        }

        [Fact]
        public void SweepChecksRemainingVigorAndCostThenBlocksThePanel()
        {
            Open("亚马逊峡谷");
            Select(5);
            AfterGuard();
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/2");
            Assert.True(Got("({\"CMD_INSTANCE_MOP_UP\",\"巨石阵\",})"));
            // The forbidden overlay blocks the panel while the sweep runs.
            Assert.NotNull(GameObject.Find(P + "forbidden"));
            Assert.Contains(I + "Panel/按钮(右->左)/0 [grey]", Print());
            scene.game.Wait(1.2f);
            // After 1.2 s Return works again, but the challenge button stays grey.
            Assert.DoesNotContain(I + "Panel/按钮(右->左)/0 [grey]", Print());
            Assert.Contains(I + "Panel/按钮(右->左)/1 [grey]", Print());
            Assert.Equal(5, InstancePanel2.lastIndex);

            // The 21st sweep costs a gem; short of gems, of money or of vigor nothing is sent.
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/0");
            // 20 sweeps used puts the next one on gems, as SweepCostByTheNextRun shows; with no
            // gems it is refused.
            Attrib("\"ins_mop_up\":20,\"mop_up_times\":10,\"gem\":0,\"bind_gem\":0,");
            Open("亚马逊峡谷");
            Select(5);
            Assert.Contains(I + "Panel/按钮(右->左)/2/cost/icon texture:gem", Print());
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/2");
            Assert.Contains("\"钻石不足，无法扫荡\"", Print());
            // Back at 0 used, the next sweep costs 1500 money, more than the 100 set here.
            Attrib("\"ins_mop_up\":0,\"money\":100,");
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/2");
            Assert.Contains("\"金币不足，无法扫荡\"", Print());
            Attrib("\"vigor\":0,");
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/2");
            Assert.Contains("\"[d9d9d9]体力不足，无法扫荡。[b6ff83]体力会随时间恢复。\"", Print());

            // No sweeps left: the button is grey and takes no tap.
            Attrib("\"vigor\":30,\"money\":35000,\"mop_up_times\":0,\"ins_mop_up\":15,");
            Select(5);
            Assert.Contains(I + "Panel/按钮(右->左)/2 [grey]", Print());
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/2");
            // Only the first sweep of the test was ever sent.
            Assert.Equal(1, Count("({\"CMD_INSTANCE_MOP_UP\""));
        }

        [Fact]
        public void ActivitySweepOnAFestivalStage()
        {
            // The festival flag and its activity sweep counter open the festival chapter.
            Attrib("\"festival_type\":1,\"national_cp\":0,\"ac_mop_up\":([\"NationalDay\":1,]),");
            Open("国庆挑战");
            Assert.Equal("Lv.10", Text(Tile(0) + "level"));
            Assert.Equal("黑色遮罩", Sprite(Tile(1) + "mask"));
            Assert.Equal("国庆挑战一  消耗体力：8", Text(P + "Top/Panel/title"));
            // The activity sweep costs 5000 with none used yet.
            Assert.Equal("5000", Text(I + "Panel/按钮(右->左)/2/cost/num"));
            Assert.Equal("国庆期间开放的挑战。\n\n[46bfb8]通关：[8e8e8e]通关 [8e8e8e]国庆碎片+5", Text(I + "text"));
            AfterGuard();
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/2");
            Assert.True(Got("({\"CMD_ACTIVITY_INSTANCE_MOP_UP\",\"国庆挑战一\",})"));
        }

        [Fact]
        public void RewardsAreClaimedOneByOneAndNeedABagSlotForItems()
        {
            Open("亚马逊峡谷");
            Select(5);
            AfterGuard();
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/3");
            Assert.True(Got("({\"CMD_INSTANCE_BONUS\",\"巨石阵\",\"通关\",})"));

            // The server marks it claimed; the stage's buttons follow.
            Attrib("\"ins_bonus\":([\"16\":3,\"17\":1,]),");
            Select(5);
            Assert.Contains(I + "Panel/按钮(右->左)/3/icon texture:领奖x1", Print());
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/3");
            Assert.True(Got("({\"CMD_INSTANCE_BONUS\",\"巨石阵\",\"速通\",})"));

            // With the third reward claimable but page_size set to 0, there is no bag slot, so a
            // message appears instead of a command.
            Attrib("\"ins_bonus\":([\"16\":3,\"17\":3,\"18\":1,]),\"page_size\":([\"1\":0,]),");
            Select(5);
            scene.game.Run("tap " + I + "Panel/按钮(右->左)/3");
            Assert.Equal(L.InstanceMapRound_1, Text("/新界面/Message(Clone)/Label"));
            Assert.Equal(2, Count("({\"CMD_INSTANCE_BONUS\""));
        }

        [Fact]
        public void BattleReportShowsTheServersScore()
        {
            server.SendLine("MSG_INSTANCE_SCORE ([\"round\":5,\"lose\":2,\"opened\":6,\"total\":12,"
                + "\"combat\":([\"boss\":([\"ids\":({3002,}),\"win\":1,]),\"兽人小队\":([\"ids\":({3001,3002,}),\"win\":1,]),"
                + "\"逃兵\":([\"ids\":({3001,}),\"win\":0,]),\"normal\":([3001:4,9999:1,]),]),"
                + "\"attrib_bonus\":({([\"bonus_type\":\"money\",\"amount\":500,]),([\"bonus_type\":\"exp\",\"amount\":200,]),([\"bonus_type\":\"ac_ins_chip\",\"amount\":5,]),}),]), "
                + "([\"通关\":1,\"速通\":0,\"完美\":0,]), ([\"通关\":1,\"速通\":1,\"完美\":0,])");
            Assert.True(scene.game.RunUntil(() => ComfirmReport.instance != null));
            Engine.Frame();
            // The report fills in over time: on the first frame the map count still shows 0.
            Assert.Equal("0/10", Text(R + "maps"));
            Assert.Equal("蓝", Sprite(R + "grade/normal"));
            Assert.Equal("灰", Sprite(R + "grade/adv"));
            scene.game.Wait(1f);
            // After a second the round shows 7, not the 5 sent, next to 2 losses.
            Assert.Equal("7", Text(R + "round"));
            Assert.Equal("2", Text(R + "lose"));
            Assert.Equal("6/10", Text(R + "maps"));
            Assert.Equal("白", Sprite(R + "grade/adv"));
            Assert.Equal("灰", Sprite(R + "grade/perfect"));

            string print = Print();
            Assert.Contains(R + "boss/head texture:monstericon_3002", print);
            Assert.Equal("Unlit/Transparent Colored", GameObject.Find(R + "boss/head").GetComponent<UITexture>().shader.name);
            // The boss was beaten (win 1), so the cross over its head shows.
            Assert.NotNull(GameObject.Find(R + "boss/cross"));

            // Beaten teams first, then the normal monsters that have a name; blue and red in turn.
            EnemyTeam[] rows = GameObject.Find(R + "enemies").GetComponentsInChildren<EnemyTeam>();
            Assert.Equal(new[] { "[46bfb8]兽人小队", "[ffc75a]火焰狐" }, rows.Select(r => r.nameLabel.text));
            Assert.True(rows[0].blue.gameObject.activeSelf && rows[1].red.gameObject.activeSelf);
            Assert.Equal(2, rows[0].GetComponentsInChildren<UITexture>().Length);
            Assert.Equal("*4", rows[1].countLabel.text);
            // Rows are placed 15 apart on x.
            Assert.Equal(15f, rows[1].transform.localPosition.x - rows[0].transform.localPosition.x);

            // One row per bonus, the festival chip on top.
            InstanceMopBonusContent[] bonus = GameObject.Find(R + "bonus").GetComponentsInChildren<InstanceMopBonusContent>();
            Assert.Equal(new[] { "活动碎片+5", "金币+500", "经验+200" }, bonus.Select(b => b.label.text));
            // Bonus rows go down 50 apart.
            Assert.Equal(-50f, bonus[1].transform.localPosition.y - bonus[0].transform.localPosition.y);

            scene.game.Run("tap " + R + "confirm");
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find(R));
        }

        [Fact]
        public void ReportHidesTheCrossOfABossNotBeatenAndShowsNoBonusRowsWithoutBonus()
        {
            server.SendLine("MSG_INSTANCE_SCORE ([\"combat\":([\"boss\":([\"ids\":({3001,}),\"win\":0,]),]),]), ([\"通关\":1,\"速通\":1,\"完美\":0,]), ([\"通关\":1,\"速通\":1,\"完美\":1,])");
            Assert.True(scene.game.RunUntil(() => ComfirmReport.instance != null));
            scene.game.Wait(1f);
            // The boss's win is 0, so there is no cross; its head still shows.
            Assert.Null(GameObject.Find(R + "boss/cross"));
            Assert.Contains(R + "boss/head texture:monstericon_3001", Print());
            Assert.Empty(GameObject.Find(R + "bonus").GetComponentsInChildren<InstanceMopBonusContent>());
            Assert.Empty(GameObject.Find(R + "enemies").GetComponentsInChildren<EnemyTeam>());
            // Grades follow the second score mapping, in which all three are reached.
            Assert.Equal(new[] { "蓝", "白", "金" }, new[] { "normal", "adv", "perfect" }.Select(g => Sprite(R + "grade/" + g)));
        }

        [Fact]
        public void AllianceInvasionStagesAndTheAttackButton()
        {
            const string H = M + "ui_HumanInvade(Clone)/";
            HumanInvadeItem.selectedItem = null;
            // invade_step 1 opens stages up to the second, and invade_skip lists stage 2 as
            // skipped.
            Attrib("\"invade_step\":1,\"invade_skip\":({2,}),");
            scene.game.Run("load prefabs/HumanInvade/ui_HumanInvade " + M.TrimEnd('/'));
            HumanInvadeItem[] items = GameObject.Find(H + "steps").GetComponentsInChildren<HumanInvadeItem>();
            Assert.Equal(new[] { "LV.10", "LV.15", "LV.20" }, items.Select(i => i.level.text));
            Assert.Equal("[ffc75a]兽人先锋", items[0].instanceName.text);
            Assert.False(items[0].forkIcon.activeSelf);
            Assert.True(items[1].forkIcon.activeSelf);
            // The skipped stage keeps a fork icon and a dimmed icon.
            Assert.Equal(0.4f, items[1].icon.color.r);
            Assert.Equal("[a87c44]兽人酋长", items[2].instanceName.text);
            Assert.Equal("副本格子（置灰）", items[2].gridLeft.spriteName);
            Assert.True(GrayCtr.IsGray(items[2].icon.gameObject));

            // A grey stage takes no selection; each selection puts one attack button on the bar.
            items[2].background.SendMessage("OnClick");
            // Tapping the grey third stage leaves the selection null.
            Assert.Null(HumanInvadeItem.selectedItem);
            items[0].background.SendMessage("OnClick");
            items[1].background.SendMessage("OnClick");
            Assert.False(items[0].selectedIcon.gameObject.activeSelf);
            Assert.True(items[1].selectedIcon.gameObject.activeSelf);
            Assert.Contains(H + "InfoPanel(Clone)/Panel/按钮(右->左)/2/icon texture:挑战", Print());
            Assert.Null(GameObject.Find(H + "InfoPanel(Clone)/Panel/按钮(右->左)/3"));
            Assert.Equal("[ffc75a]兽人战团包围了同盟的哨塔。" + L.HumanInvadeItem_1 + L.HumanInvadeItem_2
                + "\n[ffc75a]击退奖励：1500金币\n[ffc75a]首次奖励：1500金币", Text(H + "InfoPanel(Clone)/text"));
            scene.game.Run("tap " + H + "InfoPanel(Clone)/Panel/按钮(右->左)/2");
            // With the second stage selected, the command carries 2.
            Assert.True(Got("({\"CMD_UPGRADE_CAMP_SKILL\",2,})"));
        }

        [Fact]
        public void MarkersGoOverThePlayersModelAndTheMonstersHead()
        {
            scene.game.Run("load prefabs/Instance/InstanceScene");
            // The flag attaches to the object named after the player's rid.
            GameObject model = new GameObject("u1001");
            GameObject flag = GameObject.Find("/新界面/InstanceScene(Clone)").transform.Find("ExploreFlag").gameObject;
            Assert.False(flag.activeSelf);
            InstanceExploreFlag.Show();
            Assert.Same(model.transform, flag.transform.parent);
            scene.game.Wait(0.5f);
            // After 0.5 s the flag sits about 2.4 above the model.
            Assert.InRange(flag.transform.localPosition.y, 2.35f, 2.45f);
            InstanceExploreFlag.Hide();
            Assert.False(flag.activeSelf);

            // The exclamation goes over the head bone; a monster without one is skipped. Its blank
            // animation has no length, so it is over at once.
            GameObject monster = new GameObject("monster");
            GameObject body = new GameObject("body");
            body.transform.parent = monster.transform;
            GameObject bone = new GameObject("Bone_effect_head");
            bone.transform.parent = body.transform;
            bone.transform.position = new Vector3(3f, 2f, 1f);
            InstanceExclamation.singleton.Show(new GameObject("slime"));
            // A monster without body/Bone_effect_head is skipped, and the mark stays at the
            // origin.
            Assert.Equal(Vector3.zero, InstanceExclamation.singleton.transform.position);
            InstanceExclamation.singleton.Show(monster);
            // The mark goes 0.2 above the head bone at (3, 2, 1).
            Assert.Equal(new Vector3(3f, 2.2f, 1f), InstanceExclamation.singleton.transform.position);
            Assert.True(InstanceExclamation.singleton.isFinished);
            Assert.False(InstanceExclamation.singleton.gameObject.activeSelf);
        }
    }

    /// <summary>The rules the stage tiles rest on, with the player's data set directly.</summary>
    public class InstanceRuleTests : IDisposable
    {
        readonly Scene scene = new Scene();

        public InstanceRuleTests()
        {
            // Starts with a player that has only a rid, and reads rounds from the AmazonCanyon
            // chapter.
            Player("");
            InstanceMapRound.instance = "AmazonCanyon";
        }

        public void Dispose()
        {
            scene.Dispose();
        }

        static void Player(string fields)
        {
            // Each call replaces the whole player. Fields must end in a comma to sit after the
            // rid.
            ME.user = new Property(LPCRestoreString.RestoreFromString("([\"rid\":\"u1\"," + fields + "])"));
        }

        [Theory]
        [InlineData("", false)]
        [InlineData("\"蛇形小径\":0,", true)]
        [InlineData("\"蛇形小径\":2,\"峡谷入口\":0,", false)]
        [InlineData("\"峡谷入口\":1,", true)]
        [InlineData("\"蛇形小径\":2,\"峡谷入口\":1,", true)]
        public void StageOpensByItsOwnCheckpointOrItsDependence(string checkpoints, bool open)
        {
            Player("\"checkpoints\":([" + checkpoints + "]),");
            Assert.Equal(open, new InstanceMapRound(false, 1, -1).EnterEnable);
        }

        [Fact]
        public void AbyssFloorOpensUpToTheReachedStep()
        {
            Player("\"abyss_step\":1,");
            // With abyss_step 1 the round built with 1 as last argument is open, and the one built
            // with 2 is closed.
            Assert.True(new InstanceMapRound(true, 0, 1).EnterEnable);
            Assert.False(new InstanceMapRound(true, 1, 2).EnterEnable);
            // Abyss floors report −1 remaining sweeps.
            Assert.Equal(-1, new InstanceMapRound(true, 0, 1).MopupRemain);
        }

        [Theory]
        [InlineData(0, 0, 15)]
        [InlineData(2, 5, 12)]
        [InlineData(0, 20, 0)]
        public void RemainingSweeps(int extra, int used, int remain)
        {
            Player("\"mop_up_times\":" + extra + ",\"ins_mop_up\":" + used + ",");
            Assert.Equal(remain, new InstanceMapRound(false, 5, -1).MopupRemain);
        }

        [Theory]
        [InlineData("ins_mop_up", 0, "money", 1500)]
        [InlineData("ins_mop_up", 20, "gem", 1)]
        [InlineData("ins_mop_up", 50, "money", 0)]
        [InlineData("activity_ins_mop_up", 0, "money", 5000)]
        [InlineData("activity_ins_mop_up", 4, "money", 5000)]
        [InlineData("activity_ins_mop_up", 5, "gem", 10)]
        [InlineData("activity_ins_mop_up", 8, "gem", 20)]
        [InlineData("activity_ins_mop_up", 10, "money", 0)]
        public void SweepCostByTheNextRun(string counter, int used, string type, int value)
        {
            Player("\"" + counter + "\":" + used + ",");
            InstanceMapRound round = new InstanceMapRound(false, 5, -1);
            LPCArray cost = counter == "ins_mop_up" ? round.MopupCost : round.AcMopupCost;
            Assert.Equal(type, cost[0].AsString);
            Assert.Equal(value, cost[1].AsInt);
        }

        [Theory]
        [InlineData(new[] { 1, 3, 0 }, 1, false)]
        [InlineData(new[] { 1, 1, 3 }, 2, false)]
        [InlineData(new[] { 3, 3, 3 }, 0, true)]
        [InlineData(new[] { 2, 0, 0 }, 0, false)]
        public void RoundBonusBitsOneClaimableTwoClaimed(int[] bits, int claimable, bool allClaimed)
        {
            InstanceMapRound round = new InstanceMapRound(false, 5, -1);
            int i = 0;
            // Writes the bits in key order; the rows give three values, one per key.
            foreach (int id in round.RoundBonusID.Keys.ToList()) round.RoundBonusID[id] = bits[i++];
            Assert.Equal(claimable > 0, round.CanRecvBouns());
            Assert.Equal(claimable, round.CanRecvBonusNum());
            Assert.Equal(allClaimed, round.HasRecvBonus());
            // The clear reward counts as reached when its claimable bit is set, that is, for 1 or
            // 3.
            Assert.Equal(bits[0] == 1 || bits[0] == 3, round.CheckStatus("通关", 1));
        }

        [Theory]
        [InlineData("national_chip", "national_chip", "奖励", "国庆碎片+5")]
        [InlineData("spring_chip", "national_chip", "奖励", "新春碎片+5")]
        [InlineData("ac_ins_chip", "national_chip", "奖励", "活动碎片+5")]
        [InlineData("weekend_chip", "national_chip", "奖励", "周末碎片+5")]
        [InlineData("christmas_chip", "christmas_chip", "奖励", "圣诞碎片+5")]
        [InlineData("money", "money", "奖励", "金币+5")]
        [InlineData("exp", "exp", "经验", "经验+5")]
        [InlineData("sp", "sp", "白魂", "白魂+5")]
        [InlineData("bsp", "bsp", "蓝魂", "5")]
        [InlineData("rep", "rep", "声望", "声望+5")]
        [InlineData("skill_point", "skill_point", "技能点+5", "")]
        [InlineData("embattle_num", "embattle_num", "上阵人数+5", "")]
        [InlineData("totem", "totem1", "武器图腾", "")]
        [InlineData("faith", "faith", "信仰", "信仰+5")]
        [InlineData("gem", "gem", "钻石", "钻石+5")]
        [InlineData("lineage_point", "lineage_point", "血统点", "血统点+5")]
        public void EachBonusTypeHasItsRow(string type, string icon, string title, string label)
        {
            GameObject go = new GameObject("row");
            // The row is built by hand: the icon sits on the row object, and each label has its
            // own object.
            InstanceMopBonusContent row = go.AddComponent<InstanceMopBonusContent>();
            row.icon = go.AddComponent<UITexture>();
            row.label = new GameObject("label").AddComponent<UILabel>();
            row.bonusName = new GameObject("name").AddComponent<UILabel>();
            row.SetBonus(LPCRestoreString.RestoreFromString("([\"bonus_type\":\"" + type + "\",\"amount\":5,\"pos\":\"1\",])").AsMapping);
            // The icon's texture is not necessarily set on return, so the test waits for it before
            // reading its name.
            Assert.True(scene.game.RunUntil(() => row.icon.mainTexture != null));
            Assert.Equal(icon, row.icon.mainTexture.name);
            Assert.Equal(title, row.bonusName.text);
            Assert.Equal(label, row.label.text);
        }
    }
}
