/*
 * ConfigTable<S> gives each subclass one lazily loaded instance, read from etc/config plus the
 * class name minus "GameConfig_". Rows keep their cells as strings keyed by column name, and Query
 * converts a cell on each call. FindByKey does a linear search on that text.
 */
using System;
using System.Collections.Generic;
using Logic.LPC;

/// <summary>
/// 配置表的一行
/// </summary>
public interface IRow
{
    T Query<T>(string field);
}

/// <summary>
/// 配置表：Resources 中 etc/config/表名 的文本，第一行为列名，每行一条记录，以制表符分隔
/// </summary>
public class ConfigTable<S> where S : ConfigTable<S>, new()
{
    class Row : IRow
    {
        public Dictionary<string, string> values = new Dictionary<string, string>();

        // 取 int、string、bool 或 LPCValue（按 LPC 存盘字符串解析）；没有的字段为默认值
        public T Query<T>(string field)
        {
            string v;
            if (!values.TryGetValue(field, out v))
            {
                return default(T);
            }
            if (typeof(T) == typeof(LPCValue))
            {
                return (T)(object)LPCRestoreString.RestoreFromString(v);
            }
            if (typeof(T) == typeof(bool))
            {
                // Example: "0" and "" are false; any other text, even "no", is true.
                return (T)(object)(v != "0" && v != string.Empty);
            }
            // A cell that does not parse as the requested type, such as "" read as int, throws
            // FormatException.
            return (T)Convert.ChangeType(v, typeof(T));
        }
    }

    static S _instance;
    List<IRow> rows = new List<IRow>();

    public static S instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new S();
                // Example: GameConfig_god_skill, even when nested, loads "god_skill", because
                // Type.Name excludes the declaring class.
                _instance.Load(typeof(S).Name.Substring("GameConfig_".Length));
            }
            return _instance;
        }
    }

    void Load(string name)
    {
        string[] lines = Logic.GameUtil.Explode(FileUtil2.ReadResourceFile("etc/config/" + name).Replace("\r", string.Empty), "\n");
        if (lines.Length == 0)
        {
            return;
        }
        string[] columns = lines[0].Split('\t');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split('\t');
            Row row = new Row();
            // Cells past the header are dropped; with three columns and two cells, the third field
            // is absent and Query returns its default.
            for (int j = 0; j < columns.Length && j < cells.Length; j++)
            {
                row.values[columns[j]] = cells[j];
            }
            rows.Add(row);
        }
    }

    public List<IRow> Values
    {
        get { return rows; }
    }

    public IRow FindByKey(string field, object value)
    {
        // Compares text, so 20 matches "20" but not "020"; an absent field reads as null and never
        // matches, and a null value throws.
        return rows.Find(delegate(IRow r) { return r.Query<string>(field) == value.ToString(); });
    }
}
