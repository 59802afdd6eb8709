/*
 * Adds change notification to a sort description collection by overriding the four protected
 * mutators of its base. Each override calls the base first and then raises CollectionChanged with
 * Add, Remove, Replace or Reset. The handler list lives in a private field behind explicit add and
 * remove accessors and is invoked only when it is non-null.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;

namespace ComboLookup
{
    public class DerivedSortDescriptionCollection : SortDescriptionCollection, INotifyCollectionChanged
    {
        private NotifyCollectionChangedEventHandler _collectionChanged;

        #region Override ObservableCollection methods
        /// <summary>
        /// Derived ClearItems() to fire notifycollectionchanged event
        /// </summary>
        protected override void ClearItems()
        {
            base.ClearItems();
            // Reset carries no items because clearing may remove several descriptions at once.
            RaiseCollectionChanged(NotifyCollectionChangedAction.Reset);
        }

        protected override void InsertItem(int index, SortDescription item)
        {
            base.InsertItem(index, item);
            RaiseCollectionChanged(NotifyCollectionChangedAction.Add, item, index);
        }

        protected override void RemoveItem(int index)
        {
            // The item is read before the base removal, since afterwards that index holds the next
            // entry or is out of range.
            object removedItem = this.Items[index];
            base.RemoveItem(index);
            RaiseCollectionChanged(NotifyCollectionChangedAction.Remove, removedItem, index);
        }

        protected override void SetItem(int index, SortDescription item)
        {
            // The old value is captured first so the Replace event can carry both the new and the
            // old description at the same index.
            object oldItem = this.Items[index];
            base.SetItem(index, item);
            RaiseCollectionChanged(NotifyCollectionChangedAction.Replace, item, oldItem, index);
        }
        #endregion

        #region Boiler plate complex notifycollectionchanged
        private void RaiseCollectionChanged(NotifyCollectionChangedAction action)
        {
            if (_collectionChanged != null)
            {
                _collectionChanged(this, new NotifyCollectionChangedEventArgs(action));
            }
        }

        private void RaiseCollectionChanged(NotifyCollectionChangedAction action, object changedItem, int index)
        {
            if (_collectionChanged != null)
            {
                _collectionChanged(this, new NotifyCollectionChangedEventArgs(action, changedItem, index));
            }
        }

        private void RaiseCollectionChanged(NotifyCollectionChangedAction action, object newItem, object oldItem, int index)
        {
            if (_collectionChanged != null)
            {
                _collectionChanged(this, new NotifyCollectionChangedEventArgs(action, newItem, oldItem, index));
            }
        }

        /// <summary>
        /// CarCollectionView subscribes here to re-sort its cars on every change.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                _collectionChanged += value;
            }
            remove
            {
                _collectionChanged -= value;
            }
        }
        #endregion
    }
}
