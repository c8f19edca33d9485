/*
 * Packs a carried item position into a dash-separated string and parses it back; Make(1, 2, 3)
 * gives "1-2-3".
 */
namespace Logic
{
    /// <summary>
    /// 携带位置：字符串 "id-page-num"（容器、页、页中序号）
    /// </summary>
    public static class POS
    {
        public static string Make(int id, int page, int num)
        {
            return string.Format("{0}-{1}-{2}", id, page, num);
        }

        public static void Read(string pos, out int id, out int page, out int num)
        {
            // Fewer than three parts throw IndexOutOfRangeException, and non-numeric parts make
            // int.Parse throw FormatException.
            string[] parts = pos.Split('-');
            id = int.Parse(parts[0]);
            page = int.Parse(parts[1]);
            num = int.Parse(parts[2]);
        }
    }
}
