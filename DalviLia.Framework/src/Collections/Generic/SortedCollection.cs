namespace DalviLia.Framework.Collections.Generic {
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// A list kept in the order of T's comparison. Items that compare equal are all kept, in the
    /// order they were added; Remove, Contains and IndexOf find that very instance among them
    /// (for a value type, an equal value). Without a match IndexOf returns the complement of the
    /// index of the first item that does not come before item, as a binary search does.
    /// </summary>
    public class SortedCollection<T> : ICollection<T> {
        private readonly List<T> items = new List<T>();
        private readonly IComparer<T> comparer = Comparer<T>.Default;

        public SortedCollection() {
        }

        public SortedCollection(IEnumerable<T> collection) {
            foreach (T item in collection) {
                Add(item);
            }
        }

        public T this[int index] {
            get { return items[index]; }
        }

        public int Count {
            get { return items.Count; }
        }

        public bool IsReadOnly {
            get { return false; }
        }

        /// <summary>
        /// Index of the first item that does not come before item (lower) or that comes after it
        /// (upper).
        /// </summary>
        private int Bound(T item, bool upper) {
            int low = 0, high = items.Count;
            while (low < high) {
                int middle = (low + high) / 2;
                int c = comparer.Compare(items[middle], item);
                if (c < 0 || (upper && c == 0)) {
                    low = middle + 1;
                } else {
                    high = middle;
                }
            }
            return low;
        }

        public void Add(T item) {
            items.Insert(Bound(item, true), item);
        }

        public int IndexOf(T item) {
            for (int i = Bound(item, false), end = Bound(item, true); i < end; i++) {
                if (typeof(T).IsValueType ? EqualityComparer<T>.Default.Equals(items[i], item) : ReferenceEquals(items[i], item)) {
                    return i;
                }
            }
            return ~Bound(item, false);
        }

        public bool Contains(T item) {
            return IndexOf(item) >= 0;
        }

        public bool Remove(T item) {
            int index = IndexOf(item);
            if (index < 0) {
                return false;
            }
            items.RemoveAt(index);
            return true;
        }

        public void Clear() {
            items.Clear();
        }

        public void CopyTo(T[] array, int arrayIndex) {
            items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator() {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return items.GetEnumerator();
        }
    }
}
