/*
 * Drives the instance raffle wheel end to end against a local game server. Each test logs in,
 * feeds prize lists and spin results as server lines, taps the UI by scene path, and checks both
 * the widgets and the commands the client sends back. Incoming commands collect in a locked list:
 * Got waits on it and Count tallies it by prefix. The won list is shared state: Answer appends to
 * it, and SendList re-sends all ten prizes with those indexes selected. Open must come before any
 * spin; Spin taps and waits for the request before answering, while the auto tests wait with Got
 * themselves.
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
    public class RaffleTests : IDisposable
    {
        /// <summary>
        /// Field initializers run in textual order, so the server is listening before the Scene
        /// constructor resets the engine and builds the first scene.
        /// </summary>
        readonly GameServer.Server server = Scene.StartServer();
        /// <summary>
        /// Filled from the server's Received callback and read by the tests; every access locks the
        /// list itself.
        /// </summary>
        readonly List<string> received = new List<string>();
        readonly Scene scene = new Scene();
        const string H = "/新界面/全屏界面挂载点/";
        const string U = H + "ui_InstanceRaffleUI(Clone)/";
        const string Return = U + "InfoPanel(Clone)/Panel/按钮(右->左)/0";
        const string Sell = U + "InfoPanel(Clone)/Panel/按钮(右->左)/1";
        const string Set = H + "InstanceRaffleSettingUI/";
        /// <summary>
        /// Prefix of every spin request the client sends; a tapped spin puts 1 after it, the auto
        /// setting 0.
        /// </summary>
        const string Choose = "({\"CMD_GAMBLE_OPERATE\",\"choose\",";
        // White sword, money, gems, blue axe, exp, potions, a god's chip, sp, yellow armour, bound gems.
        static readonly string[] prizes = {
            "\"class_id\":20001,\"color\":1,\"is_equipment\":1,", "\"attrib\":\"money\",\"amount\":5000,", "\"attrib\":\"gem\",\"amount\":10,",
            "\"class_id\":20002,\"color\":2,\"is_equipment\":1,", "\"attrib\":\"exp\",\"amount\":800,", "\"class_id\":10001,\"amount\":3,",
            "\"attrib\":\"miracle_chip/1\",\"amount\":1,", "\"attrib\":\"sp\",\"amount\":200,", "\"class_id\":20003,\"color\":3,\"is_equipment\":1,",
            "\"attrib\":\"bind_gem\",\"amount\":5," };
        /// <summary>
        /// Indexes of prizes already given out. Answer appends here and SendList marks them
        /// selected, and tests preload it to begin with spins used, so three entries leave two of
        /// the five spins.
        /// </summary>
        readonly List<int> won = new List<int>();
        /// <summary>
        /// Stamp counter for Attrib: each update carries the next value so the test can tell when
        /// the client has applied it.
        /// </summary>
        int t;

        public RaffleTests()
        {
            // The lock matches Got and Count, which read the same list from the test's side.
            server.Received += s => { lock (received) received.Add(s); };
            // Clearing PlayerPrefs drops raffle settings kept by an earlier test, which would
            // otherwise start auto spins or auto sales.
            PlayerPrefs.DeleteAll();
            // An empty mapping makes Open(false) really start without prizes, whatever an earlier
            // test left in InstanceM.
            InstanceM.SetGambleList(LPCValueFactory.CreateMapping());
            SceneM.currScene = string.Empty;
            scene.game.Run("login hero");
            // Every test begins logged in; the assert fails the constructor if the hero never gets
            // into the game.
            Assert.True(scene.game.RunUntil(() => ME.isInGame));
        }

        public void Dispose()
        {
            // Scene first, then the server, then the statics that CostOfTheNextSpin and the return
            // theory change: gapp mode and the world_map entry.
            scene.Dispose();
            server.Stop();
            OptionM.gappMode = false;
            ME.dbase.Delete("world_map");
        }

        static string Sprite(string path) { return GameObject.Find(path).GetComponent<UISprite>().spriteName; }
        static string Texture(string path) { return GameObject.Find(path).GetComponent<UITexture>().mainTexture.name; }
        /// <summary>
        /// Polls until this exact command has been received, passing 3 as a second argument to
        /// RunUntil; the result feeds Assert.True.
        /// </summary>
        bool Got(string cmd) { return scene.game.RunUntil(() => { lock (received) return received.Contains(cmd); }, 3f); }
        /// <summary>
        /// Counts by prefix, so Count(Choose) counts spin requests whatever their argument.
        /// </summary>
        int Count(string prefix) { lock (received) return received.Count(r => r.StartsWith(prefix)); }

        void Attrib(string fields)
        {
            // Example: with t at 0 and fields "money":1000, the line ends in "t":1,]). The wait
            // below holds until the user's t reads 1, so the fields sent with it have arrived too.
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([" + fields + "\"t\":" + ++t + ",])");
            Assert.True(scene.game.RunUntil(() => ME.user.QueryAttrib("t") == t));
        }

        // MSG_GAMBLE_LIST: the ten prizes, those won so far selected.
        void SendList()
        {
            // Each prize becomes an LPC mapping inside an array. With won holding 8, the ninth
            // entry gets "selected":1 before its closing bracket, and unwon prizes go out
            // unchanged.
            server.SendLine("MSG_GAMBLE_LIST ({" + string.Concat(prizes.Select((p, i) => "([" + p + (won.Contains(i) ? "\"selected\":1," : "") + "]),")) + "})");
        }

        // After a dungeon the server sends the prizes and sets LOTTERY; the main screen's poller opens the wheel.
        void Open(bool withList = true)
        {
            // Open(false) leaves the client with no prize list, the waiting state that
            // LotteryOpensTheWheelWhichWaitsForItsPrizes checks.
            if (withList)
            {
                SendList();
                // Waiting for the list to land in InstanceM keeps the wheel from opening before
                // its prizes exist.
                Assert.True(scene.game.RunUntil(() => InstanceM.GetGambleList().AsMapping.Count > 0));
            }
            scene.game.Run("scene prefabs/MainMenu/MainScreen");
            // The main screen reacts to the LOTTERY status; the raffle button appearing proves the
            // wheel opened.
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([\"status\":([\"LOTTERY\":1,]),])");
            Assert.True(scene.game.RunUntil(() => Active(U + "raffleBtn")));
            // Until 5 s after the start the wheel takes no tap, as after a spin request.
            scene.game.Wait(Math.Max(0.1f, 5.5f - Time.realtimeSinceStartup));
        }

        // The server's answer to a spin: an equipment prize goes into the bag, the prize is marked, the wheel turns to it.
        void Answer(int i)
        {
            // Recorded first, so SendList two steps on marks this prize selected.
            won.Add(i);
            string rid = string.Empty;
            // Only equipment prizes get a bag entry and a rid. For i = 8 that is carry/0-1-18
            // holding rid r8, and the result line ends with , "r8"; the money prize sends just
            // "choose", 1.
            if (prizes[i].Contains("is_equipment"))
            {
                rid = ", \"r" + i + "\"";
                Attrib("\"carry/0-1-" + (10 + i) + "\":([\"rid\":\"r" + i + "\",\"equip_type\":1," + prizes[i] + "]),");
            }
            SendList();
            server.SendLine("MSG_GAMBLE_OPERATE_RESULT \"choose\", " + i + rid);
            // The mask on the selected slot appearing shows the wheel has settled on the prize.
            Assert.True(scene.game.RunUntil(() => Active(U + "circle/selected/mask")));
        }

        void Spin(int i)
        {
            // The count is taken before the tap, so the wait below sees a new request even after
            // earlier spins.
            int n = Count(Choose);
            scene.game.Run("tap " + U + "raffleBtn");
            Assert.True(scene.game.RunUntil(() => Count(Choose) > n));
            Answer(i);
        }

        [Fact]
        public void LotteryOpensTheWheelWhichWaitsForItsPrizes()
        {
            // No list is sent, so the wheel must show its waiting label and query the server
            // itself.
            Open(false);
            Assert.StartsWith("正在等待服务器", Text(U + "waiting/label"));
            Assert.True(Got("({\"CMD_QUERY_GAMBLE_INFO\",})"));
            // It asks again about every 3 s.
            scene.game.Wait(3.5f);
            // One query at opening and one repeat within 3.5 s make two.
            Assert.Equal(2, Count("({\"CMD_QUERY_GAMBLE_INFO\""));

            SendList();
            Assert.True(scene.game.RunUntil(() => !Active(U + "waiting")));
            // The icons download three at a time.
            Assert.True(scene.game.RunUntil(() => !ResourceCtr.IsDowning()));
            // Slot 0 is the white sword; slot 9 holds the bound gems, which show the gem icon with
            // their amount of 5.
            Assert.Equal("sword_2", Texture(U + "circle/0/icon"));
            Assert.Equal("gem", Texture(U + "circle/9/icon"));
            Assert.Equal("5", Text(U + "circle/9/count"));
            // Five spins remain while nothing is won.
            Assert.Equal("剩余次数：5", Text(U + "times"));
        }

        [Fact]
        public void SpinTurnsTheWheelToItsPrize()
        {
            Open();
            // The first spin is free: the free marker shows, and per CostOfTheNextSpin the cost
            // label is empty.
            Assert.True(Active(U + "free"));
            // The 5 s guard lets one of two quick taps through.
            scene.game.Run("tap " + U + "raffleBtn");
            scene.game.Run("tap " + U + "raffleBtn");
            Assert.True(Got(Choose + "1,})"));
            scene.game.Wait(0.5f);
            // Half a second after both taps, only one request has gone out.
            Assert.Equal(1, Count(Choose));

            // Prize 8 is the yellow armour, an equipment prize, so the sell button shows; four
            // spins remain and the next costs 500.
            Answer(8);
            Assert.Equal("armor_7", Texture(U + "circle/selected/icon"));
            Assert.Equal("空70", Sprite(U + "circle/8/frame"));
            Assert.Equal("armor_7", Texture(U + "temp/0/icon"));
            Assert.Equal("[ffc75a]暗金战甲", Text(U + "InfoPanel(Clone)/text"));
            Assert.True(Active(Sell));
            Assert.Equal("再抽一次", Text(U + "raffleBtn/tag"));
            Assert.Equal("剩余次数：4", Text(U + "times"));
            Assert.Equal("500", Text(U + "cost"));
            // A big prize: its sound, then its effect once the icon has grown.
            Assert.Equal("ef_big_prize", ((AudioSource)typeof(SoundPlay).GetField("music", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).clip.name);
            Assert.True(scene.game.RunUntil(() => EffectHintTool.Get(GameObject.Find(U + "circle/selected")).effectOb.name.Contains("ef_ui_040b")));

            // Money is not equipment, so it lands in temp/1 and the sell button hides; the third
            // spin then costs 2000.
            Spin(1);
            Assert.Equal("money", Texture(U + "temp/1/icon"));
            Assert.Equal("5000", Text(U + "temp/1/count"));
            Assert.False(Active(Sell));
            Assert.Equal("2000", Text(U + "cost"));
        }

        [Fact]
        public void SellingAnEquipmentPrizeAsksForBetterColours()
        {
            Open();
            Spin(8);
            scene.game.Run("tap " + Sell);
            // Yellow equipment asks for confirmation before it is sold.
            Assert.Equal("[ffc75a]暗金战甲[d9d9d9]品质不错，确定出售吗？", Text("/Model/BoolDialog(Clone)/title"));
            scene.game.Run("tap /Model/BoolDialog(Clone)/cancel");
            // Two asks confirmed: the second finds the prize sold and sends nothing.
            scene.game.Run("tap " + Sell);
            scene.game.Run("tap " + Sell);
            scene.game.Run("tap /Model/BoolDialog(Clone)/ok");
            Assert.DoesNotContain("Exception", Log(() => scene.game.Run("tap /Model/BoolDialog(Clone)/ok")));
            Assert.True(Got("({\"CMD_SELL_PROPERTY\",\"r8\",1,})"));
            // Only one sale command goes out for r8, despite the two confirmations.
            Assert.Equal(1, Count("({\"CMD_SELL_PROPERTY\""));
            // Once sold, the wheel's selected slot turns into money, 3000 for this armour.
            Assert.Equal("money", Texture(U + "circle/selected/icon"));
            Assert.Equal("3000", Text(U + "circle/selected/count"));
            Assert.False(Active(Sell));

            // A blue prize, chosen in the temporary row, sells at once and shows as money on the wheel too.
            Spin(3);
            scene.game.Run("tap " + U + "temp/1");
            scene.game.Run("tap " + Sell);
            Assert.True(Got("({\"CMD_SELL_PROPERTY\",\"r3\",1,})"));
            // The blue sale shows as 1500 in both the temporary row and the wheel.
            Assert.Equal("1500", Text(U + "temp/1/count"));
            Assert.Equal("1500", Text(U + "circle/selected/count"));
        }

        [Fact]
        public void SettingsAreTickedAndKept()
        {
            Open();
            scene.game.Run("tap " + U + "setting");
            // The test waits for row 7's box before reading the settings rows.
            Assert.True(scene.game.RunUntil(() => Active(Set + "7/box")));
            scene.game.Wait(0.1f);
            // While the settings screen is open, the wheel's spin button is gone.
            Assert.False(Active(U + "raffleBtn"));
            Assert.Equal("[ffc75a]自动出售白色装备", Text(Set + "0/content"));
            Assert.Equal("[ffc75a]自动出售蓝色装备", Text(Set + "1/content"));
            Assert.Equal("自动抽奖2次，花费500金币", Text(Set + "2/content"));
            Assert.Equal("自动抽奖4次，花费15钻石", Text(Set + "4/content"));

            // The spin counts exclude each other, the sales don't.
            foreach (string row in new[] { "0", "1", "2", "3", "1" }) scene.game.Run("tap " + Set + row + "/box");
            // Taps on rows 0, 1, 2, 3, 1: row 0 stays ticked, row 1 is ticked and then unticked,
            // and ticking row 3 clears row 2. That leaves sales {0} and spin setting 3.
            Assert.True(Active(Set + "0/box/tick"));
            Assert.False(Active(Set + "1/box/tick"));
            Assert.False(Active(Set + "2/box/tick"));
            Assert.True(Active(Set + "3/box/tick"));
            scene.game.Run("tap " + Set + "return");
            Assert.True(Active(U + "raffleBtn"));
            Assert.False(Active(Set + "return"));
            // The choice outlives the screen: one sale colour, index 0, and spin setting 3.
            Assert.Equal(new List<int> { 0 }, InstanceRaffleSetting.GetCurSellSetting());
            Assert.Equal(3, InstanceRaffleSetting.GetCurGambleSetting());

            // Opened again, the screen shows what was kept.
            scene.game.Run("tap " + U + "setting");
            // Reopened, the tick comes back from the kept setting.
            Assert.True(Active(Set + "3/box/tick"));
        }

        [Fact]
        public void AutoSettingSpinsByItselfAndSellsWhite()
        {
            // The setting keys are written before Open, so the wheel starts with white auto-sale
            // and spin setting 3 already on.
            PlayerPrefs.SetInt("InstanceRaffleSetting_0", 1);
            PlayerPrefs.SetInt("InstanceRaffleSetting_3", 1);
            Open();
            // With setting 3 on, the cost label reads 2000 before any spin, unlike the empty label
            // of a plain first spin.
            Assert.Equal("2000", Text(U + "cost"));
            // The wheel spins by itself, with 0 as the argument and no tap.
            Assert.True(Got(Choose + "0,})"));
            Answer(0);
            // Prize 0 is the white sword, so it is sold automatically.
            Assert.True(Got("({\"CMD_SELL_PROPERTY\",\"r0\",1,})"));
            // The next spin waits for the sale to finish.
            scene.game.Wait(2);
            // Two seconds later there is still only one spin request: the next one waits while r0
            // is in the bag.
            Assert.Equal(1, Count(Choose));
            // Removing r0 releases the second spin.
            server.SendLine("MSG_PROPERTY_VANISHED \"r0\"");
            Assert.True(scene.game.RunUntil(() => Count(Choose) == 2));
            // The sold prize has left the bag.
            Assert.Null(ME.user.Query("carry/0-1-10"));
            // Prize 3 is blue, which a white-only sale leaves alone, so the third spin follows
            // without waiting on a sale.
            Answer(3);
            Assert.True(scene.game.RunUntil(() => Count(Choose) == 3));
            Answer(5);
            // Seven quiet seconds show that setting 3 stops after three spins, with one sale among
            // them and two spins left.
            scene.game.Wait(7);
            Assert.Equal(3, Count(Choose));
            Assert.Equal(1, Count("({\"CMD_SELL_PROPERTY\""));
            Assert.Equal("剩余次数：2", Text(U + "times"));
        }

        [Theory]
        [InlineData(2000, null, "ui_WorldMapUI(Clone)")]
        [InlineData(1900, null, null)]
        [InlineData(2000, "prefabs/Bank/BankUI", "ui_BankUI(Clone)")]
        public void ReturnConfirmsUnusedSpinsThenFinishes(int step, string standalone, string opened)
        {
            // The newbie step and an optional world_map entry decide where the game goes once the
            // wheel closes. Step 2000 opens the world map, 1900 stays in the Pathing scene, and a
            // world_map prefab path opens that screen instead.
            Attrib("\"newbie_step\":" + step + ",");
            if (standalone != null) ME.dbase.Set("world_map", LPCValueFactory.Create(standalone));
            Open();
            scene.game.Run("tap " + Return);
            // With spins unused and nothing won, Return asks before giving them up.
            Assert.Equal("还有宝箱未开启，确定放弃吗？", Text("/Model/BoolDialog(Clone)/title"));
            scene.game.Run("tap /Model/BoolDialog(Clone)/ok");
            Assert.True(Got("({\"CMD_GAMBLE_OPERATE\",\"finish\",0,})"));
            // Clearing LOTTERY closes the wheel after the finish command.
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([\"status\":([\"LOTTERY\":0,]),])");
            if (opened != null)
            {
                Assert.True(scene.game.RunUntil(() => Active(H + opened)));
            }
            else
            {
                // Waiting a second shows that no world map comes up at a low step.
                scene.game.Wait(1);
                Assert.Equal("Pathing", SceneM.currScene);
                Assert.False(Active(H + "ui_WorldMapUI(Clone)"));
            }
            Assert.False(Active(U));
        }

        [Fact]
        public void ReturnAfterASpinGoesStraightBack()
        {
            Open();
            Spin(1);
            scene.game.Run("tap " + Return);
            Assert.True(Got("({\"CMD_GAMBLE_OPERATE\",\"finish\",0,})"));
            // Once a spin has been used, Return finishes without the confirmation dialog.
            Assert.False(Active("/Model/BoolDialog(Clone)"));
        }

        [Fact]
        public void SlotsShowTheirPrizeAndATapTellsIt()
        {
            Open();
            // The white sword has no colour frame, while the blue and yellow prizes show theirs.
            // The sword's count is empty, and stacked prizes show their amount.
            Assert.False(Active(U + "circle/0/color"));
            Assert.Equal("图标（蓝）", Sprite(U + "circle/3/color"));
            Assert.Equal("图标（黄）", Sprite(U + "circle/8/color"));
            Assert.Equal("", Text(U + "circle/0/count"));
            Assert.Equal("5000", Text(U + "circle/1/count"));
            Assert.Equal("3", Text(U + "circle/5/count"));

            scene.game.Run("tap " + U + "circle/6");
            // Tapping a slot fills the info panel and moves the mask to that slot; the chip text
            // also shows how many are owned.
            Assert.Equal("[ffc75a]战神碎片\n[ffc75a]已拥有：0/10", Text(U + "InfoPanel(Clone)/text"));
            Assert.True(Active(U + "circle/6/mask"));
            scene.game.Run("tap " + U + "circle/1");
            Assert.Equal("金币", Text(U + "InfoPanel(Clone)/text"));
            Assert.False(Active(U + "circle/6/mask"));
            scene.game.Run("tap " + U + "circle/5");
            Assert.Equal("[d9d9d9]生命药水", Text(U + "InfoPanel(Clone)/text"));
        }

        [Theory]
        [InlineData(3, 2000, 5)]
        [InlineData(0, 2000, 2)]
        [InlineData(3, 380, 1)]
        public void TemporarySlotsLockPastTheSpinsAndFillInOrder(int gamble, int step, int open)
        {
            // instance_gamble and newbie_step set how many temporary slots open: five with gamble
            // 3 and step 2000, two with gamble 0, and one at step 380.
            Attrib("\"instance_gamble\":" + gamble + ",\"newbie_step\":" + step + ",");
            Open();
            // The last open slot shows a plain frame, and the slot after it a lock.
            Assert.Equal("方形框70", Sprite(U + "temp/" + (open - 1) + "/frame"));
            Assert.Equal("方形锁70", Sprite(U + "temp/" + open + "/frame"));
            Spin(4);
            // Won prizes fill the temporary row from slot 0 on, so exp lands in 0 and sp in 1.
            Assert.Equal("exp", Texture(U + "temp/0/icon"));
            // A second spin is tried only when a second slot is open.
            if (open > 1)
            {
                Spin(7);
                Assert.Equal("sp", Texture(U + "temp/1/icon"));
            }
        }

        [Theory]
        [InlineData(0, false, "", null)]
        [InlineData(1, false, "500", "smallGoldenMoney")]
        [InlineData(2, false, "2000", "smallGoldenMoney")]
        [InlineData(3, false, "15", "蓝钻")]
        [InlineData(3, true, "150000", "smallGoldenMoney")]
        public void CostOfTheNextSpin(int used, bool gapp, string cost, string icon)
        {
            OptionM.gappMode = gapp;
            // Preloaded wins count as used spins. With 0 used the spin is free with an empty cost;
            // 1 costs 500 and 2 cost 2000 gold; 3 cost 15 gems, or 150000 gold in gapp mode.
            won.AddRange(Enumerable.Range(0, used));
            Open();
            Assert.Equal(cost, Text(U + "cost"));
            // The free marker shows exactly when no currency icon is expected.
            Assert.Equal(icon == null, Active(U + "free"));
            if (icon != null) Assert.Equal(icon, Sprite(U + "moneyIcon"));
        }

        [Theory]
        [InlineData("", 5, "没有剩余的抽奖次数了")]
        [InlineData("\"page_size\":([\"1\":5,]),", 0, "背包已满，请先整理背包")]
        [InlineData("\"money\":1000,", 2, "金币不足")]
        [InlineData("\"gem\":10,\"bind_gem\":0,", 3, "钻石不足")]
        public void SpinIsRefused(string attrib, int used, string alert)
        {
            // Each case sets one reason to refuse: all five spins used, a page size of 5 for bag
            // page 1, 1000 gold against a 2000 spin, or 10 gems and no bound gems against a 15-gem
            // spin.
            if (attrib != "") Attrib(attrib);
            won.AddRange(Enumerable.Range(0, used));
            Open();
            scene.game.Run("tap " + U + "raffleBtn");
            // The refusal is printed as an alert, and no spin request may follow it.
            Assert.Contains("\"" + alert + "\"", ExampleGame.Print());
            scene.game.Wait(0.5f);
            Assert.Equal(0, Count(Choose));
        }

        [Theory]
        [InlineData(0, 0, true)]
        [InlineData(0, 3, false)]
        [InlineData(1, 3, true)]
        [InlineData(1, 8, false)]
        public void AutoSellTakesTheColourSet(int setting, int prize, bool sold)
        {
            // Setting 0 sells white and setting 1 sells blue. White prize 0 sells under setting 0
            // while blue prize 3 does not; blue 3 sells under setting 1 while yellow 8 does not.
            PlayerPrefs.SetInt("InstanceRaffleSetting_" + setting, 1);
            Open();
            Spin(prize);
            scene.game.Wait(0.5f);
            Assert.Equal(sold, Count("({\"CMD_SELL_PROPERTY\",\"r" + prize + "\",1,})") == 1);
        }
    }
}
