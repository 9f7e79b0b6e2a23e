// Replacement for the CSLA .NET 3.x framework (not served here): NameValueListBase<K, V>, a
// read-only list of key/value pairs with lookup by key.
using System;
using Csla.Core;

namespace Csla
{
    [Serializable]
    public abstract class NameValueListBase<K, V> : ReadOnlyBindingList<NameValueListBase<K, V>.NameValuePair>
    {
        protected NameValueListBase()
        {
        }

        public bool ContainsKey(K key)
        {
            return Find(key) != null;
        }

        /// <summary>The value stored under the key, or the default of V when there is none.</summary>
        public V Value(K key)
        {
            NameValuePair pair = Find(key);
            return pair == null ? default(V) : pair.Value;
        }

        private NameValuePair Find(K key)
        {
            foreach (NameValuePair pair in this)
            {
                if (Equals(pair.Key, key))
                {
                    return pair;
                }
            }
            return null;
        }

        [Serializable]
        public class NameValuePair
        {
            public NameValuePair(K key, V value)
            {
                this.Key = key;
                this.Value = value;
            }

            public K Key { get; private set; }

            public V Value { get; private set; }

            public override string ToString()
            {
                return Convert.ToString(this.Value);
            }
        }
    }
}
