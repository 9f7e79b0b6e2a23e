namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Extension methods for ObservableCollection.
    /// </summary>
    public static class ObservableCollectionExtensionMethods
    {
        /// <summary>
        /// Adds the items one after the other, each raising its own change notification. Nothing is
        /// added when items is null.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            if (items == null)
            {
                return;
            }

            foreach (T item in items)
            {
                collection.Add(item);
            }
        }
    }
}
