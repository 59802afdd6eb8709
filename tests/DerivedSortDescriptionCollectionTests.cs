/*
 * Checks the CollectionChanged events DerivedSortDescriptionCollection raises for an add, a set by
 * index, a remove, a second add and a clear, including the items and index each event carries.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using Xunit;

namespace ComboLookup.Tests
{
    public class DerivedSortDescriptionCollectionTests
    {
        [Fact]
        public void ChangesRaiseCollectionChangedWithItemsAndIndex()
        {
            SortDescription brand = new SortDescription("Brand", ListSortDirection.Ascending);
            SortDescription type = new SortDescription("Type", ListSortDirection.Descending);
            DerivedSortDescriptionCollection sorts = new DerivedSortDescriptionCollection();
            List<NotifyCollectionChangedEventArgs> events = new List<NotifyCollectionChangedEventArgs>();
            sorts.CollectionChanged += (sender, e) => events.Add(e);

            sorts.Add(brand);
            // Setting by index reports Replace, carrying both the old and the new item at index 0.
            sorts[0] = type;
            sorts.Remove(type);
            // This second add is events[3], which is not inspected; it only counts toward the
            // total of five.
            sorts.Add(brand);
            // Clear reports a single Reset, the fifth and last event.
            sorts.Clear();

            Assert.Equal(NotifyCollectionChangedAction.Add, events[0].Action);
            Assert.Equal(brand, events[0].NewItems[0]);
            Assert.Equal(0, events[0].NewStartingIndex);

            Assert.Equal(NotifyCollectionChangedAction.Replace, events[1].Action);
            Assert.Equal(type, events[1].NewItems[0]);
            Assert.Equal(brand, events[1].OldItems[0]);
            Assert.Equal(0, events[1].NewStartingIndex);

            Assert.Equal(NotifyCollectionChangedAction.Remove, events[2].Action);
            Assert.Equal(type, events[2].OldItems[0]);
            Assert.Equal(0, events[2].OldStartingIndex);

            Assert.Equal(NotifyCollectionChangedAction.Reset, events[4].Action);
            Assert.Equal(5, events.Count);
        }
    }
}
