/*
 * A bindable collection of items that share one key, usable as a single group in a grouped list
 * view.
 */
using MobilKredit.Models.ListViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MobilKredit.Extensions
{
    public class Grouping<K, T> : ObservableCollection<T>
    {
        public K Key { get; set; }

        public Grouping(K key, IEnumerable<T> items)
        {
            Key = key;
            // Items are added to the inner list directly, so no CollectionChanged events fire
            // while the group is built; a null sequence throws here.
            foreach (var item in items)
                this.Items.Add(item);
        }

        public Grouping(K key, T item)
        {
            Key = key;
            this.Items.Add(item);
        }
    }
}
