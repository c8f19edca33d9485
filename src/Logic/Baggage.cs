/*
 * Keeps a cache of the owner's carried objects, keyed by position string. The cache is rebuilt in
 * full from the carry field at construction and again each time the dbase trigger on carry fires.
 * After every rebuild the hook receives all current positions, not only the ones that changed.
 * Page queries filter the cache with POS.Read, and GetFreePos builds slot positions with POS.Make
 * up to the page_size value.
 */
using System.Collections.Generic;
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 携带栏：玩家数据 carry（位置 "0-页-格" -> 物件数据）中的物件，按页分开（0 身上的装备、1 物品、2 宠物）；
    /// page_size 为各页大小。carry 变化时重建并通知 eventCarryChange
    /// </summary>
    public class Baggage
    {
        public delegate void CarryChangeHook(string[] pos);

        public CarryChangeHook eventCarryChange;

        Property owner;
        Dictionary<string, Property> carry = new Dictionary<string, Property>();

        public Baggage(Property owner)
        {
            this.owner = owner;
            Load();
            // The trigger is registered under the name baggage on the carry field. Load runs
            // before eventCarryChange, so handlers always see the rebuilt cache.
            owner.dbase.RegisterTriggerField("baggage", new string[] { "carry" }, new Task(delegate(object para, object[] list)
            {
                Load();
                if (eventCarryChange != null)
                {
                    eventCarryChange(new List<string>(carry.Keys).ToArray());
                }
            }));
        }

        void Load()
        {
            // Cleared first so that removed positions disappear. A missing carry field leaves the
            // cache empty.
            carry.Clear();
            LPCValue data = owner.Query("carry");
            if (data == null)
            {
                return;
            }
            foreach (LPCValue pos in data.AsMapping.Keys)
            {
                int id, page, num;
                // Only the page part decides the object's type here: pages 0 and 1 become Item and
                // any later page becomes Property.
                POS.Read(pos.AsString, out id, out page, out num);
                // 装备、物品两页上的是物品
                carry[pos.AsString] = page < 2 ? new Item(data.AsMapping[pos]) : new Property(data.AsMapping[pos]);
            }
        }

        public Property GetCarryByPos(string pos)
        {
            Property p;
            // An unknown position gives null.
            return carry.TryGetValue(pos, out p) ? p : null;
        }

        /// <summary>
        /// 某页上的物件：位置 -> 物件
        /// </summary>
        public Dictionary<string, Property> GetPageCarry(int page)
        {
            Dictionary<string, Property> r = new Dictionary<string, Property>();
            foreach (KeyValuePair<string, Property> c in carry)
            {
                int id, p, num;
                POS.Read(c.Key, out id, out p, out num);
                if (p == page)
                {
                    r[c.Key] = c.Value;
                }
            }
            return r;
        }

        public int GetPageSize(int page)
        {
            // A missing page size gives 0, so GetFreePos then finds no slot on that page.
            return owner.dbase.Query("page_size/" + page, 0);
        }

        /// <summary>
        /// 第 page 页的第一个空位，满了为空串
        /// </summary>
        public string GetFreePos(int page)
        {
            // Returns the lowest free slot. For example, with size 3 and slots 0 and 1 taken, it
            // returns the position made for slot 2.
            for (int i = 0; i < GetPageSize(page); i++)
            {
                string pos = POS.Make(0, page, i);
                if (!carry.ContainsKey(pos))
                {
                    return pos;
                }
            }
            return string.Empty;
        }
    }
}
