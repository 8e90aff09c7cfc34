/*
 * Sorts an observable string collection in place by sorting a copy and refilling the original.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WpfApplication1
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Sorts the collection in place.
        /// </summary>
        public static void Sort(this ObservableCollection<string> collection)
        {
            List<string> sorted = new List<string>(collection);
            sorted.Sort();
            // Refilling keeps the same instance, raising one reset then one add notification per
            // item.
            collection.Clear();
            foreach (string sItem in sorted)
            {
                collection.Add(sItem);
            }
        }
    }
}
