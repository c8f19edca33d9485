/*
 * Stores nested LPC mappings that are addressed by slash-separated paths, and runs registered
 * tasks when a top-level field changes. Query walks the path one key at a time and returns null as
 * soon as a step is missing or is not a mapping; the typed overloads fall back to a default. Set
 * creates or replaces the intermediate mappings, writes the leaf, then reports the first path
 * segment to Trigger. Delete removes the leaf and reports with a null value. Triggers are grouped
 * by a registration key, but they are matched by field name across every group.
 */
using System.Collections.Generic;
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 数据库：以路径（如 "charge_vip/sum_score"）存取的 LPC 映射，字段变化时触发登记的任务
    /// </summary>
    public class Dbase
    {
        /// <summary>
        /// Root of every path. Set indexes it through AsMapping without checking, so the root must
        /// be a mapping.
        /// </summary>
        LPCValue data;
        // 同一个 key 可登记多次，RemoveTriggerField 一并去掉
        Dictionary<string, List<KeyValuePair<string[], Task>>> triggers = new Dictionary<string, List<KeyValuePair<string[], Task>>>();

        public Dbase()
            : this(LPCValueFactory.CreateMapping())
        {
        }

        public Dbase(LPCValue data)
        {
            this.data = data;
        }

        public LPCValue Query(string path)
        {
            LPCValue v = data;
            foreach (string key in path.Split('/'))
            {
                if (v == null || !v.IsMapping)
                {
                    return null;
                }
                v = v.AsMapping[key];
            }
            return v;
        }

        public int Query(string path, int def)
        {
            LPCValue v = Query(path);
            // A float is truncated by AsInt, so 2.7 gives 2. A string, array or mapping gives def.
            return v != null && (v.IsInt || v.IsFloat) ? v.AsInt : def;
        }

        public string Query(string path, string def)
        {
            LPCValue v = Query(path);
            return v != null && v.IsString ? v.AsString : def;
        }

        /// <summary>
        /// 设置路径上的值，缺少的中间映射自动创建；然后触发登记了这一字段的任务
        /// </summary>
        public void Set(string path, LPCValue value)
        {
            string[] keys = path.Split('/');
            LPCValue v = data;
            for (int i = 0; i < keys.Length - 1; i++)
            {
                LPCValue next = v.AsMapping[keys[i]];
                // A non-mapping value in the middle of the path is replaced by a new empty
                // mapping. Setting "a/b" when "a" holds 5 discards the 5.
                if (next == null || !next.IsMapping)
                {
                    next = LPCValueFactory.CreateMapping();
                    v.AsMapping[keys[i]] = next;
                }
                v = next;
            }
            v.AsMapping[keys[keys.Length - 1]] = value;
            // Only the first segment is reported. Set("charge_vip/sum_score", v) runs the tasks
            // that list "charge_vip", and passes them the leaf value v rather than the whole
            // mapping.
            Trigger(keys[0], value);
        }

        public void Delete(string path)
        {
            int i = path.LastIndexOf('/');
            // A single key such as "x" uses the root as parent. For "a/b/c" the parent is
            // Query("a/b") and the removed key is "c". The trigger fires even when the key was
            // absent.
            LPCValue parent = i < 0 ? data : Query(path.Substring(0, i));
            if (parent != null && parent.IsMapping)
            {
                parent.AsMapping.Remove(path.Substring(i + 1));
                Trigger(path.Split('/')[0], null);
            }
        }

        public void RegisterTriggerField(string key, string[] fields, Task task)
        {
            if (!triggers.ContainsKey(key))
            {
                triggers[key] = new List<KeyValuePair<string[], Task>>();
            }
            // Registering the same key again adds another entry rather than replacing the first.
            triggers[key].Add(new KeyValuePair<string[], Task>(fields, task));
        }

        public void RemoveTriggerField(string key)
        {
            triggers.Remove(key);
        }

        void Trigger(string field, LPCValue value)
        {
            // The tasks are first copied into a separate list, so a task that registers or removes
            // triggers during Run does not change a collection that is being enumerated.
            List<KeyValuePair<string[], Task>> all = new List<KeyValuePair<string[], Task>>();
            foreach (List<KeyValuePair<string[], Task>> l in triggers.Values)
            {
                all.AddRange(l);
            }
            foreach (KeyValuePair<string[], Task> t in all)
            {
                // A task runs when its field array contains the changed top-level field.
                if (System.Array.IndexOf(t.Key, field) >= 0)
                {
                    t.Value.Run(field, value);
                }
            }
        }
    }
}
