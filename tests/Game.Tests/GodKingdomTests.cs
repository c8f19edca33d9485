/*
 * Drives the god-kingdom, pet extra-skill and portrait-shop screens through the scene harness.
 * Some tests run against a stub game server: Enter logs in, Update pushes attribute changes, and
 * Got polls the commands the server received. The other tests skip the server and let Load set the
 * player's data and server time directly. Every screen object is found by an absolute GameObject
 * path built from the path constants. Dispose clears the static selections and the in-game flag so
 * that they do not carry from one test into the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logic;
using Logic.LPC;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    /// <summary>
    /// Each xUnit test gets a new instance, so scene, received and server are per test; the statics
    /// reset in Dispose are shared by all tests.
    /// </summary>
    public class GodKingdomTests : IDisposable
    {
        /// <summary>
        /// Root of the kingdom screen; the other paths in these tests are appended to it or to the
        /// constants below.
        /// </summary>
        const string G = "/新界面/ui_GodKingdomUI(Clone)/";
        /// <summary>
        /// Button bar inside a screen's info panel, appended to G, Pet, Shop or Bag. In these tests
        /// child "0" closes or goes back and child "1" is the screen's action.
        /// </summary>
        const string Bar = "InfoPanel(Clone)/Panel/按钮(右->左)/";
        /// <summary>
        /// The skill-setting and rank screens hang under /Model, not under /新界面 like the kingdom
        /// screen.
        /// </summary>
        const string Set = "/Model/ui_GodKingdomSetSkillUI(Clone)/";
        const string Rank = "/Model/ui_GodRankDialog(Clone)/";
        const string Pet = "/新界面/ui_PetExSkill(Clone)/";
        const string Bag = "/新界面/全屏界面挂载点/ui_Baggage(Clone)/";
        const string Shop = "/新界面/全屏界面挂载点/ui_PortraitShop(Clone)/";
        /// <summary>
        /// Yes/no dialog; the tests read its title and text and tap its ok or cancel child.
        /// </summary>
        const string Dialog = "/Model/BoolDialog(Clone)/";
        /// <summary>
        /// LPC mapping fragment for the user_god_info field, ending in a comma so it can be spliced
        /// into Load and Update strings. Its rid u2002 is not the player's, so someone else rules.
        /// </summary>
        const string Other = "\"user_god_info\":([\"rid\":\"u2002\",\"rank\":\"战神\",\"name\":\"雷霆\",\"style\":1,\"time\":1699000000,]),";
        /// <summary>
        /// Same fragment with the player's own rid u1001 and an empty rank, so the player is the
        /// ruler and has not picked a title yet.
        /// </summary>
        const string Ruler = "\"user_god_info\":([\"rid\":\"u1001\",\"rank\":\"\",\"name\":\"冒险者\",\"style\":1,\"time\":1700000000,]),";
        readonly Scene scene = new Scene();
        /// <summary>
        /// Written from the server's Received handler and read by Got, always under a lock on the
        /// list itself.
        /// </summary>
        readonly List<string> received = new List<string>();
        /// <summary>
        /// Stays null in tests that only call Load, which is why Dispose checks it.
        /// </summary>
        GameServer.Server server;

        /// <summary>
        /// Clears the static UI selections so that a selected item left from one test cannot make
        /// the next test's taps toggle or skip work.
        /// </summary>
        public void Dispose()
        {
            scene.Dispose();
            if (server != null) server.Stop();
            ME.isInGame = false;
            GodKingdomItem.selectedItem = null;
            GodRankDialogItem.selectedItem = null;
            GodSetSkillItem.selecteType1 = GodSetSkillItem.selecteType2 = GodSetSkillItem.selecteType3 = null;
            PortraitItem.selectdItem = null;
            PortraitItem.lastGrayBuyBtn = null;
        }

        /// <summary>
        /// The handler is attached before login so no command sent after login is missed. RunUntil
        /// returns false when its wait ends without success, so the Assert turns a failed login
        /// into a test failure.
        /// </summary>
        void Enter(string playerFile = "stubs/GameServer/player.lpc")
        {
            server = Scene.StartServer(playerFile);
            // The lock matches the one in Got, so a command cannot be added while Contains is
            // scanning the list.
            server.Received += t => { lock (received) received.Add(t); };
            scene.game.Run("login hero");
            Assert.True(scene.game.RunUntil(() => ME.isInGame));
        }

        /// <summary>For the rules: the player's data without a server.</summary>
        void Load(string data, int serverTime = 1700000000)
        {
            // The data is LPC mapping text. No server runs here, so ServerTime is set by hand. The
            // rules compare stored times against it, such as the challenge's day and a portrait's
            // expiry.
            ME.user = new Property(LPCRestoreString.RestoreFromString(data));
            ME.isInGame = true;
            Communicate.ServerTime = serverTime;
        }

        /// <summary>
        /// Runs a console line, waits for the screen's object to exist, then lets 0.1 s pass before
        /// the caller asserts on it.
        /// </summary>
        void Open(string line, string path)
        {
            scene.game.Run(line);
            Assert.True(scene.game.RunUntil(() => GameObject.Find(path) != null));
            scene.game.Wait(0.1f);
        }

        void Update(string dbase, Func<bool> done)
        {
            // The update targets rid u1001, the player the stub server logs in. The fragment needs
            // its trailing comma to sit inside the mapping.
            server.SendLine("MSG_UPDATE_ATTRIB \"u1001\", ([" + dbase + "])");
            // done is the caller's sign that the update has reached the screen; a timeout fails
            // the test.
            Assert.True(scene.game.RunUntil(done));
        }

        /// <summary>
        /// Compares the whole serialized command text, arguments included, so a command with other
        /// arguments does not match.
        /// </summary>
        bool Got(string cmd) { return scene.game.RunUntil(() => { lock (received) return received.Contains(cmd); }); }
        static string Tex(string path) { return GameObject.Find(path).GetComponent<UITexture>().mainTexture.name; }
        /// <summary>
        /// Counts as "takes taps" only when the object has a BoxCollider and that collider is
        /// enabled.
        /// </summary>
        static bool Takes(string path) { BoxCollider c = GameObject.Find(path).GetComponent<BoxCollider>(); return c != null && c.enabled; }

        [Fact]
        public void KingdomShowsTheRulerLightsTheFireChallengesAndAsksForTheLog()
        {
            Enter();
            Open("load prefabs/GodKingdom/ui_GodKingdomUI", G + "GodBtn");
            // The stub player is not the ruler, so the god panel shows another player's rank and
            // name in grey.
            Assert.Equal("[d9d9d9]战神 雷霆", Text(G + "KingdomPanel/God/name"));
            Assert.Equal(L.GodKingdomUI_6 + GodKingdomM.GetBeGodTime(1699000000), Text(G + "KingdomPanel/God/time"));
            Assert.Equal("portrait_2", Tex(G + "KingdomPanel/God/iconTx"));
            // RightTop is shown only to the ruler; compare the Ruler rows of the theory below.
            Assert.False(Active(G + "RightTop"));
            Assert.Equal("[ffc75a]现在的神：战神 雷霆\n" + L.GodKingdomM_6, Text(G + "InfoPanel(Clone)/text"));

            scene.game.Run("tap " + G + "KingdomPanel/Items/0");
            // Item 0 is the fire; lighting it costs 988 gems.
            Assert.Equal("988", Text(G + Bar + "1/cost/num"));
            Assert.Equal(L.GodKingdomM_2, Text(G + "InfoPanel(Clone)/text"));
            scene.game.Run("tap " + G + Bar + "1");
            // With too few gems the tap only shows a message and opens no confirmation.
            Assert.Equal(L.GodKingdomUI_1, Text("/新界面/Message(Clone)/Label"));
            Assert.False(Active(Dialog));
            // The wait checks 2030, not 2000: QueryGem comes out 30 higher than the gem field just
            // sent.
            Update("\"gem\":2000,", () => ME.user.QueryGem() == 2030);
            scene.game.Run("tap " + G + Bar + "1");
            Assert.Equal(string.Format(L.GodKingdomUI_2, 988), Text(Dialog + "text"));
            scene.game.Run("tap " + Dialog + "ok");
            Assert.True(Got("({\"CMD_LIGHT_USER_GOD_FIRE\",})"));

            // Once the fire is lit its button turns grey and the challenge item opens.
            Update("\"god_fire\":1,", () => Grey(G + Bar + "1"));
            Assert.Equal(L.GodKingdomM_1, Text(G + "InfoPanel(Clone)/text"));
            Assert.False(Grey(G + "KingdomPanel/Items/1"));
            scene.game.Run("tap " + G + "KingdomPanel/Items/1");
            Assert.Equal(L.ScrollInfoPanel_1, Text(G + Bar + "1/cost/num"));
            // The challenge is free, and 0 is the number of challenges already used today.
            Assert.Equal(string.Format(L.GodKingdomM_4, 0), Text(G + "InfoPanel(Clone)/text"));
            scene.game.Run("tap " + G + Bar + "1");
            Assert.True(Got("({\"CMD_START_GOD_COMBAT\",})"));
            // Starting a challenge also sets GodKingdom_Fight to 1 on the local player.
            Assert.Equal(1, ME.user.QueryAttrib("GodKingdom_Fight"));

            scene.game.Run("tap " + G + "NoteBtn");
            Assert.True(Got("({\"CMD_GET_GOD_KINGDOM_LOG\",})"));
            // The log replaces the kingdom panel and hides the action button, leaving only the
            // bar's close button.
            Assert.True(Active(G + "NoteRecordPanel") && !Active(G + "KingdomPanel") && !Active(G + Bar + "1"));
            scene.game.Run("tap " + G + Bar + "0");
            scene.game.Wait(0.1f);
            Assert.False(Active(G));
        }

        [Theory]
        [InlineData(0, 0, null)]
        [InlineData(2, 0, "38")]
        [InlineData(5, 0, "68")]
        [InlineData(10, 0, "98")]
        [InlineData(10, 2, null)]
        public void ChallengeIsFreeFirstThenCostsByTheTimesUsedToday(int times, int daysAgo, string cost)
        {
            // The record's time lies daysAgo × 86400 seconds before the server time Load sets. The
            // player has 37 gems, less than the cheapest cost of 38, so every paid row ends on the
            // message.
            Load("([\"gem\":37,\"god_fire\":1,\"god_combat_info\":([\"time\":" + (1700000000 - daysAgo * 86400) + ",\"times\":" + times + ",]),])");
            Open("load prefabs/GodKingdom/ui_GodKingdomUI", G + "GodBtn");
            scene.game.Run("tap " + G + "KingdomPanel/Items/1");
            // A free challenge shows the ScrollInfoPanel_1 text instead of a price.
            Assert.Equal(cost ?? L.ScrollInfoPanel_1, Text(G + Bar + "1/cost/num"));
            scene.game.Run("tap " + G + Bar + "1");
            // Too few gems for a paid challenge; a free one starts at once.
            Assert.Equal(cost != null, Active("/新界面/Message(Clone)"));
            Assert.Equal(cost == null ? 1 : 0, ME.user.QueryAttrib("GodKingdom_Fight"));
        }

        [Theory]
        [InlineData(Other, 0, true, true, false)]
        [InlineData(Other, 1, false, true, true)]
        [InlineData(Ruler, 0, true, true, false)]
        [InlineData(Ruler, 1, false, false, true)]
        public void ItemsAndButtonsGreyByTheFireAndTheRule(string god, int fire, bool challengeGrey, bool skillGrey, bool fireButtonGrey)
        {
            Load("([\"rid\":\"u1001\",\"god_fire\":" + fire + "," + god + "\"user_portrait_info\":({2,1800000000,}),])");
            Open("load prefabs/GodKingdom/ui_GodKingdomUI", G + "GodBtn");
            Assert.Equal(new[] { false, challengeGrey, skillGrey, true }, Enumerable.Range(0, 4).Select(i => Grey(G + "KingdomPanel/Items/" + i)));
            Assert.Equal(new[] { true, !challengeGrey, !skillGrey, false }, Enumerable.Range(0, 4).Select(i => Takes(G + "KingdomPanel/Items/" + i)));
            Assert.Equal(god == Ruler, Active(G + "RightTop"));
            scene.game.Run("tap " + G + "KingdomPanel/Items/0");
            // The fire button is grey exactly when the fire is already lit.
            Assert.Equal(fireButtonGrey, Grey(G + Bar + "1"));
            // A grey challenge item cannot be opened, so there is no challenge button to check.
            if (challengeGrey) return;
            scene.game.Run("tap " + G + "KingdomPanel/Items/1");
            // The ruler can't challenge himself.
            Assert.Equal(god == Ruler, Grey(G + Bar + "1"));
        }

        [Fact]
        public void RulerPicksOneOfFourTitlesOrTheCountdownClosesTheDialog()
        {
            Enter();
            Open("load prefabs/GodKingdom/ui_GodKingdomUI", G + "GodBtn");
            // Pushing the Ruler fragment makes the logged-in player the ruler, and RightTop
            // appearing shows the update arrived.
            Update(Ruler, () => Active(G + "RightTop"));
            server.SendLine("MSG_CHOICE_GOD_RANK");
            Assert.True(scene.game.RunUntil(() => Active(Rank + "confirm")));
            scene.game.Wait(0.1f);
            Assert.Equal(new[] { "[ffc75a]战神", "[ffc75a]武神", "[ffc75a]霸王", "[ffc75a]天帝" }, Enumerable.Range(0, 4).Select(i => Text(Rank + i + "/name")));
            // The countdown shown starts at 60.
            Assert.Equal(string.Format(L.GodRankDialog_1, 60), Text(Rank + "tip"));
            // The first title is selected when the dialog opens.
            Assert.True(Active(Rank + "0/Select"));
            scene.game.Run("tap " + Rank + "2");
            Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(i => Active(Rank + i + "/Select")));
            scene.game.Run("tap " + Rank + "confirm");
            Assert.True(Got("({\"CMD_CHOICE_GOD_RANK\",\"霸王\",})"));
            // Confirming renames the ruler on the kingdom panel at once, before the server
            // answers.
            Assert.Equal("[d9d9d9]霸王 冒险者", Text(G + "KingdomPanel/God/name"));
            scene.game.Wait(0.1f);
            Assert.False(Active(Rank));

            server.SendLine("MSG_CHOICE_GOD_RANK");
            Assert.True(scene.game.RunUntil(() => Active(Rank + "confirm")));
            // After 55 s the dialog is still open.
            scene.game.Wait(55);
            Assert.True(Active(Rank));
            // Each of the 61 ticks ends on a frame.
            scene.game.Wait(10);
            Assert.False(Active(Rank));
            // Closing by countdown sends nothing: the only title command is the one from the first
            // confirm.
            lock (received) Assert.Single(received, r => r.StartsWith("({\"CMD_CHOICE_GOD_RANK\""));
        }

        [Fact]
        public void ConfirmingWithNoTitlesForTheStyleSendsNoneAndCloses()
        {
            // No style: the table has no titles for him.
            Load("([\"rid\":\"u1001\"," + Ruler + "])");
            Open("load prefabs/GodKingdom/ui_GodKingdomUI", G + "GodBtn");
            // Opens the title dialog directly instead of through a server message.
            GodKingdomUI.OpenSelectRankDialog();
            Assert.True(scene.game.RunUntil(() => Active(Rank + "confirm")));
            scene.game.Wait(0.1f);
            scene.game.Run("tap " + Rank + "confirm");
            scene.game.Wait(0.1f);
            Assert.False(Active(Rank));
            // With no title chosen, the name keeps an empty rank before the space.
            Assert.Equal("[d9d9d9] 冒险者", Text(G + "KingdomPanel/God/name"));
        }

        [Fact]
        public void RulerSetsSkillsTierByTierUntilANewRulerClosesThem()
        {
            Enter();
            Open("load prefabs/GodKingdom/ui_GodKingdomUI", G + "GodBtn");
            scene.game.Run("tap " + G + "KingdomPanel/Items/0");
            // The update lights the fire, makes the player ruler and stores skill 13. The skill
            // item no longer being grey shows it arrived.
            Update("\"god_fire\":1," + Ruler + "\"user_god_skill_info\":([\"skill_id\":13,]),", () => !Grey(G + "KingdomPanel/Items/2"));
            scene.game.Run("tap " + G + "KingdomPanel/Items/2");
            Assert.True(scene.game.RunUntil(() => Active(Set + "desc")));
            // The stored skill is chosen, and opens the second tier.
            Assert.True(Active(Set + "Tier1/13/Select"));
            Assert.Equal("神技_13", GameObject.Find(Set + "icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("[ffc75a]神愈[d9d9d9]：全体灵宠生命上限提升", Text(Set + "desc"));
            Assert.False(Grey(Set + "Tier2"));
            Assert.True(Grey(Set + "Tier3"));

            // Another rid becomes ruler. That closes the open skill screen and shows
            // GodKingdomUI_8 with the new rank and name.
            Update("\"user_god_info\":([\"rid\":\"u3003\",\"rank\":\"魔神\",\"name\":\"风暴\",\"style\":2,\"time\":1700100000,\"portrait_id\":\"0\",]),", () => !Active(Set));
            Assert.Equal(string.Format(L.GodKingdomUI_8, "魔神", "风暴"), Text("/新界面/Message(Clone)/Label"));
            Assert.Equal("[d9d9d9]魔神 风暴", Text(G + "KingdomPanel/God/name"));
            // With portrait_id "0" the god icon is a sprite, here named "2", matching the new
            // ruler's style 2.
            Assert.Equal("2", GameObject.Find(G + "KingdomPanel/God/icon").GetComponent<UISprite>().spriteName);
            // The player is no longer ruler, so the skill item greys again and RightTop hides.
            Assert.True(Grey(G + "KingdomPanel/Items/2") && !Active(G + "RightTop"));
        }

        [Fact]
        public void SkillTiersOpenInOrderAndAnEarlierChoiceClearsTheLaterOnes()
        {
            Load("([\"rid\":\"u1001\",\"god_fire\":1," + Ruler + "\"user_portrait_info\":({2,1800000000,}),])");
            Open("load prefabs/GodKingdom/ui_GodKingdomUI", G + "GodBtn");
            scene.game.Run("tap " + G + "KingdomPanel/Items/2");
            Assert.True(scene.game.RunUntil(() => Active(Set + "desc")));
            // With no stored skill the description shows the GodKingdomSetSkill_1 text.
            Assert.Equal(L.GodKingdomSetSkill_1, Text(Set + "desc"));
            Assert.True(Grey(Set + "Tier2") && Grey(Set + "Tier3"));
            // Tiers 2 and 3 are grey, so taps on them select nothing.
            scene.game.Run("tap " + Set + "Tier2/21");
            scene.game.Run("tap " + Set + "Tier3/31");
            Assert.False(Active(Set + "Tier2/21/Select") || Active(Set + "Tier3/31/Select"));

            // After these taps tier 1 holds 11 and tier 2 holds 22. Picking 22 replaced 21 in tier
            // 2 and cleared 31 from tier 3, so only two description lines remain.
            foreach (string s in new[] { "Tier1/11", "Tier2/21", "Tier3/32", "Tier3/31", "Tier2/22" }) scene.game.Run("tap " + Set + s);
            Assert.Equal("[ffc75a]神威[d9d9d9]：全体灵宠攻击提升\n[ffc75a]坚壁[d9d9d9]：受到的伤害降低", Text(Set + "desc"));
            Assert.False(Active(Set + "Tier2/21/Select") || Active(Set + "Tier3/31/Select") || Active(Set + "Tier3/32/Select"));
            // A chosen tier 2 opens tier 3.
            Assert.False(Grey(Set + "Tier3"));
            scene.game.Run("tap " + Set + "Tier3/33");
            // One description line per chosen tier, so three tiers give three lines.
            Assert.Equal(3, Text(Set + "desc").Split('\n').Length);

            // Changing tier 1 clears tiers 2 and 3 and greys tier 3 again, leaving tier 2 open.
            scene.game.Run("tap " + Set + "Tier1/12");
            Assert.Equal("[ffc75a]神盾[d9d9d9]：全体灵宠防御提升", Text(Set + "desc"));
            Assert.Equal("神技_12", GameObject.Find(Set + "icon").GetComponent<UISprite>().spriteName);
            Assert.False(Active(Set + "Tier1/11/Select") || Active(Set + "Tier2/22/Select") || Active(Set + "Tier3/33/Select"));
            Assert.True(!Grey(Set + "Tier2") && Grey(Set + "Tier3"));
            scene.game.Run("tap " + Set + "close");
            scene.game.Wait(0.1f);
            Assert.False(Active(Set));
        }

        [Fact]
        public void PetLearnsTheScrollsSkillFromTheBag()
        {
            Enter("tests/Game.Tests/data/petexskill.lpc");
            // Container/0 of the bag holds the skill scroll from the petexskill.lpc player data.
            Open("load prefabs/Baggage/ui_Baggage /新界面/全屏界面挂载点", Bag + "Container/0");
            scene.game.Run("tap " + Bag + "Container/0");
            scene.game.Run("tap " + Bag + Bar + "1");
            Assert.True(scene.game.RunUntil(() => Active(Pet + "Title(Clone)/clue")));
            Assert.Equal("火焰狐", Text(Pet + "Title(Clone)/clue"));
            Assert.Equal(L.PetExSkillUI_1, Text(Pet + "Title(Clone)/title"));
            // Slot 0 shows the scroll's skill, slot 1 a skill the pet already has at level 2, and
            // slot 2 is empty.
            Assert.Equal("[ffc75a]神佑", Text(Pet + "Skill/0/Name"));
            Assert.Equal("[46bfb8]坚韧", Text(Pet + "Skill/1/Name"));
            Assert.Equal("[d9d9d9]2级", Text(Pet + "Skill/1/Level"));
            Assert.Equal("", Text(Pet + "Skill/2/Name"));

            scene.game.Run("tap " + Pet + "Skill/0");
            // The scroll's skill description ends with its gold price, 2000.
            Assert.Equal("[ffc75a]神佑\n[d9d9d9]受到致命伤害时有几率保留一点生命\n[d9d9d9]用神技卷轴学习需要2000金币", Text(Pet + "InfoPanel(Clone)/text"));
            scene.game.Run("tap " + Pet + "Skill/2/learn");
            Assert.Equal("[b6ff83]" + L.BaggageContainerUI_36, Text(Dialog + "title"));
            Assert.Equal(string.Format(L.BaggageContainerUI_34, "[d9d9d9]", "[ffc75a]", "[ffc75a]", "火焰狐", "神佑", 2000), Text(Dialog + "text"));
            scene.game.Run("tap " + Dialog + "ok");
            // Learning into the empty slot sends the pet rid, the scroll rid and 0.
            Assert.True(Got("({\"CMD_ADD_PET_EX_SKILL\",\"p1001\",\"i4\",0,})"));
            scene.game.Wait(0.1f);
            Assert.False(Active(Pet));

            scene.game.Run("tap " + Bag + Bar + "1");
            Assert.True(scene.game.RunUntil(() => Active(Pet + "Skill/1/learn")));
            scene.game.Run("tap " + Pet + "Skill/1/learn");
            scene.game.Run("tap " + Dialog + "ok");
            // Learning over the occupied slot 1 sends 3 as the last argument instead of 0.
            Assert.True(Got("({\"CMD_ADD_PET_EX_SKILL\",\"p1001\",\"i4\",3,})"));
            scene.game.Run("tap " + Bag + Bar + "1");
            Assert.True(scene.game.RunUntil(() => Active(Pet + "Skill/1/learn")));
            scene.game.Run("tap " + Pet + Bar + "0");
            scene.game.Wait(0.1f);
            Assert.False(Active(Pet));
        }

        [Theory]
        [InlineData("([1:1,3:2,])", 3, 0)]
        [InlineData("([20:1,4:1,3:2,])", 3, 4)]
        [InlineData("([3:2,4:1,2:5,])", 2, 4)]
        public void PetSlotsShowItsExtraSkillsButTheHiddenOnes(string exSkills, int first, int second)
        {
            Load("([\"rid\":\"u1001\",\"page_size\":([\"1\":20,]),\"formation\":({\"p1\",}),\"carry\":([\"0-1-0\":([\"rid\":\"i4\",\"class_id\":54508,\"ex_skill_id\":2,]),"
                + "\"0-2-0\":([\"rid\":\"p1\",\"class_id\":3001,\"name\":\"火焰狐\",\"ex_skills\":" + exSkills + ",]),]),])");
            Open("load prefabs/Baggage/ui_Baggage /新界面/全屏界面挂载点", Bag + "Container/0");
            scene.game.Run("tap " + Bag + "Container/0");
            scene.game.Run("tap " + Bag + Bar + "1");
            Assert.True(scene.game.RunUntil(() => Active(Pet + "Title(Clone)/clue")));
            Assert.Equal(new[] { 2, first, second }, PetExSkillUI.singleton.skill.Select(s => s.GetComponent<PetExSkillItem>().skillID));
        }

        [Fact]
        public void PortraitShopListsThePortraitsAndBuysOne()
        {
            Enter();
            // The portrait in use runs out at 2000000000: 3472 days 5 hours 20 minutes from now.
            server.SendLine("MSG_SERVER_TIME 1699999970");
            // The wait ends once the sent time has replaced the server time the stub login set.
            Assert.True(scene.game.RunUntil(() => Communicate.ServerTime < 1800000000));
            scene.game.Run("scene prefabs/MainMenu/MainScreen");
            scene.game.Run("tap /新界面/Portrait/Frame");
            Assert.True(scene.game.RunUntil(() => Active(Shop + "Panel/page")));
            scene.game.Wait(0.1f);
            GameObject[] cells = GameObject.Find(Shop + "Panel/Grid").transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
            // Page 1 holds six portraits. The price shown depends on the cell, and the frame
            // colour sprite differs by cell.
            Assert.Equal(new[] { "50", "200", "200", "500", "800", "1500" }, cells.Select(c => U3DUtil.FindChild(c, "itemOb/buy/money").GetComponent<UILabel>().text));
            Assert.Equal(new[] { "图标（绿）", "图标（蓝）", "图标（蓝）", "图标（黄）", "图标（黄）", "图标（暗金）" }, cells.Select(c => U3DUtil.FindChild(c, "itemOb/color").GetComponent<UISprite>().spriteName));
            Assert.Equal("small_1", U3DUtil.FindChild(cells[0], "itemOb/icon").GetComponent<UITexture>().mainTexture.name);
            // Page 1 of 2; the second page is checked in the paging theory below.
            Assert.Equal("1/2", Text(Shop + "Panel/page"));
            // The first cell is selected when the shop opens, so the info panel describes it.
            Assert.Equal("[b6ff83]英雄本色\n[d9d9d9]换上英雄装束的头像\n" + string.Format(L.PortraitShop_8, 50, 3), Text(Shop + "InfoPanel(Clone)/text"));
            Assert.Equal("monstericon_25", Tex(Shop + "Panel/Cur/icon"));
            Assert.Equal("[d9d9d9]属性加成：[46bfb8]攻击+10", Text(Shop + "Panel/Cur/desc"));
            // The portrait in use can't be bought again.
            Assert.True(GrayCtr.IsGray(U3DUtil.FindChild(cells[1], "itemOb/buy")) && !U3DUtil.FindChild(cells[1], "itemOb/buy").GetComponent<BoxCollider>().enabled);

            // The portrait in use shows its remaining time through PortraitShop_7 instead of a
            // price text.
            cells[1].SendMessage("OnClick");
            Assert.Equal("[46bfb8]烈焰狐\n[d9d9d9]火焰狐的头像，佩戴时攻击提升\n" + string.Format(L.PortraitShop_7, 3472, 5, 20) + "[d9d9d9]属性加成：[46bfb8]攻击+10", Text(Shop + "InfoPanel(Clone)/text"));
            U3DUtil.FindChild(cells[0], "itemOb/buy").SendMessage("OnClick");
            // Buying while another portrait is still in use warns that it gets replaced, and names
            // both portraits and the time left on the old one.
            Assert.Equal(string.Format(L.PortraitItem_1, "[b6ff83]", "英雄本色", "烈焰狐", "[b6ff83]", 3472, 5, 20), Text(Dialog + "text"));
            scene.game.Run("tap " + Dialog + "ok");
            Assert.True(Got("({\"CMD_BUY_PORTRAIT\",1,})"));

            // Portrait 1 now runs until 1700259200. That is 259230 s after 1699999970, or 3 days
            // and 30 s.
            Update("\"user_portrait_info\":({1,1700259200,}),\"gem\":70,", () => Tex(Shop + "Panel/Cur/icon") == "small_1");
            Assert.Equal(L.PortraitShop_9, Text(Shop + "Panel/Cur/desc"));
            // The grey buy button moves to the new portrait, and the old one can be bought again.
            Assert.True(GrayCtr.IsGray(U3DUtil.FindChild(cells[0], "itemOb/buy")) && !GrayCtr.IsGray(U3DUtil.FindChild(cells[1], "itemOb/buy")));
            // 3 days and 30 s show as 3, 0, 0, because the seconds are dropped.
            Assert.EndsWith(string.Format(L.PortraitShop_7, 3, 0, 0), Text(Shop + "InfoPanel(Clone)/text"));
            scene.game.Run("tap " + Shop + Bar + "0");
            Assert.True(scene.game.RunUntil(() => !Active(Shop)));
        }

        [Theory]
        [InlineData(50, "0", true)]
        [InlineData(49, "0", false)]
        [InlineData(50, "({2,1700090030,})", true)]
        public void BuyingAsksToConfirmOrOffersARecharge(int gem, string portrait, bool enough)
        {
            Load("([\"rid\":\"u1001\",\"style\":1,\"gem\":" + gem + ",\"user_portrait_info\":" + portrait + ",])");
            // Opens the shop directly instead of from the main screen's portrait frame.
            FullScreenUICtr.Open("prefabs/PortraitShop/PortraitShop", prefab => FullScreenHardPoint.Attach(prefab));
            Assert.True(scene.game.RunUntil(() => Active(Shop + "Panel/page")));
            scene.game.Wait(0.1f);
            scene.game.Run("tap " + Shop + "Panel/Grid/Item(Clone)/itemOb/buy");
            string text = !enough ? L.MenuFactory_2 : portrait == "0" ? string.Format(L.PortraitItem_2, 50, "[b6ff83]", "英雄本色")
                : string.Format(L.PortraitItem_1, "[b6ff83]", "英雄本色", "烈焰狐", "[b6ff83]", 1, 1, 0);
            Assert.Equal(text, Text(Dialog + "text"));
        }

        [Theory]
        [InlineData("right", "2/2", "20")]
        [InlineData("right right", "1/2", "50")]
        [InlineData("left", "2/2", "20")]
        [InlineData("left left", "1/2", "50")]
        public void PagesWrapAroundAndTheLastHoldsThePlayersOwnPortrait(string taps, string page, string firstPrice)
        {
            Load("([\"rid\":\"u1001\",\"style\":1,\"gem\":0,])");
            FullScreenUICtr.Open("prefabs/PortraitShop/PortraitShop", prefab => FullScreenHardPoint.Attach(prefab));
            Assert.True(scene.game.RunUntil(() => Active(Shop + "Panel/page")));
            scene.game.Wait(0.1f);
            foreach (string t in taps.Split(' ')) scene.game.Run("tap " + Shop + "Panel/" + t);
            Assert.Equal(page, Text(Shop + "Panel/page"));
            GameObject[] cells = GameObject.Find(Shop + "Panel/Grid").transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
            Assert.Equal(firstPrice, U3DUtil.FindChild(cells[0], "itemOb/buy/money").GetComponent<UILabel>().text);
            // After a page change the first cell is selected again.
            Assert.True(Active(Shop + "Panel/Grid/Item(Clone)/select"));
            Assert.Equal(page == "1/2" ? 6 : 2, cells.Count(c => U3DUtil.FindChild(c, "itemOb").activeSelf));
            if (page == "1/2") return;
            // With no portrait bought, the player's own (free, for ever) is the one in use.
            Assert.Equal("small_1", U3DUtil.FindChild(cells[1], "itemOb/icon").GetComponent<UITexture>().mainTexture.name);
            Assert.True(GrayCtr.IsGray(U3DUtil.FindChild(cells[1], "itemOb/buy")));
            cells[1].SendMessage("OnClick");
            // The player's own portrait uses fixed texts instead of a name, description and time.
            Assert.Equal("[d9d9d9]" + L.PortraitM_1 + "\n[d9d9d9]" + L.PortraitM_2 + "\n" + L.PortraitShop_6, Text(Shop + "InfoPanel(Clone)/text"));
        }
    }
}
