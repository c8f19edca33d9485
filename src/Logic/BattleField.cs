/*
 * Init only writes a trace line tagged BattleField.cs.
 */
namespace Logic
{
    public static class BattleField
    {
        public static void Init()
        {
            App.log.Trace("BattleField.cs", "初始化");
        }
    }
}
