// Stand-in for Prism's parameter collections (Prism.Common), the base of navigation and dialog parameters.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prism.Common
{
    public interface IParameters : IEnumerable<KeyValuePair<string, object>>
    {
        /// <summary>
        /// The value under the key, or null when the key is missing.
        /// </summary>
        object this[string key] { get; }

        void Add(string key, object value);

        bool ContainsKey(string key);

        T GetValue<T>(string key);
    }

    public abstract class ParametersBase : IParameters
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public object this[string key] => _values.TryGetValue(key, out object value) ? value : null;

        public void Add(string key, object value) => _values.Add(key, value);

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        /// <summary>
        /// The value under the key cast to T; default(T) when the key is missing.
        /// </summary>
        public T GetValue<T>(string key)
        {
            object value = this[key];
            return value == null ? default : (T)value;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal void Set(string key, object value) => _values[key] = value;

        /// <summary>
        /// Sets the pairs of a query string such as "a=1&amp;b=x" (values stay strings).
        /// </summary>
        internal void SetQuery(string query)
        {
            foreach (string pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string key = Uri.UnescapeDataString(equals < 0 ? pair : pair.Substring(0, equals));
                Set(key, equals < 0 ? null : Uri.UnescapeDataString(pair.Substring(equals + 1)));
            }
        }
    }
}
