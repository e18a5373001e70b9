/*
 * An ObservableCollection that keeps itself ordered by sending every insert through a linear
 * search for its position. Add, Insert and AddRange all end in InsertItem, which ignores the
 * requested index whenever a comparer is set.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.Infrastructure.Common.Collections
{
    /// <summary>
    /// Kept sorted by its comparer; a null comparer keeps the order of insertion.
    /// </summary>
    public class SortedObservableCollection<T> : ObservableCollection<T>
    {
        private readonly IComparer<T> _comparer;

        public SortedObservableCollection(IComparer<T> comparer)
        {
            _comparer = comparer;
        }

        /// <summary>
        /// A null sequence adds nothing.
        /// </summary>
        public virtual void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items ?? Enumerable.Empty<T>())
            {
                Add(item);
            }
        }

        public virtual void Replace(IEnumerable<T> items)
        {
            Clear();
            AddRange(items);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(GetSortedIndex(index, item), item);
        }

        /// <summary>
        /// Scans from the start past every item that compares less than or equal to the new one, so
        /// equal items keep insertion order; e.g. inserting 3 into 1, 3, 5 gives index 2. The cost
        /// grows linearly with Count.
        /// </summary>
        protected int GetSortedIndex(int index, T item)
        {
            if (_comparer == null)
            {
                return index;
            }

            int sortedIndex = 0;
            while (sortedIndex < Count && _comparer.Compare(this[sortedIndex], item) <= 0)
            {
                sortedIndex++;
            }
            return sortedIndex;
        }
    }
}
