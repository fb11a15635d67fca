// Stand-in for Nancy's DynamicDictionary (the Nancy package is served by no registry): the
// dynamic bag behind route arguments, query, form and ViewBag; names are case-insensitive and a
// missing name reads as a value without content.
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace Nancy
{
    public class DynamicDictionary : DynamicObject
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public dynamic this[string name]
        {
            get { return new DynamicDictionaryValue(GetValue(name)); }
            set { _values[name] = value is DynamicDictionaryValue stored ? stored.Value : (object)value; }
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = this[binder.Name];
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            this[binder.Name] = value;
            return true;
        }

        internal object GetValue(string name)
        {
            _values.TryGetValue(name, out var value);
            return value;
        }

        /// <summary>
        /// Reads "a=1&amp;b=two+words" as form and query strings are written.
        /// </summary>
        internal static DynamicDictionary FromQueryString(string query)
        {
            var dictionary = new DynamicDictionary();
            foreach (var pair in (query ?? string.Empty).TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                dictionary[Decode(parts[0])] = parts.Length > 1 ? Decode(parts[1]) : string.Empty;
            }

            return dictionary;
        }

        private static string Decode(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }
    }
}
