/*
 * Checks named formulas run through ScriptM.Formula, which finds a formula by name, passes the
 * remaining arguments and returns the result as the requested type. Most rows pin the edges of
 * each bracket, so a moved bound shows up as a failing row. Tests that read the player set ME.user
 * from LPC text with SetUser. Dispose clears it and gappMode, so that static state does not reach
 * the next test.
 */
using System;
using Logic;
using Logic.LPC;
using Xunit;

namespace Game.Tests
{
    public class FormulaTests : IDisposable
    {
        public void Dispose()
        {
            ME.user = null;
            OptionM.gappMode = false;
        }

        static void SetUser(string data)
        {
            // Wraps the parsed LPC mapping as the current user, which the gamble formulas read.
            ME.user = new Property(LPCRestoreString.RestoreFromString(data));
        }

        // The dispatcher

        [Fact]
        public void FormulaRunsByNameWithItsArguments()
        {
            Assert.Equal(3888, ScriptM.Formula<int>("CALC_GEM_FOR_EXTEND_LIBRARY", 3));
            Assert.Equal(L.CALC_JIGSAW_REWARD_SUIT_19_1 + L.CALC_JIGSAW_REWARD_SUIT_19_2 + L.CALC_JIGSAW_REWARD_SUIT_19_3,
                ScriptM.Formula<string>("CALC_JIGSAW_REWARD_SUIT_19", new object[] { 0 }));
            Assert.Equal(988, ScriptM.Formula<LPCValue>("CALC_COST_FOR_LIGHT_GOD_FIRE").AsMapping["cost"].AsInt);
        }

        [Fact]
        public void FormulaCallsAnotherFormula()
        {
            // Max HP at level 20 is 1000 + 19 * 100 = 2900; buff level 10 takes 10 * 0.0015 of it.
            LPCValue saliva = ScriptM.Formula<LPCValue>("CALC_INSECT_TOXIC_SALIVA", 10, 20);
            Assert.Equal("({({2866,43,}),({2865,43,}),})", saliva.ToString());
        }

        [Fact]
        public void UnknownFormulaFailsNamingIt()
        {
            Exception e = Assert.Throws<MissingMethodException>(() => ScriptM.Formula<int>("CALC_NO_SUCH_FORMULA", 1));
            Assert.Contains("CALC_NO_SUCH_FORMULA", e.Message);
        }

        // Mop-up cost: [type, value] by the run of the day

        [Theory]
        [InlineData(1, 12, "money", 1200)]
        [InlineData(20, 12, "money", 1200)]
        [InlineData(21, 12, "gem", 1)]
        [InlineData(25, 12, "gem", 1)]
        [InlineData(26, 12, "gem", 5)]
        [InlineData(31, 12, "gem", 10)]
        [InlineData(36, 12, "gem", 15)]
        [InlineData(40, 12, "gem", 15)]
        [InlineData(41, 12, "gem", 20)]
        [InlineData(50, 12, "gem", 20)]
        [InlineData(51, 12, "money", 0)]
        [InlineData(0, 12, "money", 0)]
        public void MopUpCostByRun(int run, int instanceLevel, string type, int value)
        {
            // At level 12, runs 1 to 20 cost 1200 money and 21 to 25 one gem. The gem cost becomes
            // 5, 10 and 15 from runs 26, 31 and 36, through 40, then 20 for 41 to 50. Run 0 or
            // anything past 50 gives money 0.
            LPCArray cost = ScriptM.Formula<LPCValue>("CALC_INSTANCE_MOP_UP_COST", run, instanceLevel).AsArray;
            Assert.Equal(type, cost[0].AsString);
            Assert.Equal(value, cost[1].AsInt);
        }

        // God combat: the first is free (null), then gem brackets; no attempt gives an empty mapping

        [Fact]
        public void GodCombatFirstIsNullAndNoneIsEmpty()
        {
            Assert.Null(ScriptM.Formula<LPCValue>("CALC_COST_FOR_START_GOD_COMBAT", 1));
            Assert.Equal(0, ScriptM.Formula<LPCValue>("CALC_COST_FOR_START_GOD_COMBAT", 0).AsMapping.Count);
        }

        [Theory]
        [InlineData(2, 38)]
        [InlineData(5, 38)]
        [InlineData(6, 68)]
        [InlineData(10, 68)]
        [InlineData(11, 98)]
        public void GodCombatCostByAttempt(int times, int cost)
        {
            // Attempts 2 to 5 cost 38, 6 to 10 cost 68, and 98 from 11.
            Assert.Equal(cost, ScriptM.Formula<LPCValue>("CALC_COST_FOR_START_GOD_COMBAT", times).AsMapping["cost"].AsInt);
        }

        // Instance gamble: priced from the player's gamble_cost level

        [Theory]
        [InlineData("([])", 2)]
        [InlineData("([\"gamble_cost\":5,])", 2)]
        [InlineData("([\"gamble_cost\":([\"level\":5,]),])", 1)]
        [InlineData("([\"gamble_cost\":([\"level\":5,]),])", 8)]
        public void GambleCostIsNullWithoutDataOrOutsideDraws2To7(string user, int times)
        {
            // Null when gamble_cost is missing or not a mapping with a level, and for draws 1 and
            // 8, outside 2 to 7.
            SetUser(user);
            Assert.Null(ScriptM.Formula<LPCValue>("CALC_INSTANCE_GAMBEL_COST", times));
        }

        [Theory]
        [InlineData(2, 500, "CALC_INSTANCE_GAMBEL_COST_1")]
        [InlineData(3, 2000, "CALC_INSTANCE_GAMBEL_COST_2")]
        [InlineData(4, 15, "CALC_INSTANCE_GAMBEL_COST_3")]
        [InlineData(5, 45, "CALC_INSTANCE_GAMBEL_COST_4")]
        [InlineData(6, 95, "CALC_INSTANCE_GAMBEL_COST_5")]
        [InlineData(7, 195, "CALC_INSTANCE_GAMBEL_COST_6")]
        public void GambleCostByDraw(int times, int cost, string tag)
        {
            // At level 5, draw n is tagged with text number n - 1.
            SetUser("([\"gamble_cost\":([\"level\":5,]),])");
            LPCMapping m = ScriptM.Formula<LPCValue>("CALC_INSTANCE_GAMBEL_COST", times).AsMapping;
            Assert.Equal(cost, m["cost"].AsInt);
            Assert.Equal(L._(tag), m["tag"].AsString);
        }

        [Fact]
        public void GambleCostInGappModeIsMoneyTenThousandFold()
        {
            SetUser("([\"gamble_cost\":([\"level\":5,]),])");
            OptionM.gappMode = true;
            LPCMapping m = ScriptM.Formula<LPCValue>("CALC_INSTANCE_GAMBEL_COST", 7).AsMapping;
            // In gapp mode draw 7 costs 195 × 10000 = 1950000 and carries the first tag instead of
            // the sixth.
            Assert.Equal(1950000, m["cost"].AsInt);
            Assert.Equal(L.CALC_INSTANCE_GAMBEL_COST_1, m["tag"].AsString);
        }

        // Great godhead: past level 50 every bonus is earned in full, the steps of 1 at 5

        [Fact]
        public void GreatGodheadAtLevel54IsAsAtLevel50()
        {
            // Compared as LPC text, so the whole result must match, not just one field.
            Assert.Equal(ScriptM.Formula<LPCValue>("EX_SKILLS_PROP_GREAT_GODHEAD", 50).ToString(), ScriptM.Formula<LPCValue>("EX_SKILLS_PROP_GREAT_GODHEAD", 54).ToString());
        }

        [Fact]
        public void GambleCostAtLevelZeroIsEmpty()
        {
            SetUser("([\"gamble_cost\":([\"level\":0,]),])");
            // A level of 0 yields an empty mapping, unlike the null for missing data.
            Assert.Equal(0, ScriptM.Formula<LPCValue>("CALC_INSTANCE_GAMBEL_COST", 2).AsMapping.Count);
        }

        // Bank: gem cost rising with the exchange of the day, money at a rate growing with level

        [Theory]
        [InlineData(0, 0)]
        [InlineData(1, 10)]
        [InlineData(2, 20)]
        [InlineData(5, 20)]
        [InlineData(6, 50)]
        [InlineData(10, 50)]
        [InlineData(11, 100)]
        [InlineData(20, 100)]
        [InlineData(21, 200)]
        public void BankExchangeCostByExchange(int n, int gem)
        {
            // Exchange 0 is free, 1 costs 10, 2 to 5 cost 20, 6 to 10 cost 50, 11 to 20 cost 100,
            // and 200 from 21.
            Assert.Equal(gem, ScriptM.Formula<int>("CALC_BANK_EXCHANGE_COST", n));
        }

        [Theory]
        [InlineData(1, 12, 22000)]
        [InlineData(2, 12, 44000)]
        [InlineData(1, 30, 40000)]
        [InlineData(1, 0, 11000)]
        [InlineData(0, 12, 0)]
        public void BankExchangeGetIsCostTimesLevelRate(int n, int level, int money)
        {
            // Money scales with the count: two exchanges at level 12 give 2 × 22000 = 44000. The
            // rate per exchange is 11000 at level 0, 22000 at 12 and 40000 at 30, and zero
            // exchanges give 0.
            Assert.Equal(money, ScriptM.Formula<int>("CALC_BANK_EXCHANGE_GET", n, level));
        }
    }
}
