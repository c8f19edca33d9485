/*
 * Exercises the bag, the blacksmith's refine, identify and enchase tabs, and the enchant material
 * shop through the Scene harness against a local GameServer. The constructor logs in and waits
 * until the hero is in game, so every test starts from there. Client commands are gathered into
 * received through the server's Received event and checked with Sent for an exact line or Count
 * for a prefix. Server state changes go through Update, which sends a line, runs the game until a
 * condition holds and lets the UI settle. OpenSmith and the row helpers reach the blacksmith
 * screen and its grid rows.
 */
using System.Collections.Generic;
using System.Linq;
using Logic;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    public class BlackSmithTests : System.IDisposable
    {
        readonly GameServer.Server server = Scene.StartServer();
        readonly List<string> received = new List<string>();
        readonly Scene scene = new Scene();
        /// <summary>
        /// Path roots for the bag, the blacksmith and the enchant material screen, plus the button
        /// bar that each of them carries under InfoPanel(Clone).
        /// </summary>
        const string Bag = "/新界面/全屏界面挂载点/ui_Baggage(Clone)/", Smith = "/新界面/ui_BlackSmith(Clone)/",
            Mat = "/新界面/全屏界面挂载点/ui_EnchantMatUI(Clone)/", Bar = "InfoPanel(Clone)/Panel/按钮(右->左)/";

        public BlackSmithTests()
        {
            // Every command the client sends is appended under the lock that Sent and Count also
            // take.
            server.Received += t => { lock (received) received.Add(t); };
            scene.game.Run("login hero");
            Assert.True(scene.game.RunUntil(() => ME.isInGame));
        }

        public void Dispose()
        {
            scene.Dispose();
            server.Stop();
        }

        /// <summary>
        /// Sent matches a whole command line, while Count counts lines by prefix, so a prefix cut
        /// before the arguments counts every variant of an action.
        /// </summary>
        bool Sent(string cmd) { lock (received) return received.Contains(cmd); }
        int Count(string prefix) { lock (received) return received.Count(r => r.StartsWith(prefix)); }

        /// <summary>
        /// Fails the test if the condition never holds; the extra 0.1 s lets the screens refresh
        /// after the change.
        /// </summary>
        void Update(string line, System.Func<bool> done)
        {
            server.SendLine(line);
            Assert.True(scene.game.RunUntil(done));
            scene.game.Wait(0.1f);
        }

        // The bag as the right menu's 物品 button opens it, then the blacksmith on an equipment, on a tab.
        void OpenSmith(string slot, int tab)
        {
            // Bar button 3 on the selected slot opens the blacksmith, and the test waits for the
            // blacksmith's own bar before picking a tab: 1 for Refine, 2 for Identify and 3 for
            // Enchase in the tests below.
            FullScreenUICtr.Open("prefabs/Baggage/Baggage", prefab => FullScreenHardPoint.Attach(prefab));
            Assert.True(scene.game.RunUntil(() => GameObject.Find(Bag + Bar + "0") != null));
            scene.game.Wait(0.1f);
            scene.game.Run("tap " + Bag + slot);
            scene.game.Run("tap " + Bag + Bar + "3");
            Assert.True(scene.game.RunUntil(() => GameObject.Find(Smith + Bar + "0") != null));
            scene.game.Run("tap " + Smith + "Tabs/" + tab);
            scene.game.Wait(0.1f);
        }

        // The rows share one name, so a tap on a row's button goes to the row by its place in the grid.
        static GameObject RowOb(string tab, int i, string child)
        {
            // Takes the i-th child of the tab's grid and the named child under it; a missing row
            // or child throws, which fails the test.
            return GameObject.Find(Smith + tab + "/grid").transform.GetChild(i).Find(child).gameObject;
        }
        static string RowText(string tab, int i, string child) { return RowOb(tab, i, child).GetComponent<UILabel>().text; }
        void TapRow(string tab, int i)
        {
            GameObject button = RowOb(tab, i, "Button");
            // OnClick goes straight to the button instead of a tap by path, then the test waits
            // 0.1 s for the screen to react.
            button.SendMessage("OnClick");
            scene.game.Wait(0.1f);
        }

        [Fact]
        public void BagShowsItemsPagedAndOpensTheBlacksmithOnTheEquipment()
        {
            FullScreenUICtr.Open("prefabs/Baggage/Baggage", prefab => FullScreenHardPoint.Attach(prefab));
            Assert.True(scene.game.RunUntil(() => GameObject.Find(Bag + "Container/PageSwitch/page") != null));
            scene.game.Wait(0.1f);
            // Page 1 of 2: armor_7 in the first slot, a stack of 5 in the third, sword_2 in the
            // first equipment slot and the second equipment slot empty.
            Assert.Equal("1/2", Text(Bag + "Container/PageSwitch/page"));
            Assert.Equal("armor_7", GameObject.Find(Bag + "Container/0/Icon").GetComponent<UITexture>().mainTexture.name);
            Assert.Equal("5", Text(Bag + "Container/2/Num"));
            Assert.Equal("sword_2", GameObject.Find(Bag + "Equip/Panel/0/Icon").GetComponent<UITexture>().mainTexture.name);
            Assert.Null(BaggageUI.instance.bec.items[1].rid);
            // Two taps on next still end on 2/2, so paging stops at the last page, which holds i3
            // and three empty slots.
            scene.game.Run("tap " + Bag + "Container/PageSwitch/next");
            scene.game.Run("tap " + Bag + "Container/PageSwitch/next");
            Assert.Equal("2/2", Text(Bag + "Container/PageSwitch/page"));
            Assert.Equal(new[] { "i3", null, null, null }, BaggageUI.instance.bc.items.Select(i => i.rid));

            // A potion: its name, and only Return.
            scene.game.Run("tap " + Bag + "Container/0");
            Assert.Equal("[d9d9d9]生命药水", Text(Bag + "InfoPanel(Clone)/text"));
            Assert.Null(GameObject.Find(Bag + Bar + "1"));
            // A totem tap shows its level and marks it as selected in the totem container.
            scene.game.Run("tap " + Bag + "Equip/Totem/weapon");
            Assert.Equal("[d9d9d9]武器图腾：3级", Text(Bag + "InfoPanel(Clone)/text"));
            Assert.Equal("weapon", BaggageUI.instance.bec.TotemContainer.GetComponent<BaggageTotemContainer>().selected.name);

            // Selecting the equipped e1 shows its name, refine level and identified bonus on three
            // lines, with bar buttons 1 and 2 greyed.
            scene.game.Run("tap " + Bag + "Equip/Panel/0");
            Assert.Equal("e1", BaggageUI.instance.bc.selected.rid);
            Assert.Equal("[e4751b]精钢长剑\n[d9d9d9]强化等级：2\n[ffc75a]鉴定：攻击+15", Text(Bag + "InfoPanel(Clone)/text"));
            Assert.True(Grey(Bag + Bar + "1") && Grey(Bag + Bar + "2"));
            // Bar button 3 opens the blacksmith on e1, and its first panel lists enchant items
            // with props 1 and 2.
            scene.game.Run("tap " + Bag + Bar + "3");
            Assert.True(scene.game.RunUntil(() => GameObject.Find(Smith + "Enchant/grid/item(Clone)") != null));
            Assert.Equal("e1", BlackSmithUI.singleton.rid);
            Assert.Equal(new[] { 1, 2 }, BlackSmithUI.singleton.panels[0].GetComponent<EnchantUI>().items.Select(i => i.GetComponent<EnchantItem>().propId));
            Assert.Equal("enchase_ruby", GameObject.Find(Smith + "Enchant/grid/item(Clone)/Icon").GetComponent<UITexture>().mainTexture.name);

            // Return closes the blacksmith over the bag, then the bag.
            scene.game.Run("tap " + Smith + Bar + "0");
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find(Smith));
            scene.game.Run("tap " + Bag + Bar + "0");
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find(Bag));
        }

        [Fact]
        public void RefineChecksTheDegreeSendsAndRefreshesOnTheServersUpdate()
        {
            // Opens on e1 at tab 1: degree 150, row 1 already done, and row 2 needing 200 and
            // costing 50.
            OpenSmith("Equip/Panel/0", 1);
            Assert.Equal("图标（暗金）", GameObject.Find(Smith + "Refine/equip/color").GetComponent<UISprite>().spriteName);
            Assert.Equal("锻造度：150", Text(Smith + "Refine/degree"));
            Assert.Equal("[ffc75a]已强化：属性+20%", RowText("Refine", 1, "Desc"));
            Assert.Equal("[8e8e8e]锻造度200可强化", RowText("Refine", 2, "Desc"));
            Assert.Equal("50", RowText("Refine", 2, "Cost/num"));

            // Degree 150 is short of 200: a message, nothing sent.
            scene.game.Wait(5.5f - Time.realtimeSinceStartup);
            TapRow("Refine", 2);
            Assert.Equal(string.Format(L.EquipRefineUI_1, 200), Text("/新界面/Message(Clone)/Label"));
            // Raising the degree to 200 refreshes the label, adds the ef_ui_040a effect on the
            // equipment and turns row 2 into the current row.
            Update("MSG_UPDATE_ATTRIB \"e1\", ([\"blacksmith_degree\":200,])", () => Text(Smith + "Refine/degree") == "锻造度：200");
            Assert.NotNull(GameObject.Find(Smith + "Refine/equip/ef_ui_040a(Clone)"));
            Assert.Equal("强化：属性+30%", RowText("Refine", 2, "Desc"));
            // Row 2 sends refine with times 3, one more than its index; the tap straight after it
            // sends nothing, as the final Count of 1 shows.
            TapRow("Refine", 2);
            Assert.True(scene.game.RunUntil(() => Sent("({\"CMD_BLACKSMITH_ACTION\",\"refine\",([\"equipment_rid\":\"e1\",\"times\":3,]),})")));
            TapRow("Refine", 2);

            // Once the server reports refine level 3, row 2 reads as done, row 3 costs 100 and the
            // second info line shows level 3; 1.5 s later the effect is gone.
            Update("MSG_UPDATE_ATTRIB \"e1\", ([\"refine_level\":3,\"blacksmith_degree\":300,])", () => Text(Smith + "Refine/degree") == "锻造度：300");
            Assert.Equal("[ffc75a]已强化：属性+30%", RowText("Refine", 2, "Desc"));
            Assert.Equal("100", RowText("Refine", 3, "Cost/num"));
            Assert.Equal("[d9d9d9]强化等级：3", Text(Smith + "InfoPanel(Clone)/text").Split('\n')[1]);
            scene.game.Wait(1.5f);
            Assert.Null(GameObject.Find(Smith + "Refine/equip/ef_ui_040a(Clone)"));
            Assert.Equal(1, Count("({\"CMD_BLACKSMITH_ACTION\""));
        }

        // Level and degree of the equipment e2 (its rows 1 to 5), the next row's cost and unit, and what a tap on it
        // does with 35000 money and 120 gems.
        [Theory]
        [InlineData(0, 0, "50000", "money", "金币不足")]
        [InlineData(2, 200, "50", "gem", null)]
        [InlineData(4, 400, "200", "gem", "钻石不足")]
        public void RefineRowsAreDoneNextOrLockedAndCostMoneyThenGems(int level, int degree, string cost, string unit, string refusal)
        {
            // The wait checks e2's refine_level on the object itself, since the blacksmith is not
            // open yet to show it.
            Update("MSG_UPDATE_ATTRIB \"e2\", ([\"refine_level\":" + level + ",\"blacksmith_degree\":" + degree + ",])",
                () => Rid.FindObjectByRid("e2").QueryAttrib("refine_level") == level);
            OpenSmith("Container/0", 1);
            // Rows below the level are done, the row at the level is the only live one and the
            // only one showing a cost, and rows above it are locked; level 2, for example, gives
            // rows 0 and 1 done, row 2 live and rows 3 and 4 locked.
            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(i != level, GrayCtr.IsGray(RowOb("Refine", i, "Button")));
                Assert.Equal(i == level, RowOb("Refine", i, "Cost").activeSelf);
                // Done and locked rows start with an 8-character colour tag, the live row with its
                // 2-character text.
                Assert.Equal(i < level ? "[ffc75a]" : i == level ? "强化" : "[8e8e8e]", RowText("Refine", i, "Desc").Substring(0, i == level ? 2 : 8));
            }
            Assert.Equal(cost, RowText("Refine", level, "Cost/num"));
            Assert.Equal(unit, RowOb("Refine", level, "Cost/Unit").GetComponent<UITexture>().mainTexture.name);
            scene.game.Wait(5.5f - Time.realtimeSinceStartup);
            TapRow("Refine", level);
            // The log is printed right after the tap so that a refusal message is caught: level 0
            // costs 50000 money against 35000, level 4 costs 200 gems against 120, and level 2's
            // 50 gems go through.
            string print = Example.ExampleGame.Print();
            if (refusal == null)
                Assert.True(scene.game.RunUntil(() => Count("({\"CMD_BLACKSMITH_ACTION\",\"refine\"") == 1));
            else
                Assert.Contains("\"" + refusal + "\"", print);
            // After 0.2 s, exactly one action has gone out when accepted and none when refused.
            scene.game.Wait(0.2f);
            Assert.Equal(refusal == null ? 1 : 0, Count("({\"CMD_BLACKSMITH_ACTION\""));
        }

        [Fact]
        public void IdentifySendsTheTierAndRefreshesOnProp_ex()
        {
            // Opens e2, the first bag slot, at tab 2, where row 0 is free and shows its defense
            // range.
            OpenSmith("Container/0", 2);
            Assert.Equal("可鉴定：防御+10~20", RowText("Identify", 0, "Desc"));
            Assert.Equal(L.BlackSmith_20, RowText("Identify", 0, "Free"));
            scene.game.Wait(5.5f - Time.realtimeSinceStartup);
            // Row 1 is tapped first and sends nothing; row 0 then sends identify with times 1, and
            // the final Count of 1 covers both taps.
            TapRow("Identify", 1);
            TapRow("Identify", 0);
            Assert.True(scene.game.RunUntil(() => Sent("({\"CMD_BLACKSMITH_ACTION\",\"identify\",([\"equipment_rid\":\"e2\",\"times\":1,]),})")));
            // The update sets one identified tier, defense 12; row 0 and the third info line then
            // show it, and row 1 costs 20000.
            Update("MSG_UPDATE_ATTRIB \"e2\", ([\"prop_ex\":([\"identified\":({([\"defense\":12,]),}),]),])", () => RowText("Identify", 0, "Desc") != "可鉴定：防御+10~20");
            Assert.Equal("[ffc75a]已鉴定：防御+12", RowText("Identify", 0, "Desc"));
            Assert.Equal("[ffc75a]鉴定：防御+12", Text(Smith + "InfoPanel(Clone)/text").Split('\n')[2]);
            Assert.Equal("20000", RowText("Identify", 1, "Cost/num"));
            Assert.Equal(1, Count("({\"CMD_BLACKSMITH_ACTION\""));
        }

        // The identified tiers of e2 (template defense 10, hp 200, defense 20, hp 400, defense 40; the best is twice
        // that) and each tier's button: "+" free, "$n" money, "*n" gems, "max", "lock".
        [Theory]
        [InlineData("", "+,lock,lock,lock,lock")]
        [InlineData("([\"defense\":12,]),", "*10,$20000,lock,lock,lock")]
        [InlineData("([\"defense\":20,]),([\"hp\":400,]),([\"defense\":40,]),", "max,max,max,*50,lock")]
        public void IdentifyTiersAreFreeMoneyGemsMaxedOrLocked(string identified, string tiers)
        {
            // Waits until e2 has any prop_ex at all, so even the empty-list case is in place
            // before the screen opens.
            Update("MSG_UPDATE_ATTRIB \"e2\", ([\"prop_ex\":([\"identified\":({" + identified + "}),]),])",
                () => Rid.FindObjectByRid("e2").Query("prop_ex") != null);
            OpenSmith("Container/0", 2);
            // want holds one code per row. After the loop, the scroll bar is checked at the first
            // open row's index over 4, since five rows give four steps: max,max,max,*50,lock gives
            // 3/4 = 0.75, and the other two cases give 0.
            string[] want = tiers.Split(',');
            for (int i = 0; i < 5; i++)
            {
                // Each row is read back into the same code as the data: a shown Free gives "+", a
                // Cost gives "$" or "*" by its unit texture followed by the number, a label equal
                // to BlackSmith_19 gives "max", and anything else gives "lock".
                bool cost = RowOb("Identify", i, "Cost").activeSelf;
                string shown = RowOb("Identify", i, "Free").activeSelf ? "+"
                    : cost ? (RowOb("Identify", i, "Cost/Unit").GetComponent<UITexture>().mainTexture.name == "money" ? "$" : "*") + RowText("Identify", i, "Cost/num")
                    : RowText("Identify", i, "Button/Label") == L.BlackSmith_19 ? "max" : "lock";
                Assert.Equal(want[i], shown);
                // Only max and lock rows have a grey button.
                Assert.Equal(want[i] == "max" || want[i] == "lock", GrayCtr.IsGray(RowOb("Identify", i, "Button")));
            }
            // The scroll bar stands at the first row that can be identified.
            Assert.Equal(System.Array.FindIndex(want, w => w != "max" && w != "lock") / 4f, GameObject.Find(Smith + "Identify/scrollBar").GetComponent<UIScrollBar>().scrollValue);
        }

        [Fact]
        public void EnchaseSlotsAreFilledEmptyOrLockedAndAFilledOneIsDescribed()
        {
            // Opens e1 at tab 3: slot 0 holds a ruby, slot 1 is an empty frame with a type mark,
            // and slots 2 and 5 are locked with totem unlock texts.
            OpenSmith("Equip/Panel/0", 3);
            Assert.Equal("enchase_ruby", GameObject.Find(Smith + "Enchase/0/Icon").GetComponent<UITexture>().mainTexture.name);
            Assert.Equal("图标（黄）", GameObject.Find(Smith + "Enchase/0/Color").GetComponent<UISprite>().spriteName);
            Assert.Equal("方形框70", GameObject.Find(Smith + "Enchase/1/BG").GetComponent<UISprite>().spriteName);
            Assert.NotNull(GameObject.Find(Smith + "Enchase/1/Type"));
            Assert.Equal("方形锁70", GameObject.Find(Smith + "Enchase/2/BG").GetComponent<UISprite>().spriteName);
            Assert.Equal("铠甲图腾解锁", Text(Smith + "Enchase/2/Name"));
            Assert.Equal("靴子图腾解锁", Text(Smith + "Enchase/5/Name"));

            string info = Text(Smith + "InfoPanel(Clone)/text");
            // Taps on the empty slot and the locked slot select nothing and leave the info text as
            // it was.
            scene.game.Run("tap " + Smith + "Enchase/1");
            scene.game.Run("tap " + Smith + "Enchase/2");
            Assert.Null(EquipEnchaseItem.selectedItem);
            Assert.Equal(info, Text(Smith + "InfoPanel(Clone)/text"));
            // The filled slot selects prop 1 and shows its attribute and part.
            scene.game.Run("tap " + Smith + "Enchase/0");
            Assert.Equal(1, EquipEnchaseItem.selectedItem.propId);
            Assert.Equal("[d9d9d9]属性：攻击 +50\n镶嵌部位：武器", Text(Smith + "InfoPanel(Clone)/text"));
            // selectedItem is static, so it is cleared here or it would still be set in later
            // tests.
            EquipEnchaseItem.selectedItem = null;
        }

        [Fact]
        public void EnchantMaterialsShowOneOrTenResultsAndBuyAgain()
        {
            const string One = "/Model/ui_Anim1RewardDialog(Clone)/", Ten = "/Model/ui_Anim10RewardDialog(Clone)/";
            // Loads the material screen directly; the first buy with the starting money is refused
            // with a message, and the later Count of 1 shows nothing was sent.
            scene.game.Run("load prefabs/BlackSmith/ui_EnchantMatUI /新界面/全屏界面挂载点");
            scene.game.Wait(0.1f);
            scene.game.Run("tap " + Mat + Bar + "1");
            Assert.Equal("金币不足", Text("/新界面/Message(Clone)/Label"));
            // With 300000 money and 5000 gems, the same tap sends buy_enchant type 1.
            Update("MSG_UPDATE_ATTRIB \"u1001\", ([\"money\":300000,\"gem\":5000,])", () => ME.user.QueryAttrib("gem") == 5000);
            scene.game.Run("tap " + Mat + Bar + "1");
            Assert.True(scene.game.RunUntil(() => Count("({\"CMD_BLACKSMITH_ACTION\",\"buy_enchant\",([\"type\":1,]),})") == 1));

            Update("MSG_UPDATE_ATTRIB \"u1001\", ([\"money\":200000,])", () => ME.user.QueryAttrib("money") == 200000);
            // A type 1 result opens the one-reward dialog; colour 3 gives the name tag, icon,
            // frame and effect, with a balance of 200000 and a price of 100000.
            Update("MSG_ENCHANT_MAT_BONUS 1, ({([\"bonus_type\":\"enchase_1\",\"amount\":1,\"color\":3,]),})", () => GameObject.Find(One + "Reward/Name") != null);
            Assert.Equal("[ffc75a]红宝石", Text(One + "Reward/Name"));
            Assert.Equal("enchase_ruby", GameObject.Find(One + "Reward/Icon").GetComponent<UITexture>().mainTexture.name);
            Assert.Equal("图标（黄）", GameObject.Find(One + "Reward/Color").GetComponent<UISprite>().spriteName);
            Assert.NotNull(GameObject.Find(One + "ef_ui_040a(Clone)"));
            Assert.Equal("200000", Text(One + "balance/num"));
            Assert.Equal("100000", Text(One + "confirm/price"));

            // Again: the same purchase, the reward hidden until the next result; the balance counts down.
            scene.game.Run("tap " + One + "confirm");
            Assert.Null(GameObject.Find(One + "Reward"));
            Assert.True(scene.game.RunUntil(() => Count("({\"CMD_BLACKSMITH_ACTION\",\"buy_enchant\",([\"type\":1,]),})") == 2));
            // Both lines go out without a wait between them; right after the reward shows, the
            // balance is still above 100000, and it reaches 100000 within 0.5 s.
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([\"money\":100000,])");
            server.SendLine("MSG_ENCHANT_MAT_BONUS 1, ({([\"bonus_type\":\"enchase_2\",\"amount\":2,\"color\":2,]),})");
            Assert.True(scene.game.RunUntil(() => GameObject.Find(One + "Reward") != null));
            Assert.True(int.Parse(Text(One + "balance/num")) > 100000);
            // A colour 2 reward of amount 2 shows its count in the name and has no effect after
            // the 0.5 s wait.
            Assert.Equal("[46bfb8]蓝宝石 x2", Text(One + "Reward/Name"));
            scene.game.Wait(0.5f);
            Assert.Equal("100000", Text(One + "balance/num"));
            Assert.Null(GameObject.Find(One + "ef_ui_040a(Clone)"));
            // Cancel closes the one-reward dialog.
            scene.game.Run("tap " + One + "cancel");
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find(One));

            // Bar button 4 sends buy_enchant type 4, whose result opens the ten-reward dialog.
            scene.game.Run("tap " + Mat + Bar + "4");
            Assert.True(scene.game.RunUntil(() => Sent("({\"CMD_BLACKSMITH_ACTION\",\"buy_enchant\",([\"type\":4,]),})")));
            Update("MSG_UPDATE_ATTRIB \"u1001\", ([\"gem\":1000,\"bind_gem\":0,])", () => ME.user.QueryGem() == 1000);
            // Eleven rewards: ten colour 2 stacks of 3 and one colour 7. Only the colour 7 reward
            // carries the effect, and the Items row sits at x -315.
            Update("MSG_ENCHANT_MAT_BONUS 4, ({" + string.Concat(Enumerable.Repeat("([\"bonus_type\":\"enchase_2\",\"amount\":3,\"color\":2,]),", 10))
                + "([\"bonus_type\":\"enchase_1\",\"amount\":1,\"color\":7,]),})", () => GameObject.Find(Ten + "Items/10/Name") != null);
            Assert.Equal("[46bfb8]蓝宝石 x3", Text(Ten + "Items/0/Name"));
            Assert.Equal("图标（暗金）", GameObject.Find(Ten + "Items/10/Color").GetComponent<UISprite>().spriteName);
            Assert.NotNull(GameObject.Find(Ten + "Items/10/ef_ui_040a(Clone)"));
            Assert.Null(GameObject.Find(Ten + "Items/0/ef_ui_040a(Clone)"));
            Assert.Equal(-315, GameObject.Find(Ten + "Items").transform.localPosition.x);
            Assert.Equal("1000", Text(Ten + "balance/num"));
            Assert.Equal("1980", Text(Ten + "confirm/price"));

            // Again with too few gems: the dialog closes and the recharge dialog asks.
            scene.game.Run("tap " + Ten + "confirm");
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find(Ten));
            Assert.Equal(L.MenuFactory_2, Text("/Model/BoolDialog(Clone)/text"));
            // Only the first type 4 buy was sent; the confirm with 1000 gems against the 1980
            // price sent none.
            Assert.Equal(1, Count("({\"CMD_BLACKSMITH_ACTION\",\"buy_enchant\",([\"type\":4,"));

            // A type 2 result also uses the ten-reward dialog; with one reward, the row sits at x
            // -250 and there is no second item.
            Update("MSG_ENCHANT_MAT_BONUS 2, ({([\"bonus_type\":\"money\",\"amount\":500,]),})", () => GameObject.Find(Ten + "Items/0") != null);
            Assert.Equal(-250, GameObject.Find(Ten + "Items").transform.localPosition.x);
            Assert.Null(GameObject.Find(Ten + "Items/1"));
            // Escape closes the ten-reward dialog, and a disconnect closes the one-reward dialog
            // that the type 3 result opened.
            scene.game.Run("key Escape");
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find(Ten));
            Update("MSG_ENCHANT_MAT_BONUS 3, ({([\"bonus_type\":\"money\",\"amount\":500,]),})", () => GameObject.Find(One) != null);
            MsgM.OnDisconnect();
            scene.game.Wait(0.1f);
            Assert.Null(GameObject.Find(One));
        }

        [Fact]
        public void TenResultsWithNoTypeThenABuyShowTheBalance()
        {
            const string Ten = "/Model/ui_Anim10RewardDialog(Clone)/";
            scene.game.Run("load prefabs/BlackSmith/ui_EnchantMatUI /新界面/全屏界面挂载点");
            // A type 0 result opens the ten-reward dialog with an empty balance.
            Update("MSG_ENCHANT_MAT_BONUS 0, ({([\"bonus_type\":\"enchase_1\",\"amount\":1,\"color\":3,]),})", () => GameObject.Find(Ten + "Items/0/Name") != null);
            Assert.Equal(string.Empty, Text(Ten + "balance/num"));
            // A type 2 result in the same dialog then fills the balance with the money, 35000.
            Update("MSG_ENCHANT_MAT_BONUS 2, ({([\"bonus_type\":\"enchase_2\",\"amount\":2,\"color\":2,]),})", () => Text(Ten + "Items/0/Name") == "[46bfb8]蓝宝石 x2");
            Assert.Equal("35000", Text(Ten + "balance/num"));
        }
    }
}
