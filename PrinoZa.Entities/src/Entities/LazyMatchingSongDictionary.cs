/*
 * Implements IDictionary<Guid, float> over an inner Dictionary that is created only on first use.
 * Most members call Ensure first, which allocates the inner dictionary if it is still null, and
 * then forward to it. Count, Clear and GetEnumerator instead treat a null inner dictionary as
 * empty and do not allocate. An instance that is never written to or queried by key therefore
 * holds no dictionary at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinoZa.Entities
{
    public class LazyMatchingSongDictionary : IDictionary<Guid, float>
    {
        /// <summary>
        /// Null until Ensure runs; every forwarding member relies on Ensure having set it before
        /// use.
        /// </summary>
        Dictionary<Guid, float> dictionary;

        public ICollection<Guid> Keys
        {
            get
            {
                Ensure();
                return dictionary.Keys;
            }
        }

        public ICollection<float> Values
        {
            get
            {
                Ensure();
                return dictionary.Values;
            }
        }

        public float this[Guid key]
        {
            get
            {
                Ensure();
                return dictionary[key];
            }
            set
            {
                Ensure();
                dictionary[key] = value;
            }
        }

        public LazyMatchingSongDictionary()
        {            
        }

        public LazyMatchingSongDictionary(int size)
        {

        }

        /// <summary>
        /// Allocates the inner dictionary once; later calls see it non-null and do nothing.
        /// </summary>
        void Ensure()
        {
            if (dictionary == null)
                dictionary = new Dictionary<Guid, float>();
        }

        public void Add(Guid key, float value)
        {
            Ensure();
            dictionary.Add(key, value);
        }

        public bool ContainsKey(Guid key)
        {
            Ensure();
            return dictionary.ContainsKey(key);
        }

        public bool Remove(Guid key)
        {
            Ensure();
            return dictionary.Remove(key);
        }

        public bool TryGetValue(Guid key, out float value)
        {
            Ensure();
            return dictionary.TryGetValue(key, out value);
        }

        public int Count
        {
            get
            {
                // Returns 0 without allocating when nothing has been created yet.
                if (dictionary == null)
                    return 0;
                Ensure();
                return dictionary.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public void Add(KeyValuePair<Guid, float> item)
        {
            Ensure();
            dictionary.Add(item.Key, item.Value);
        }

        public void Clear()
        {
            // Clearing a dictionary that was never created does nothing, so Clear does not
            // allocate either.
            if (dictionary != null)
            {
                dictionary.Clear();
            }
        }

        public bool Contains(KeyValuePair<Guid, float> item)
        {
            Ensure();
            // The cast is needed because Dictionary exposes the pair-based Contains, CopyTo and
            // Remove only as explicit interface members; these match key and value together, not
            // just the key.
            return ((ICollection<KeyValuePair<Guid, float>>)dictionary).Contains(item);
        }

        public void CopyTo(KeyValuePair<Guid, float>[] array, int arrayIndex)
        {
            Ensure();
            ((ICollection<KeyValuePair<Guid, float>>)dictionary).CopyTo(array, arrayIndex);
        }

        public bool Remove(KeyValuePair<Guid, float> item)
        {
            Ensure();
            return ((ICollection<KeyValuePair<Guid, float>>)dictionary).Remove(item);
        }

        public IEnumerator<KeyValuePair<Guid, float>> GetEnumerator()
        {
            // An empty enumerator lets an unused instance be enumerated without allocating the
            // inner dictionary.
            if (dictionary == null)
                return Enumerable.Empty<KeyValuePair<Guid, float>>().GetEnumerator();
            Ensure();
            return dictionary.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
