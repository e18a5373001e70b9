/*
 * A sorted observable collection whose range operations insert every item directly into the
 * backing list, then raise a single Count, indexer and Reset notification.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Common.Infrastructure.Common.Collections
{
    /// <summary>
    /// Raises one Reset notification per range operation instead of one per item.
    /// </summary>
    public class RangeObservableCollection<T> : SortedObservableCollection<T>
    {
        public RangeObservableCollection(IComparer<T> comparer)
            : base(comparer)
        {
        }

        public override void AddRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            foreach (T item in items ?? Enumerable.Empty<T>())
            {
                // Items.Insert bypasses InsertItem, so no per-item event fires; GetSortedIndex
                // still places each item by the comparer, or at the end when there is none.
                Items.Insert(GetSortedIndex(Count, item), item);
            }

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public override void Replace(IEnumerable<T> items)
        {
            // Items.Clear raises nothing either; the Reset raised by AddRange covers both the
            // clear and the inserts.
            CheckReentrancy();
            Items.Clear();
            AddRange(items);
        }
    }
}
