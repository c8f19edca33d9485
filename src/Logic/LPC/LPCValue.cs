/*
 * Defines the LPC value model: a tagged value holding an int, float, string, array or mapping; a
 * mapping keyed by the underlying .NET value; a factory; and a text converter. SaveToString writes
 * the save form recursively. RestoreFromString parses it by recursive descent, passing one cursor
 * index by ref through the helpers. Because mapping keys are compared by their raw value and type,
 * the key 1 and the key "1" are distinct.
 */
global using LPC = Logic.LPC; // 一些文件以 LPC.LPCValue 称呼本命名空间
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Logic.LPC
{
    /// <summary>
    /// LPC 值：整数、浮点、字符串、数组或映射
    /// </summary>
    public class LPCValue
    {
        enum LPCType { Int, Float, String, Array, Mapping }

        LPCType type;
        /// <summary>
        /// Holds a boxed int, float or string, or an LPCArray or LPCMapping, matching type.
        /// </summary>
        object v;

        internal LPCValue(int i) { type = LPCType.Int; v = i; }
        internal LPCValue(float f) { type = LPCType.Float; v = f; }
        /// <summary>
        /// A null string is stored as empty, so AsString never returns null.
        /// </summary>
        internal LPCValue(string s) { type = LPCType.String; v = s ?? string.Empty; }
        internal LPCValue(LPCArray a) { type = LPCType.Array; v = a; }
        internal LPCValue(LPCMapping m) { type = LPCType.Mapping; v = m; }

        public bool IsInt { get { return type == LPCType.Int; } }
        public bool IsFloat { get { return type == LPCType.Float; } }
        public bool IsString { get { return type == LPCType.String; } }
        public bool IsArray { get { return type == LPCType.Array; } }
        public bool IsMapping { get { return type == LPCType.Mapping; } }

        public int AsInt
        {
            get
            {
                if (type == LPCType.Int) return (int)v;
                // Floats truncate toward zero: 2.9 gives 2 and -2.9 gives -2.
                if (type == LPCType.Float) return (int)(float)v;
                throw new InvalidCastException("LPC 值不是整数：" + this);
            }
        }
        public float AsFloat
        {
            get
            {
                if (type == LPCType.Float) return (float)v;
                // An int is widened to float, so values above 2^24 can lose precision: 16777217
                // reads back as 16777216.
                if (type == LPCType.Int) return (int)v;
                throw new InvalidCastException("LPC 值不是浮点数：" + this);
            }
        }
        public string AsString
        {
            get
            {
                if (type == LPCType.String) return (string)v;
                throw new InvalidCastException("LPC 值不是字符串：" + this);
            }
            // Setting a string turns any kind of value into a string in place, and every holder of
            // this reference sees the change.
            set { type = LPCType.String; v = value ?? string.Empty; }
        }
        // 不是数组或映射时为 null
        public LPCArray AsArray { get { return v as LPCArray; } }
        public LPCMapping AsMapping { get { return v as LPCMapping; } }

        /// <summary>
        /// The implicit conversions throw just as AsInt and AsString do. Converting a null LPCValue
        /// throws NullReferenceException.
        /// </summary>
        public static implicit operator int(LPCValue value) { return value.AsInt; }
        public static implicit operator string(LPCValue value) { return value.AsString; }

        /// <summary>
        /// 整数、浮点和字符串按值比较，也可与 int、string 比较；数组和映射按引用比较
        /// </summary>
        public override bool Equals(object o)
        {
            if (o is LPCValue)
            {
                LPCValue other = (LPCValue)o;
                if (IsArray || IsMapping) return ReferenceEquals(v, other.v);
                // The types must match too, so Int 1 and Float 1.0 are not equal.
                return type == other.type && v.Equals(other.v);
            }
            // A raw object is compared with the boxed value: Int 5 equals the int 5, but not the
            // long 5 or the float 5.
            return v.Equals(o);
        }
        /// <summary>
        /// Hashes the held value, which agrees with Equals: equal scalars hash alike, and arrays
        /// and mappings hash by identity.
        /// </summary>
        public override int GetHashCode() { return v.GetHashCode(); }

        /// <summary>
        /// The raw value that LPCMapping uses as its dictionary key.
        /// </summary>
        internal object Key { get { return v; } }

        public override string ToString() { return LPCRestoreString.SaveToString(this); }
    }

    public class LPCArray : List<LPCValue>
    {
    }

    /// <summary>
    /// 映射，键为整数或字符串；取不存在的键得到 null
    /// </summary>
    public class LPCMapping
    {
        /// <summary>
        /// keys keeps the original LPCValue for each raw key so that Keys can return LPCValues.
        /// values holds the mapped value. Put and Remove keep both dictionaries indexed by the same
        /// raw key.
        /// </summary>
        readonly Dictionary<object, LPCValue> keys = new Dictionary<object, LPCValue>();
        readonly Dictionary<object, LPCValue> values = new Dictionary<object, LPCValue>();

        public int Count { get { return values.Count; } }
        /// <summary>
        /// Keys and Values return new lists, so a caller may change the mapping while looping over
        /// them.
        /// </summary>
        public ICollection<LPCValue> Keys { get { return keys.Values.ToList(); } }
        public ICollection<LPCValue> Values { get { return values.Values.ToList(); } }

        LPCValue Get(object k)
        {
            LPCValue r;
            return values.TryGetValue(k, out r) ? r : null;
        }
        void Put(LPCValue key, LPCValue value)
        {
            // Putting a key equal to an existing one replaces both entries: Count stays the same
            // and the newer key object is kept.
            keys[key.Key] = key;
            values[key.Key] = value;
        }

        public LPCValue this[string key]
        {
            get { return Get(key); }
            set { Put(LPCValueFactory.Create(key), value); }
        }
        public LPCValue this[int key]
        {
            get { return Get(key); }
            set { Put(LPCValueFactory.Create(key), value); }
        }
        public LPCValue this[LPCValue key]
        {
            // Looks up by the key's raw content, so a different LPCValue with the same content
            // finds the entry.
            get { return Get(key.Key); }
            set { Put(key, value); }
        }

        public void Add(string key, LPCValue value) { this[key] = value; }
        public void Add(int key, LPCValue value) { this[key] = value; }
        /// <summary>
        /// Add replaces an existing entry instead of throwing on a duplicate as Dictionary.Add
        /// does.
        /// </summary>
        public void Add(LPCValue key, LPCValue value) { this[key] = value; }
        /// <summary>
        /// Matches only keys of that type: an int key 1 is not found by "1".
        /// </summary>
        public bool ContainsKey(string key) { return values.ContainsKey(key); }
        public bool ContainsKey(int key) { return values.ContainsKey(key); }
        /// <summary>
        /// Takes string keys only, and returns false when the key is absent.
        /// </summary>
        public bool Remove(string key)
        {
            keys.Remove(key);
            return values.Remove(key);
        }
    }

    public static class LPCValueFactory
    {
        public static LPCValue Create(int i) { return new LPCValue(i); }
        public static LPCValue Create(float f) { return new LPCValue(f); }
        public static LPCValue Create(string s) { return new LPCValue(s); }
        public static LPCValue Create(LPCArray a) { return new LPCValue(a); }
        public static LPCValue Create(LPCMapping m) { return new LPCValue(m); }
        public static LPCValue CreateArray() { return new LPCValue(new LPCArray()); }
        /// <summary>
        /// Each call returns a new, empty mapping.
        /// </summary>
        public static LPCValue CreateMapping() { return new LPCValue(new LPCMapping()); }
    }

    /// <summary>
    /// LPC 存盘字符串：123、1.5、"abc"、({1,"a",})、(["k":1,])
    /// </summary>
    public static class LPCRestoreString
    {
        public static string SaveToString(LPCValue value)
        {
            StringBuilder sb = new StringBuilder();
            Save(value, sb);
            return sb.ToString();
        }

        static void Save(LPCValue value, StringBuilder sb)
        {
            if (value.IsInt)
            {
                sb.Append(value.AsInt);
            }
            else if (value.IsFloat)
            {
                // "R" gives round-trip digits in invariant form. ".0" is added when there is no
                // point, exponent, NaN or Infinity, so 3f is written "3.0" and is read back as a
                // float rather than an int.
                string f = value.AsFloat.ToString("R", CultureInfo.InvariantCulture);
                sb.Append(f.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0 ? f + ".0" : f);
            }
            else if (value.IsString)
            {
                sb.Append('"');
                foreach (char c in value.AsString)
                {
                    // Quote and backslash are escaped, and newline, carriage return and tab become
                    // \n, \r and \t. Other characters are written unchanged.
                    if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                    else if (c == '\n') sb.Append("\\n");
                    else if (c == '\r') sb.Append("\\r");
                    else if (c == '\t') sb.Append("\\t");
                    else sb.Append(c);
                }
                sb.Append('"');
            }
            else if (value.IsArray)
            {
                sb.Append("({");
                foreach (LPCValue e in value.AsArray)
                {
                    Save(e, sb);
                    // Every element is followed by a comma, so {1,"a"} is written ({1,"a",}) and
                    // an empty array is written ({}).
                    sb.Append(',');
                }
                sb.Append("})");
            }
            else
            {
                sb.Append("([");
                LPCMapping m = value.AsMapping;
                // Entries follow the order of the mapping's Keys list.
                foreach (LPCValue k in m.Keys)
                {
                    Save(k, sb);
                    sb.Append(':');
                    Save(m[k], sb);
                    sb.Append(',');
                }
                sb.Append("])");
            }
        }

        public static LPCValue RestoreFromString(string s)
        {
            int i = 0;
            LPCValue v = Restore(s, ref i);
            Skip(s, ref i);
            // Only whitespace may follow the value: "1 2" fails at index 2.
            if (i != s.Length) throw Error(s, i);
            return v;
        }

        static Exception Error(string s, int i)
        {
            return new FormatException(string.Format("LPC 字符串第{0}个字符格式错误：{1}", i, s));
        }

        static void Skip(string s, ref int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
        }

        static void Expect(string s, ref int i, char c)
        {
            Skip(s, ref i);
            if (i >= s.Length || s[i] != c) throw Error(s, i);
            i++;
        }

        static LPCValue Restore(string s, ref int i)
        {
            Skip(s, ref i);
            if (i >= s.Length) throw Error(s, i);
            char c = s[i];
            // The first non-space character chooses the kind: a quote, "({", "([", or otherwise a
            // number.
            if (c == '"') return LPCValueFactory.Create(RestoreString(s, ref i));
            if (c == '(' && i + 1 < s.Length && s[i + 1] == '{')
            {
                i += 2;
                LPCValue arr = LPCValueFactory.CreateArray();
                while (true)
                {
                    Skip(s, ref i);
                    // A '}' right after "({" or after a comma ends the list. This is how the
                    // trailing comma written by Save is accepted.
                    if (i < s.Length && s[i] == '}') break;
                    arr.AsArray.Add(Restore(s, ref i));
                    Skip(s, ref i);
                    // Without a comma the loop ends, and Expect then requires "})", so "({1 2})"
                    // fails.
                    if (i < s.Length && s[i] == ',') i++;
                    else break;
                }
                Expect(s, ref i, '}');
                Expect(s, ref i, ')');
                return arr;
            }
            if (c == '(' && i + 1 < s.Length && s[i + 1] == '[')
            {
                i += 2;
                LPCValue map = LPCValueFactory.CreateMapping();
                while (true)
                {
                    Skip(s, ref i);
                    if (i < s.Length && s[i] == ']') break;
                    LPCValue key = Restore(s, ref i);
                    Expect(s, ref i, ':');
                    // A repeated key overwrites the earlier value, because Add replaces.
                    map.AsMapping.Add(key, Restore(s, ref i));
                    Skip(s, ref i);
                    if (i < s.Length && s[i] == ',') i++;
                    else break;
                }
                Expect(s, ref i, ']');
                Expect(s, ref i, ')');
                return map;
            }
            int start = i;
            if (c == '-' || c == '+') i++;
            while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.' || s[i] == 'e' || s[i] == 'E' || ((s[i] == '-' || s[i] == '+') && (s[i - 1] == 'e' || s[i - 1] == 'E')))) i++;
            string num = s.Substring(start, i - start);
            int n;
            // Ints are tried first, so "42" becomes an Int. "3.0" and out-of-range values such as
            // "3000000000" fall through to float.
            if (int.TryParse(num, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n)) return LPCValueFactory.Create(n);
            float f;
            // An empty run, as when the value starts with an unexpected letter, throws at its
            // start.
            if (num.Length > 0 && float.TryParse(num, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return LPCValueFactory.Create(f);
            throw Error(s, start);
        }

        static string RestoreString(string s, ref int i)
        {
            StringBuilder sb = new StringBuilder();
            // Steps past the opening quote.
            i++;
            while (i < s.Length && s[i] != '"')
            {
                char c = s[i++];
                if (c == '\\' && i < s.Length)
                {
                    char e = s[i++];
                    // An unknown escape keeps its character: \" gives a quote, \\ gives a
                    // backslash, and \q gives q.
                    sb.Append(e == 'n' ? '\n' : e == 'r' ? '\r' : e == 't' ? '\t' : e);
                }
                else
                {
                    sb.Append(c);
                }
            }
            // A string with no closing quote throws.
            if (i >= s.Length) throw Error(s, i);
            i++;
            return sb.ToString();
        }
    }
}
