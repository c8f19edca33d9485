/*
 * Walks the newbie tutorial's 1800 stage against a local server seeded with a player at step 1800,
 * and also tests the guide arrow on its own. For each step the client sends
 * CMD_NEWBIE_CHANGE_STATE and the test answers with an attribute update, as Step does, so the
 * tutorial moves on only after that reply. The helpers tap a path and wait briefly, require a
 * guide arrow before tapping, or page through the dialogue box. Dispose resets the static scene,
 * world map and stage panel state, and unhooks the scene events that one test adds.
 */
using System;
using System.Collections.Generic;
using Logic;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    public class NewbieTests : IDisposable
    {
        /// <summary>
        /// Bar is a relative path; it is appended to the stage panel, bag or blacksmith path to
        /// reach that window's numbered buttons.
        /// </summary>
        const string H = "/新界面/全屏界面挂载点/", Bar = "InfoPanel(Clone)/Panel/按钮(右->左)/", Talk = "/新界面/NewbieStart_Menu(Clone)",
            WorldMap = "/新界面/主界面/Panel/WorldMap/世界地图", Map = H + "ui_WorldMapUI(Clone)/WorldMapPanel/",
            Panel = H + "ui_InstancePanel2(Clone)/", Bag = H + "ui_Baggage(Clone)/", Smith = "/新界面/ui_BlackSmith(Clone)/";
        readonly Scene scene = new Scene();
        readonly List<string> received = new List<string>();
        readonly List<string> scenes = new List<string>();
        GameServer.Server server;

        public void Dispose()
        {
            scene.Dispose();
            if (server != null) server.Stop();
            ME.isInGame = false;
            WorldMapControl.lastInstance = string.Empty;
            InstancePanel2.lastIndex = -1;
            SceneM.currScene = string.Empty;
            // Removing a handler that was never added does nothing, so these lines are safe to run
            // after every test.
            SceneM.eventLoaded -= OnLoaded;
            SceneM.eventUnload -= OnUnload;
        }

        void OnLoaded(string name) { scenes.Add("load " + name); }
        void OnUnload(string name) { scenes.Add("unload " + name); }

        /// <summary>Logs in as the player at step 1800; the server's update (if any) moves the player's state before the main city loads.</summary>
        void Enter(string update = null)
        {
            server = Scene.StartServer("tests/Game.Tests/data/newbie1800.lpc");
            server.Received += t => { lock (received) received.Add(t); };
            scene.game.Run("login hero");
            Assert.True(scene.game.RunUntil(() => ME.isInGame));
            // The test waits for the update to be applied before the main screen loads, so the
            // tutorial starts from the updated state.
            if (update != null) Update(update, () => ME.user.Query("newbie_step") != null && NewBie.Step != 1800);
            scene.game.Run("scene prefabs/MainMenu/MainScreen");
        }

        void Update(string dbase, Func<bool> done)
        {
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([" + dbase + "])");
            Assert.True(scene.game.RunUntil(done));
        }
        /// <summary>
        /// seconds limits how long the wait lasts; the default is 10 s.
        /// </summary>
        bool Got(string cmd, float seconds = 10f) { return scene.game.RunUntil(() => { lock (received) return received.Contains(cmd); }, seconds); }
        // The tutorial sends the step, the server answers it.
        void Step(int step, string more = "")
        {
            // The client's request must be seen before the server's answer is sent. The answer can
            // carry extra attributes through the more argument.
            Assert.True(Got("({\"CMD_NEWBIE_CHANGE_STATE\"," + step + ",})"));
            Update("\"newbie_step\":" + step + "," + more, () => NewBie.Step == step);
        }
        /// <summary>
        /// Returns null for an inactive path instead of reading a missing label, so RunUntil
        /// conditions can poll before the dialogue exists.
        /// </summary>
        static string Text(string path) { return Active(path) ? GameObject.Find(path).GetComponent<UILabel>().text : null; }
        static string Portrait()
        {
            Texture t = GameObject.Find(Talk + "/portrait").GetComponent<UITexture>().mainTexture;
            return t == null ? null : t.name;
        }
        /// <summary>
        /// The arrow lives in the Guide(Clone) under the target, so waiting for it proves the
        /// tutorial is pointing at this path.
        /// </summary>
        bool Arrow(string path) { return scene.game.RunUntil(() => Active(path + "/Guide(Clone)/arrow")); }
        void Tap(string path)
        {
            scene.game.Run("tap " + path);
            scene.game.Wait(0.1f);
        }
        void TapArrowed(string path)
        {
            Assert.True(Arrow(path), path);
            Tap(path);
            // Tapping the arrowed target must remove its guide.
            Assert.False(Active(path + "/Guide(Clone)"));
        }
        void TapThrough(int pages)
        {
            // Each page waits for the dialogue box before tapping it, and the method returns only
            // once the box is gone, so a wrong page count fails.
            for (int i = 0; i < pages; i++)
            {
                Assert.True(scene.game.RunUntil(() => Active(Talk)));
                Tap(Talk);
            }
            Assert.True(scene.game.RunUntil(() => !Active(Talk)));
        }

        [Fact]
        public void StageWalksFrom1800To2000ThroughTheScreens()
        {
            Enter();
            // 1800: the opening dialogue, the world map, the canyon, stage 6, quick clear, enter.
            Assert.True(scene.game.RunUntil(() => Text(Talk + "/text") == "勇士，欢迎回到主城！我是[e4751b]波洛[8e8e8e]，你在峡谷的事我都听说了。"));
            Assert.True(scene.game.RunUntil(() => Portrait() == "monstericon_31004"));
            Tap(Talk);
            Assert.Equal("冒险者", Text(Talk + "/name"));
            Assert.Equal("你好，波洛。", Text(Talk + "/text"));
            Assert.True(scene.game.RunUntil(() => Portrait() == "big_1"));
            // Six more pages end the opening dialogue, and the world-map button then carries the
            // arrow.
            TapThrough(6);
            TapArrowed(WorldMap);
            // NewbieModel appears and then goes away on its own between the world-map tap and the
            // canyon arrow.
            Assert.True(scene.game.RunUntil(() => Active("/新界面/NewbieModel(Clone)")));
            Assert.True(scene.game.RunUntil(() => !Active("/新界面/NewbieModel(Clone)")));
            TapArrowed(Map + "亚马逊峡谷");
            Assert.True(Arrow(Panel + "Top/Panel/N"));
            // Stage 6 already carries the 关卡选中遮罩 sprite before the player picks it.
            Assert.Equal("关卡选中遮罩", GameObject.Find(Panel + "Content/Panel/instances/6/mask").GetComponent<UISlicedSprite>().spriteName);
            Tap(Panel + "Top/Panel/N");
            // The stage panel takes an entry only 5 s after the game started.
            scene.game.Wait(5.5f - Time.realtimeSinceStartup);
            TapArrowed(Panel + Bar + "1");
            Assert.True(Got("({\"CMD_ENTER_INSTANCE\",\"亚马逊方塔\",})"));
            Assert.Equal(L.NewbieStep1800_10, Text("/新界面/Message(Clone)/Label"));
            Step(1810);
            // The list is cleared so later checks for CMD_ENTER_INSTANCE cannot match the request
            // already seen.
            lock (received) received.Clear();

            // 1810: the tower cleared, its chest claimed in the reopened panel, then the treasure tile and enter.
            Tap(WorldMap);
            Assert.True(scene.game.RunUntil(() => Active(Panel + Bar + "1")));
            // The tower is marked cleared with its chest at state 1, which lets button 3 claim it.
            // The arrow moves to Opition2 only after the server sets the chest to 3.
            Update("\"checkpoints/亚马逊方塔\":1,\"ins_bonus/19\":1,", () => InstanceM.isFinishMoor("亚马逊方塔"));
            Tap(Panel + "Content/Panel/instances/6/background");
            Tap(Panel + Bar + "3");
            Assert.True(Got("({\"CMD_INSTANCE_BONUS\",\"亚马逊方塔\",\"通关\",})"));
            scene.game.Wait(1.5f);
            Assert.False(Active(Panel + "Content/Panel/Opition2/Guide(Clone)"));
            Update("\"ins_bonus/19\":3,", () => InstancePanel2.instance.GetAllTreature());
            TapArrowed(Panel + "Content/Panel/Opition2");
            TapArrowed(Panel + Bar + "1");
            Assert.True(Got("({\"CMD_ENTER_INSTANCE\",\"亚马逊方塔\",})"));
            // Step 1900's answer also puts the player in room 1107 with the chapter checkpoint
            // set.
            Step(1900, "\"current_room\":([\"rno\":1107,]),\"chapter_cp\":\"亚马逊方塔\",");

            // 1900: to the world map and back to the main city, then the dialogue.
            TapArrowed(WorldMap);
            TapArrowed(Map + "4BottomRight/返回按钮");
            TapThrough(5);
            Step(1910);
            Step(1915);

            // 1915-1920: the bag, the weapon totem up to level 10, the weapon on the bag's second page.
            TapThrough(2);
            TapArrowed("/新界面/RightMenu/Panel/物品");
            TapArrowed(Bag + "Equip/Panel");
            Step(1920);
            TapArrowed(Bag + "Equip/Totem/weapon");
            TapArrowed(Bag + Bar + "1");
            // The first upgrade is answered with level 9 and the second with level 10. At level 10
            // the arrow moves on to the bag's first slot.
            Assert.True(Got("({\"CMD_UPGRADE_TOTEM\",\"0-0-0\",})"));
            Update("\"totem/0-0-0\":9,", () => BaggageTotemContainer.GetLevByEquipPos("0-0-0") == 9);
            TapArrowed(Bag + Bar + "1");
            Update("\"totem/0-0-0\":10,", () => BaggageTotemContainer.GetLevByEquipPos("0-0-0") == 10);
            TapArrowed(Bag + "Container/0");
            // Choosing the slot turns the bag to page 2 of 2 with w1 selected.
            Assert.Equal("2/2", Text(Bag + "Container/PageSwitch/page"));
            Assert.Equal("w1", BaggageUI.instance.bc.selected.rid);
            TapArrowed(Bag + Bar + "3");
            Step(1930);

            // 1930-1960: the enchant item 白狼利牙 and its upgrade, the blacksmith's and the bag's buttons 0, the last words.
            Assert.True(Arrow(Smith + "Enchant/grid/item(Clone)"));
            // The arrow points at an enchant item, and items[1] carries no NewbieArrow.
            Assert.Null(BlackSmithUI.singleton.panels[0].GetComponent<EnchantUI>().items[1].GetComponent<NewbieArrow>());
            Tap(Smith + "Enchant/grid/item(Clone)");
            TapArrowed(Smith + Bar + "1");
            // The enchant request names equipment w1 with id 3.
            Assert.True(Got("({\"CMD_BLACKSMITH_ACTION\",\"enchant\",([\"equipment_rid\":\"w1\",\"id\":3,]),})"));
            Step(1940);
            TapArrowed(Smith + Bar + "0");
            Step(1950);
            TapArrowed(Bag + Bar + "0");
            Step(1960);
            Assert.True(scene.game.RunUntil(() => Text(Talk + "/text") == "[e4751b]附魔完成了，去试试你的新武器吧！"));
            TapThrough(2);
            Assert.True(Got("({\"CMD_NEWBIE_CHANGE_STATE\",2000,})"));
        }

        [Fact]
        public void EnteringTheGameAndLeavingTheWorldMapLoadTheMainCity()
        {
            // currScene is cleared so the first load counts as a new one. The handlers are
            // attached before login so that every load and unload is recorded.
            SceneM.currScene = string.Empty;
            SceneM.eventLoaded += OnLoaded;
            SceneM.eventUnload += OnUnload;
            Enter("\"newbie_step\":2000,");
            Assert.Equal("Pathing", SceneM.CurrScene);
            Assert.Equal(new[] { "load Pathing" }, scenes);
            Tap(WorldMap);
            Assert.True(scene.game.RunUntil(() => Active(Map + "4BottomRight/返回按钮")));
            Tap(Map + "4BottomRight/返回按钮");
            // Leaving the world map unloads Pathing and then loads it again.
            Assert.Equal(new[] { "load Pathing", "unload Pathing", "load Pathing" }, scenes);
            Assert.True(scene.game.RunUntil(() => !Active(Map + "4BottomRight/返回按钮")));
        }

        [Theory]
        [InlineData("\"newbie_step\":1940,", 2000)]
        [InlineData("\"newbie_step\":1999,", 2000)]
        [InlineData("\"newbie_step\":1900,\"chapter_cp\":\"亚马逊方塔\",", 2000)]
        [InlineData("\"newbie_step\":1910,\"chapter_cp\":\"亚马逊方塔\",\"current_room\":([\"rno\":1107,]),", 1915)]
        [InlineData("\"newbie_step\":1810,\"current_room\":([\"rno\":1107,]),", 1900)]
        public void ASavedStepResumesWhereItBelongs(string saved, int next)
        {
            // A saved step resumes by sending the next step right away. 1940 and 1999 go to 2000,
            // and so does 1900 with only the chapter checkpoint. 1910 in room 1107 goes to 1915,
            // and 1810 in room 1107 goes to 1900.
            Enter(saved);
            Assert.True(Got("({\"CMD_NEWBIE_CHANGE_STATE\"," + next + ",})"));
            // Exactly one state change may be sent when a saved step resumes.
            lock (received) Assert.Single(received, r => r.StartsWith("({\"CMD_NEWBIE_CHANGE_STATE\""));
        }

        [Fact]
        public void ASavedStep1900InTheTreasureRoomGoesOnFromTheWorldMap()
        {
            // Outside room 980 the menu is hidden, the world-map button stays.
            Enter("\"newbie_step\":1900,\"chapter_cp\":\"亚马逊方塔\",\"current_room\":([\"rno\":1107,]),");
            TapArrowed(WorldMap);
            TapArrowed(Map + "4BottomRight/返回按钮");
            TapThrough(5);
            Assert.True(Got("({\"CMD_NEWBIE_CHANGE_STATE\",1910,})"));
        }

        [Fact]
        public void AStepBefore1800WaitsForTheStage()
        {
            Enter("\"newbie_step\":1500,");
            // The dialogue opens when the step reaches 1800 during the session, after the main
            // screen has already loaded.
            Update("\"newbie_step\":1800,", () => NewBie.Step == 1800);
            Assert.True(scene.game.RunUntil(() => Active(Talk)));
        }

        [Fact]
        public void ASavedStepInsideTheBagPartGoesOnAndAClosedBagSkipsItsButtons()
        {
            // Saved at 1930 with the totem already at 10, the walk goes from the dialogue to the
            // bag slot, skipping the equip panel and the totem part.
            Enter("\"newbie_step\":1930,\"totem/0-0-0\":10,");
            TapThrough(2);
            TapArrowed("/新界面/RightMenu/Panel/物品");
            TapArrowed(Bag + "Container/0");
            TapArrowed(Bag + Bar + "3");
            Assert.True(Arrow(Smith + "Enchant/grid/item(Clone)"));
            Tap(Smith + "Enchant/grid/item(Clone)");
            TapArrowed(Smith + Bar + "1");
            // The blacksmith and the bag close before 1940 comes back: no button 0 to arrow.
            Tap(Smith + Bar + "0");
            Tap(Bag + Bar + "0");
            Step(1940);
            Step(1950);
            Step(1960);
            TapThrough(2);
            Assert.True(Got("({\"CMD_NEWBIE_CHANGE_STATE\",2000,})"));
        }

        [Theory]
        [InlineData("\"newbie_step\":999,")]
        [InlineData("\"newbie_step\":2000,")]
        [InlineData("\"newbie_step\":1810,\"checkpoints/巨石阵\":0,")]
        public void StageRemovesItselfOutsideItsRangeOrWithoutTheCheckpoint(string saved)
        {
            // Steps 999 and 2000 are outside the stage's range, and 1810 with 巨石阵 at 0 lacks the
            // checkpoint. In every case NewbieStep1800 has left /新界面/Newbie within half a second.
            Enter(saved);
            scene.game.Wait(0.5f);
            Assert.Null(GameObject.Find("/新界面/Newbie").GetComponent<NewbieStep1800>());
        }

        [Fact]
        public void WithoutTheClassWeaponInTheBagTheStageSkipsTo2000()
        {
            // The bag holds w1 with class_id 44064 and a stack at 0-1-0. With this data the stage
            // sends 2000 as soon as the bag opens and puts no arrow on the equip panel.
            Enter("\"newbie_step\":1915,\"totem/0-0-0\":10,\"carry\":([\"0-0-0\":([\"rid\":\"w1\",\"class_id\":44064,\"equip_type\":1,]),\"0-1-0\":([\"rid\":\"i1\",\"class_id\":10001,\"amount\":5,]),]),");
            TapThrough(2);
            TapArrowed("/新界面/RightMenu/Panel/物品");
            Assert.True(Got("({\"CMD_NEWBIE_CHANGE_STATE\",2000,})"));
            Assert.False(Active(Bag + "Equip/Panel/Guide(Clone)"));
        }

        [Theory]
        [InlineData(GuideUI.DIRS.LeftUP, -330, 133, 180, 70)]
        [InlineData(GuideUI.DIRS.RightUp, -97, 133, 0, 70)]
        [InlineData(GuideUI.DIRS.LeftDown, -330, 83, 180, 0)]
        [InlineData(GuideUI.DIRS.RightDown, -97, 83, 0, 0)]
        public void ArrowSitsByItsDirection(GuideUI.DIRS dir, float x, float y, float turnY, float turnZ)
        {
            GameObject target = new GameObject("target");
            // The offset 40,-25,-100 positions the guide itself, while the direction positions and
            // turns the arrow. Left directions use x -330 and a 180° turn about Y, right
            // directions x -97; up directions use y 133 and 70° about Z, down directions y 83.
            NewbieArrow.SetNewArrow(target, new Vector3(40, -25, -100), dir);
            scene.game.Wait(0.05f);
            GuideUI guide = target.transform.Find("Guide(Clone)").GetComponent<GuideUI>();
            Assert.Equal(new Vector3(40, -25, -100), guide.transform.localPosition);
            Assert.Equal(new Vector3(x, y, 0), guide.arrow.transform.localPosition);
            // Unity's Quaternion == compares within a small tolerance, where Assert.Equal would
            // need exactly equal components.
            Assert.True(Quaternion.Euler(0, turnY, turnZ) == guide.arrow.transform.localRotation);
            Assert.True(Quaternion.Euler(0, turnY, turnZ) == guide.arrow1.transform.localRotation);
            Assert.Equal(0.4f, guide.black.alpha);
        }

        [Fact]
        public void ArrowPulsesEndlesslyAndATapOnTheTargetRunsTheCallback()
        {
            GameObject target = new GameObject("target");
            int taps = 0;
            // This overload is given no direction and uses LeftDown, as the next assert shows.
            NewbieArrow.SetNewArrow(target, Vector3.zero, true, delegate(GameObject sender) { taps++; });
            scene.game.Wait(0.3f);
            GuideUI guide = target.transform.Find("Guide(Clone)").GetComponent<GuideUI>();
            Assert.Equal(GuideUI.DIRS.LeftDown, guide.Dir);
            // The copies fade and grow, then the arrow comes back to full, then the next pulse.
            Assert.True(guide.arrow1.gameObject.activeSelf && guide.arrow1.alpha < 1 && guide.arrow1.transform.localScale.x > 44);
            // The main arrow sits at half alpha while its copy pulses.
            Assert.Equal(0.5f, guide.arrow.alpha);
            Assert.True(scene.game.RunUntil(() => !guide.arrow1.gameObject.activeSelf));
            Assert.True(scene.game.RunUntil(() => guide.arrow.alpha == 1));
            Assert.True(scene.game.RunUntil(() => guide.arrow1.gameObject.activeSelf));

            // Only the first OnClick counts, because the tap removes the guide and the callback
            // does not run again.
            target.SendMessage("OnClick");
            scene.game.Wait(0.05f);
            target.SendMessage("OnClick");
            Assert.Equal(1, taps);
            Assert.Null(target.transform.Find("Guide(Clone)"));

            NewbieArrow.SetNewArrow(target, Vector3.zero, false);
            scene.game.Wait(0.05f);
            // HideNewArrow removes both the guide and the NewbieArrow component from the target.
            NewbieArrow.HideNewArrow(target);
            scene.game.Wait(0.05f);
            Assert.Null(target.transform.Find("Guide(Clone)"));
            Assert.Null(target.GetComponent<NewbieArrow>());
        }
    }
}
