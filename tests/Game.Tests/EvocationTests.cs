/*
 * Drives the summon screen end to end against the server from Scene.StartServer, recording every
 * command the client sends. Each test logs in and loads the screen with Open, then taps, drags and
 * presses through scene.game. Server pushes go through SendLine; Update tags each attribute change
 * with a rising seq, so a test can wait until the change is applied. SentUntilNow closes a batch
 * with a bank exchange marker, so everything sent before it can be compared. Paths start from the
 * E, N, D and R prefixes: the screen, its new layout, the option dialog and the reward dialog.
 */
using System.Collections.Generic;
using System.Linq;
using Logic;
using Logic.LPC;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    public class EvocationTests : System.IDisposable
    {
        readonly GameServer.Server server = Scene.StartServer();
        readonly List<string> received = new List<string>();
        readonly Scene scene = new Scene();
        const string E = "/新界面/全屏界面挂载点/ui_EvocationUI(Clone)/";
        const string N = E + "new/";
        const string D = "/Model/OptionDialog(Clone)/";
        const string R = "/Model/ui_AnimationRewardDialog(Clone)/";
        /// <summary>
        /// Three rewards in the server's LPC text: a pet of class 3001, 120 sp, and 5000 money
        /// marked critical. Sent as the payload of msg_evocation_info_new.
        /// </summary>
        const string Three = "({([\"type\":\"pet\",\"class_id\":3001,\"color\":3,]),([\"type\":\"sp\",\"amount\":120,]),([\"type\":\"money\",\"amount\":5000,\"effect\":\"critical\",]),})";

        public EvocationTests()
        {
            // Login lines are left out, so compared lists hold only what the screen sent. The same
            // lock guards the reads in Sent while lines arrive.
            server.Received += t => { lock (received) if (!t.Contains("CMD_LOGIN")) received.Add(t); };
        }

        public void Dispose()
        {
            scene.Dispose();
            server.Stop();
        }

        static string Sprite(string path) { return GameObject.Find(path).GetComponent<UISprite>().spriteName; }
        static string Icon(string path) { return GameObject.Find(path).GetComponent<UITexture>().mainTexture.name; }
        string[] Sent() { lock (received) return received.ToArray(); }
        /// <summary>
        /// False if the limit of 3 runs out before the exact command text is seen.
        /// </summary>
        bool Got(string cmd) { return scene.game.RunUntil(() => Sent().Contains(cmd), 3f); }

        // All commands sent so far: one more marks the end, as the connection keeps their order.
        string[] SentUntilNow()
        {
            // Bank exchange lines are dropped afterwards, so the marker never appears in the
            // result, nor would a bank exchange the test itself caused.
            Operation.CmdBankExchange.Go(0);
            Assert.True(Got("({\"CMD_BANK_EXCHANGE\",0,})"));
            return Sent().Where(c => !c.Contains("CMD_BANK_EXCHANGE")).ToArray();
        }

        void Open()
        {
            // The scene preloads the summon screen's effects a second after start.
            scene.game.Wait(1.2f);
            // Login waits until ResourceCtr.IsDowning() turns false, and the screen loads only
            // once in game. The last wait lets the screen build its panels.
            Assert.True(scene.game.RunUntil(() => !ResourceCtr.IsDowning()));
            scene.game.Run("login hero");
            Assert.True(scene.game.RunUntil(() => ME.isInGame));
            scene.game.Run("load prefabs/Evocation/ui_EvocationUI /新界面/全屏界面挂载点");
            scene.game.Wait(0.1f);
        }

        int updates;

        // An attribute update from the server, waited for by a counter sent with it.
        void Update(string dbase)
        {
            // dbase must end in a comma, as seq follows it. The first call with "gem":45, sends
            // (["gem":45,"seq":1,]) and returns once the user's seq reads 1.
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([" + dbase + "\"seq\":" + ++updates + ",])");
            Assert.True(scene.game.RunUntil(() => ME.user.dbase.Query("seq", 0) == updates));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void ScreenPicksItsLayoutByEvocationMode(int mode)
        {
            OptionM.evocationMode = mode;
            // finally restores mode 1 even if Open fails, since the later tests expect the new
            // layout.
            try { Open(); } finally { OptionM.evocationMode = 1; }
            Assert.Equal(mode == 0, GameObject.Find(E + "old") != null);
            Assert.Equal(mode != 0, GameObject.Find(N + "gather") != null);
            // Only mode 0 asks for evocation info. In mode 1, Got waits out its whole limit before
            // returning false.
            Assert.Equal(mode == 0, Got("({\"CMD_REQUEST_EVOCATION_INFO\",})"));
        }

        [Fact]
        public void WhiteSummonIsFreeOnceADayAndItsReplyOpensTheReveal()
        {
            Open();
            Assert.Equal(L.CALC_EVOCATION_NEW_1 + "\n" + L.CALC_EVOCATION_NEW_4, Text(N + "InfoPanel(Clone)/text"));
            Assert.Equal(L.Evocation_New_22, Text(N + "gather/wsp/desc"));
            Assert.Equal(L.Evocation_New_23, Text(N + "gather/wsp/cost"));
            scene.game.Run("tap " + N + "gather/wsp");
            Assert.Equal(L.Evocation_New_01, Text(D + "title"));
            // While the summon is free, btn1 has no cost line and btn2 shows 900000.
            Assert.Null(GameObject.Find(D + "btn1/cost"));
            Assert.Equal("900000", Text(D + "btn2/cost/num"));
            scene.game.Run("tap " + D + "btn1");
            Assert.Null(GameObject.Find(D));
            Assert.True(Got("({\"CMD_DO_EVOCATION_NEW\",\"sp\",0,})"));

            server.SendLine("msg_evocation_info_new \"sp\", 0, " + Three);
            // Slots fill over time, so the wait is for the name of item3 to be non-empty, not
            // merely present.
            Assert.True(scene.game.RunUntil(() => GameObject.Find(R + "item3/Name") != null && Text(R + "item3/Name") != ""));
            Assert.Equal(L.AnimationRewardDialog_2, Text(R + "center/label"));
            Assert.Equal("100000", Text(R + "cost/num"));
            Update("\"daily_sp\":1,");
            // With the free summon used, desc takes the [8e8e8e] colour prefix and the cost
            // becomes 100000, matching the reveal's.
            Assert.Equal("[8e8e8e]" + L.Evocation_New_20, Text(N + "gather/wsp/desc"));
            Assert.Equal("100000", Text(N + "gather/wsp/cost"));
        }

        /// <summary>
        /// The free single summon passes. Once daily_sp is 1 it costs 100000, so 99999 is refused
        /// for money. The ten-summon is refused at 899999 even with the free one unused. Type 2
        /// passes while bsp_free is 0, but cooling with 74 gem or ten with 657 asks to recharge. A
        /// page_size/2 of 4 is refused as full.
        /// </summary>
        [Theory]
        [InlineData(1, false, 0, 0, false, 0, 8, "")]
        [InlineData(1, false, 1, 100000, false, 0, 8, "")]
        [InlineData(1, false, 1, 99999, false, 0, 8, "money")]
        [InlineData(1, true, 0, 899999, false, 0, 8, "money")]
        [InlineData(2, false, 0, 0, false, 0, 8, "")]
        [InlineData(2, false, 0, 0, true, 74, 8, "recharge")]
        [InlineData(2, true, 0, 0, false, 657, 8, "recharge")]
        [InlineData(1, false, 0, 0, false, 0, 4, "full")]
        public void SummonsPayUnlessFreeAndRefuseWhenShort(int type, bool ten, int dailySp, int money, bool cooling, int gem, int bagSize, string refusal)
        {
            Open();
            ME.user.dbase.Set("daily_sp", LPCValueFactory.Create(dailySp));
            ME.user.dbase.Set("money", LPCValueFactory.Create(money));
            // An hour past server time means the free type 2 summon is still cooling; 0 means it
            // is ready.
            ME.user.dbase.Set("bsp_free", LPCValueFactory.Create(cooling ? Communicate.ServerTime + 3600 : 0));
            ME.user.dbase.Set("gem", LPCValueFactory.Create(gem));
            ME.user.dbase.Set("bind_gem", LPCValueFactory.Create(0));
            ME.user.dbase.Set("page_size/2", LPCValueFactory.Create(bagSize));
            Assert.Equal(refusal == "", EvocationNew.checkCanGo(type, ten));
            GameObject message = GameObject.Find("/新界面/Message(Clone)/Label");
            // Money and full refusals show the message label. A recharge refusal opens a
            // BoolDialog instead, and passing cases show neither.
            Assert.Equal(refusal == "money" ? L.Evocation_New_M : refusal == "full" ? L.Evocation_New_00 : null, message == null ? null : Text("/新界面/Message(Clone)/Label"));
            Assert.Equal(refusal == "recharge", GameObject.Find("/Model/BoolDialog(Clone)") != null);
        }

        [Fact]
        public void BlueSummonIsForVipsAndFreeOnceItsCountdownEnds()
        {
            Open();
            Assert.Equal(L.Evocation_New_27, Text(N + "gather/bsp/desc"));
            Update("\"charge_vip\":([\"rank_level\":0,]),");
            // At VIP rank 0 the button is grey and a tap opens no dialog.
            Assert.True(GrayCtr.IsGray(GameObject.Find(N + "gather/bsp")));
            Assert.Equal("[8e8e8e]" + L.Evocation_New_24, Text(N + "gather/bsp/desc"));
            scene.game.Run("tap " + N + "gather/bsp");
            Assert.Null(GameObject.Find(D));

            Update("\"charge_vip\":([\"rank_level\":1,]),\"bsp_free\":" + (Communicate.ServerTime + 7199) + ",");
            Assert.False(GrayCtr.IsGray(GameObject.Find(N + "gather/bsp")));
            // 7199 s is 1 h 59 min 59 s, so the countdown opens with 1 hour 59 minutes. While it
            // runs, the summon costs 75.
            Assert.StartsWith("[8e8e8e]1小时59分", Text(N + "gather/bsp/desc"));
            Assert.Equal("75", Text(N + "gather/bsp/cost"));
            scene.game.Run("tap " + N + "gather/bsp");
            Assert.Equal("75", Text(D + "btn1/cost/num"));
            scene.game.Run("tap " + D + "btn1");
            Assert.True(Got("({\"CMD_DO_EVOCATION_NEW\",\"bsp\",0,})"));
        }

        [Theory]
        [InlineData(1, new[] { 2 })]
        [InlineData(3, new[] { 1, 2, 3 })]
        [InlineData(10, new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 })]
        [InlineData(11, new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 })]
        public void RevealFillsItsSlotsOneAfterAnotherThenFreesTheButtons(int count, int[] slots)
        {
            Open();
            LPCValue results = LPCValueFactory.CreateArray();
            // Result i carries amount i + 2, so the text of each slot shows which result landed
            // there.
            for (int i = 0; i < count; i++) results.AsArray.Add(LPCRestoreString.RestoreFromString("([\"type\":\"bsp\",\"amount\":" + (i + 2) + ",])"));
            AnimationRewardDialog.ShowReward(AnimationRewardDialog.BSP, results, 75, null);
            scene.game.Wait(0.7f);
            // One result lands in slot 2, three in 1 to 3, ten in 0 to 9, eleven in 0 to 10. At
            // 0.7 s the first slot is filled, the last is still empty and confirm is grey. 4.5 s
            // later every used slot shows amount i - slots[0] + 2 and confirm is free. Eleven
            // results move item5 from -260 to -325 and item8 from 130 to 195.
            Assert.Equal("[46bfb8]蓝魂 x2", Text(R + "item" + slots[0] + "/Name"));
            Assert.Equal(count == 1 ? "[46bfb8]蓝魂 x2" : "", Text(R + "item" + slots[slots.Length - 1] + "/Name"));
            Assert.True(GrayCtr.IsGray(GameObject.Find(R + "confirm")));
            scene.game.Wait(4.5f);
            for (int i = 0; i <= 10; i++)
                Assert.Equal(slots.Contains(i) ? "[46bfb8]蓝魂 x" + (i - slots[0] + 2) : "", Text(R + "item" + i + "/Name"));
            Assert.False(GrayCtr.IsGray(GameObject.Find(R + "confirm")));
            Assert.Equal(count == 11 ? -325f : -260f, GameObject.Find(R + "item5").transform.localPosition.x);
            Assert.Equal(count == 11 ? 195f : 130f, GameObject.Find(R + "item8").transform.localPosition.x);
        }

        [Fact]
        public void RevealCountsTheBalancesAndAgainPaysAndSummonsAgain()
        {
            Open();
            server.SendLine("msg_evocation_info_new \"bsp\", 0, " + Three);
            scene.game.Wait(0.5f);
            // Pressed mid-reveal, again sends nothing.
            scene.game.Run("tap " + R + "again");
            Assert.Empty(SentUntilNow());
            scene.game.Wait(2f);
            // The balance row shows 120 beside the gem icon and follows the pushed gem 45 and bsp
            // 7 after a short wait. With the reveal over, again sends the summon.
            Assert.Equal("120", Text(R + "sp/money"));
            Assert.Equal("gem", Icon(R + "sp/moneyIcon"));
            Update("\"gem\":45,\"bsp\":7,");
            scene.game.Wait(1.2f);
            Assert.Equal("45", Text(R + "sp/money"));
            Assert.Equal("[46bfb8]7", Text(R + "sp/bsp"));
            scene.game.Run("tap " + R + "again");
            Assert.True(Got("({\"CMD_DO_EVOCATION_NEW\",\"bsp\",0,})"));
        }

        [Theory]
        [InlineData("tap " + R + "confirm")]
        [InlineData("key Escape")]
        [InlineData("disconnect")]
        public void RevealClosesOnConfirmEscapeOrDisconnect(string how)
        {
            Open();
            server.SendLine("msg_evocation_info_new \"sp\", 0, " + Three);
            // 2.5 s lets the three-reward reveal finish; stopping the server is the disconnect
            // case.
            scene.game.Wait(2.5f);
            if (how == "disconnect") server.Stop(); else scene.game.Run(how);
            scene.game.Wait(0.5f);
            Assert.Null(GameObject.Find(R));
        }

        [Fact]
        public void ConvertPanelExchangesSoulPointsAndReturnGoesBackThenCloses()
        {
            Open();
            Update("\"sp\":500,\"bsp\":30,\"gsp\":2,");
            Assert.Equal("[d9d9d9]500", Text(N + "gather/spNum"));
            Assert.Equal("[ffc75a]2", Text(N + "gather/gspNum"));
            // Button 1 swaps gather for the convert panel and hides the sphere eff0.
            scene.game.Run("tap " + N + "InfoPanel(Clone)/Panel/按钮(右->左)/1");
            Assert.Null(GameObject.Find(N + "gather"));
            Assert.False(Active(N + "eff0"));
            Assert.Equal(string.Format(L.Evocation_27, "[46bfb8]", "[ffc75a]"), Text(N + "InfoPanel(Clone)/text"));
            Assert.Equal("[46bfb8]30", Text(N + "convert/bsp"));
            foreach (string b in new[] { "w2b1", "w2b10", "b2g1", "b2g10" }) scene.game.Run("tap " + N + "convert/" + b);
            // Each tap sends cmd_sp_exchange with the soul type spent and 1 or 10, in tap order.
            Assert.Equal(new[] { "({\"cmd_sp_exchange\",\"sp\",1,})", "({\"cmd_sp_exchange\",\"sp\",10,})", "({\"cmd_sp_exchange\",\"bsp\",1,})", "({\"cmd_sp_exchange\",\"bsp\",10,})" }, SentUntilNow());
            Assert.Equal(2, GameObject.Find(N + "convert/eff2").transform.childCount);
            Update("\"sp\":400,\"bsp\":40,");
            // New balances are not shown at once: the text still lags right after the update and
            // matches only after 2 s.
            Assert.NotEqual("[d9d9d9]400", Text(N + "convert/sp"));
            scene.game.Wait(2f);
            Assert.Equal("[d9d9d9]400", Text(N + "convert/sp"));
            Assert.Equal("[46bfb8]40", Text(N + "convert/bsp"));
            Assert.Equal(0, GameObject.Find(N + "convert/eff4").transform.childCount);

            // Button 0 returns to gather, which shows the updated 400; pressed again, it closes
            // the screen.
            scene.game.Run("tap " + N + "InfoPanel(Clone)/Panel/按钮(右->左)/0");
            Assert.Equal("[d9d9d9]400", Text(N + "gather/spNum"));
            // The spheres beside the gather panel come back with it.
            Assert.True(Active(N + "eff0") && Active(N + "eff1"));
            scene.game.Run("tap " + N + "InfoPanel(Clone)/Panel/按钮(右->左)/0");
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find(E));
        }

        [Fact]
        public void PetSlotsShowTheCarriedPetsByPageAndSelectOne()
        {
            Open();
            // The slots show the carried pets from login. pet0 has a name, icon, fight marker and
            // star. pet1 has another star and no marker, pet2 the empty icon, and pet3 no star.
            // The next page has pet1 empty and pet2 locked, and a second pageDown shows pet0 of
            // the first page again.
            Assert.Equal("[ffc75a]火焰狐", Text(N + "pets/pet0/name"));
            Assert.Equal("monstericon_3001", Icon(N + "pets/pet0/icon"));
            Assert.NotNull(GameObject.Find(N + "pets/pet0/fight"));
            Assert.Equal("金", Sprite(N + "pets/pet0/star"));
            Assert.Equal("7", Text(N + "pets/pet0/starLv"));
            Assert.Null(GameObject.Find(N + "pets/pet1/fight"));
            Assert.Equal("铜", Sprite(N + "pets/pet1/star"));
            Assert.Null(GameObject.Find(N + "pets/pet3/star"));
            Assert.Equal("petEmpty", Icon(N + "pets/pet2/icon"));
            scene.game.Run("tap " + N + "pageDown");
            Assert.Equal("petEmpty", Icon(N + "pets/pet1/icon"));
            Assert.Equal("lock", Icon(N + "pets/pet2/icon"));
            scene.game.Run("tap " + N + "pageDown");
            Assert.Equal("[ffc75a]火焰狐", Text(N + "pets/pet0/name"));

            // Press then release selects the slot and puts that pet's name and note in the info
            // text; button 2 then refines p1002.
            scene.game.Run("press " + N + "pets/pet1");
            scene.game.Run("release " + N + "pets/pet1");
            Assert.NotNull(GameObject.Find(N + "pets/pet1/select"));
            Assert.Equal("[46bfb8]岩石巨人\n[d9d9d9]防御出众，推荐放在前排", Text(N + "InfoPanel(Clone)/text"));
            scene.game.Run("tap " + N + "InfoPanel(Clone)/Panel/按钮(右->左)/2");
            Assert.True(Got("({\"CMD_PET_REFINE\",\"p1002\",})"));
            // Only p1001 stays carried, so pet1 empties at once and its select marker goes a
            // moment later.
            Update("\"carry\":([\"0-2-0\":([\"rid\":\"p1001\",\"class_id\":3001,\"name\":\"火焰狐\",\"color\":3,]),]),");
            Assert.Equal("", Text(N + "pets/pet1/name"));
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find(N + "pets/pet1/select"));

            scene.game.Run("tap " + N + "InfoPanel(Clone)/Panel/按钮(右->左)/3");
            Assert.True(scene.game.RunUntil(() => GameObject.Find("/新界面/全屏界面挂载点/ui_PetSacrificeUI(Clone)") != null));
            // Button 3 opens the sacrifice screen with startFrom 1 and closes this one.
            Assert.Equal(1, GameObject.Find("/新界面/全屏界面挂载点/ui_PetSacrificeUI(Clone)").GetComponent<PetSacrificeUI>().startFrom);
            Assert.Null(GameObject.Find(E));
        }

        /// <summary>
        /// A selector pet dropped on an empty slot is embattled, then moved from 0-2-3 to 0-2-2. A
        /// fighter is embattled, or swapped in formation when the slot holds another pet. The
        /// player icon, a slot on the other page and an empty source slot send nothing.
        /// </summary>
        [Theory]
        [InlineData("selector", "p1003", "pet2", false, "({\"CMD_EMBATTLE\",\"p1003\",0,})|({\"CMD_SWITCH_PROPERTY\",\"0-2-3\",\"0-2-2\",})")]
        [InlineData("fighter", "p9999", "pet2", false, "({\"CMD_EMBATTLE\",\"p9999\",0,})")]
        [InlineData("fighter", "p1001", "pet0", false, "({\"CMD_EMBATTLE\",\"p1001\",0,})")]
        [InlineData("fighter", "p1001", "pet1", false, "({\"CMD_FORMATION_EXCHANGE\",\"p1001\",\"p1002\",})")]
        [InlineData("selector", "u1001", "pet2", false, "")]
        [InlineData("selector", "p1003", "pet3", true, "")]
        [InlineData("slot", "pet1", "pet2", false, "({\"CMD_SWITCH_PROPERTY\",\"0-2-1\",\"0-2-2\",})")]
        [InlineData("slot", "pet2", "pet0", false, "")]
        public void DroppingOnAPetSlotSendsItsCommands(string source, string what, string slot, bool secondPage, string commands)
        {
            Open();
            string from = N + "pets/" + what;
            if (source == "selector")
            {
                // The bar beside the screens holds the player and the fighting pets.
                Update("\"formation\":({\"p1001\",\"p1003\",}),");
                from = "/新界面/PlayerSelector/icon_" + what;
            }
            else if (source == "fighter")
            {
                // Made at the scene root, so the drag starts from /icon. Its rid need not be
                // carried, as p9999 shows.
                new GameObject("icon").AddComponent<PetStoreFighterItem>().rid = what;
                from = "/icon";
            }
            if (secondPage) scene.game.Run("tap " + N + "pageUp");
            scene.game.Run("drag " + from + " " + N + "pets/" + slot);
            // An empty expected string means nothing was sent.
            Assert.Equal(commands, string.Join("|", SentUntilNow()));
        }
    }
}
