// Stand-in for Wintellect.PowerCollections, which no registry here serves: only the members that
// ArgsDictionary calls, a dictionary kept in key order whose Add refuses a key it already holds.
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    public class OrderedDictionary<TKey, TValue>
    {
        private readonly SortedDictionary<TKey, TValue> items = new SortedDictionary<TKey, TValue>();

        public TValue this[TKey key]
        {
            get { return items[key]; }
            set { items[key] = value; }
        }

        public void Add(TKey key, TValue value)
        {
            items.Add(key, value);
        }
    }
}
