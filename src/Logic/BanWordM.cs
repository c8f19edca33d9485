/*
 * Masks banned words by replacing each configured word in turn with the same number of asterisks.
 */
namespace Logic
{
    /// <summary>
    /// 屏蔽词
    /// </summary>
    public static class BanWordM
    {
        // 屏蔽词表 etc/config/ban_word：word 为屏蔽词
        class GameConfig_ban_word : ConfigTable<GameConfig_ban_word>
        {
        }

        /// <summary>
        /// 把屏蔽词换成同样多的 *
        /// </summary>
        public static string GenHarmoniousWord(string text)
        {
            foreach (IRow row in GameConfig_ban_word.instance.Values)
            {
                string word = row.Query<string>("word");
                // Words are applied in table order, and Replace is ordinal and case-sensitive; for
                // example, a three-letter word becomes ***.
                text = text.Replace(word, new string('*', word.Length));
            }
            return text;
        }
    }
}
