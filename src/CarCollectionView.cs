/*
 * Presents a list of cars as a collection view for data-bound controls that can sort and track a
 * current item but cannot filter or group. Sorting is driven by the sort description collection:
 * adding, removing, replacing or clearing a description triggers an in-place insertion sort using
 * CompareItems, followed by a Reset notification. The current item is stored as a reference, and
 * its position is looked up with IndexOf on each read, so the position follows the car when
 * sorting moves it. Every MoveCurrent method ends in MoveCurrentTo, which checks membership before
 * raising CurrentChanging and CurrentChanged.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.ComponentModel;

namespace ComboLookup
{
    public class CarCollectionView : ObservableCollection<Car>, ICollectionView
    {
        #region Fields
        private CultureInfo _culture;
        private EventHandler _currentChanged;
        private CurrentChangingEventHandler _currentChanging;
        private Car _currentItem = null;
        private DerivedSortDescriptionCollection _sortDescriptions;
        #endregion

        #region Constructor
        public CarCollectionView() 
            : base()
        {
            _sortDescriptions = new DerivedSortDescriptionCollection();
            // This is the only hook that re-sorts. Cars added later keep their insertion position
            // until the sort descriptions change again.
            _sortDescriptions.CollectionChanged += new NotifyCollectionChangedEventHandler(_sortDescriptions_CollectionChanged);
        }
        #endregion

        /// <summary>
        /// Any change to the sort descriptions reorders the cars and raises Reset, so bound views
        /// re-read the whole list.
        /// </summary>
        void _sortDescriptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            //Sort and reset collection when sort description is removed or added; an insertion sort
            //keeps cars that compare equal in their order
            for (int i = 1; i < this.Items.Count; i++)
            {
                // Moves item j left while its left neighbour compares greater; the strict > 0
                // means equal cars never swap. Example: with Brand ascending and items Porsche,
                // Audi, Volkswagen, i=1 swaps Audi and Porsche, giving Audi, Porsche, Volkswagen;
                // at i=2, Porsche against Volkswagen compares negative and the inner loop stops.
                for (int j = i; j > 0 && CompareItems(this.Items[j - 1], this.Items[j]) > 0; j--)
                {
                    // Writes go through Items, the underlying list, so no per-swap Replace
                    // notifications are raised; the single Reset after the loop covers them all.
                    Car car = this.Items[j];
                    this.Items[j] = this.Items[j - 1];
                    this.Items[j - 1] = car;
                }
            }
            RaiseCollectionChanged(NotifyCollectionChangedAction.Reset);
        }

        #region ICollectionView
        public bool CanFilter
        {
            get { return false; }
        }

        public bool CanGroup
        {
            get { return false; }
        }

        public bool CanSort
        {
            get { return true; }
        }

        /// <summary>
        /// Class must derived from Car to be accepted
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(object item)
        {
            Car car = item as Car;
            // Car does not override Equals, so membership is decided by reference; a non-Car
            // argument becomes null through the as cast before the lookup.
            return base.Contains(car);
        }

        public CultureInfo Culture
        {
            get
            {
                return _culture;
            }
            set
            {
                _culture = value;
            }
        }

        public event EventHandler CurrentChanged
        {
            add
            {
                _currentChanged += value;
            }
            remove
            {
                _currentChanged -= value;
            }
        }

        public event CurrentChangingEventHandler CurrentChanging
        {
            add
            {
                _currentChanging += value;
            }
            remove
            {
                _currentChanging -= value;
            }
        }

        public object CurrentItem
        {
            get
            {
                return _currentItem;
            }
        }

        public int CurrentPosition
        {
            get
            {
                // Recomputed on every read, so after a sort it reports the current car's new
                // index. With no current item it is IndexOf(null), which is -1 when the list holds
                // no null entries.
                return base.IndexOf(_currentItem);
            }
        }

        public IDisposable DeferRefresh()
        {
            throw new NotImplementedException();
        }

        public Predicate<object> Filter
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public ObservableCollection<GroupDescription> GroupDescriptions
        {
            get { throw new NotImplementedException(); }
        }

        public ReadOnlyObservableCollection<object> Groups
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Only Brand and Type take part in ordering; any other property name compares as equal, so
        /// such a description leaves the order unchanged. Strings compare with culture-sensitive
        /// CompareTo, not the Culture property.
        /// </summary>
        private int CompareItemsProperties(string propertyName, Car item1, Car item2)
        {
            int ret;
            switch (propertyName)
            {
                case "Brand":
                    ret = item1.Brand.CompareTo(item2.Brand);
                    break;
                case "Type":
                    ret = item1.Type.CompareTo(item2.Type);
                    break;
                default:
                    ret = 0;
                    break;
            }
            return ret;
        }

        private int CompareItems(Car item1, Car item2)
        {
            int ret;
            // Descriptions act as tie-breakers in list order, and the first one that tells two
            // cars apart decides. With Brand then Type, Audi TT against Audi R8 ties on Brand,
            // then "TT".CompareTo("R8") is positive, so R8 sorts first ascending; the sign is
            // flipped for Descending.
            foreach (SortDescription sortDescription in SortDescriptions)
            {
                ret = CompareItemsProperties(sortDescription.PropertyName, item1, item2);
                if (ret != 0)
                    return sortDescription.Direction == ListSortDirection.Descending ? -ret : ret;
            }
            return 0;
        }

        public bool IsCurrentAfterLast
        {
            get { return CurrentPosition >= this.Count; }
        }

        public bool IsCurrentBeforeFirst
        {
            // True both when nothing is current and when the current car is no longer in the list,
            // because IndexOf returns -1 in either case.
            get { return CurrentPosition < 0; }
        }

        public bool IsEmpty
        {
            get { return this.Items.Count == 0; }
        }

        /// <summary>
        /// Changing fires before the field is written and Changed after it, so handlers of the
        /// first event see the old item and handlers of the second see the new one.
        /// </summary>
        private void SetCurrentItem(Car item)
        {
            RaiseCurrentChanging();
            _currentItem = item;
            RaiseCurrentChanged();
        }

        private void RaiseCurrentChanging()
        {
            if (_currentChanging != null)
            {
                _currentChanging(this, new CurrentChangingEventArgs());
            }
        }

        private void RaiseCurrentChanged()
        {
            if (_currentChanged != null)
            {
                _currentChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Returns false and leaves the current item unchanged when the object is not in the list.
        /// On success, both events fire even if the item was already current.
        /// </summary>
        public bool MoveCurrentTo(object item)
        {
            Car car = item as Car;
            bool ret = Contains(car);
            if (ret)
            {
                //If contains item update current item
                SetCurrentItem(car);
            }
            return ret;
        }

        public bool MoveCurrentToFirst()
        {
            if (this.Count > 0)
                return MoveCurrentTo(this.Items[0]);
            else
                return false;
        }

        public bool MoveCurrentToLast()
        {
            if (this.Count > 0)
                return MoveCurrentTo(this.Items[this.Count - 1]);
            else
                return false;
        }

        public bool MoveCurrentToNext()
        {
            // With no current item the position is -1, so Next moves to index 0 whenever the list
            // is not empty.
            int currentPosition = CurrentPosition;
            if ((currentPosition + 1) < this.Count)
                return MoveCurrentTo(this.Items[currentPosition + 1]);
            else
                return false;
        }

        public bool MoveCurrentToPosition(int position)
        {
            // -1 clears the current item; other negative positions are not checked and reach the
            // indexer.
            if (position == -1)
            {
                SetCurrentItem(null);
                return false;
            }
            if (position < this.Count)
                return MoveCurrentTo(this.Items[position]);
            else
                return false;
        }

        public bool MoveCurrentToPrevious()
        {
            int currentPosition = CurrentPosition;
            // Fails at position 0 and also when nothing is current (-1), so Previous never wraps
            // around.
            if (currentPosition > 0)
                return MoveCurrentTo(this.Items[currentPosition - 1]);
            else
                return false;
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }

        public SortDescriptionCollection SortDescriptions
        {
            get
            {
                return _sortDescriptions;
            }
        }

        public System.Collections.IEnumerable SourceCollection
        {
            get { return this.Items; }
        }

        /// <summary>
        /// Boiler plate complex notifycollectionchanged
        /// </summary>
        private void RaiseCollectionChanged(NotifyCollectionChangedAction action)
        {
            // Calls the protected base OnCollectionChanged, so the Reset reaches handlers added
            // through either the base event or the new one, since both share a single delegate
            // list.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(action));
        }

        /// <summary>
        /// Forwards to the base CollectionChanged, so subscribers through this type or
        /// ICollectionView receive the base add and remove notifications and the Reset events
        /// raised here.
        /// </summary>
        public new event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                base.CollectionChanged += value;
            }
            remove
            {
                base.CollectionChanged -= value;
            }
        }
        #endregion
    }
}
