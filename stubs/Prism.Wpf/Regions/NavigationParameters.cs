// Stand-in for Prism 6's Prism.Regions.NavigationParameters (Prism.Wpf): the values handed to the view
// navigated to, in order of addition; Add keeps an existing key, and the indexer gives the first
// value of a key, or null.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Regions
{
    public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        public object this[string key]
        {
            get { return _entries.FirstOrDefault(e => e.Key == key).Value; }
        }

        public void Add(string key, object value)
        {
            _entries.Add(new KeyValuePair<string, object>(key, value));
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
