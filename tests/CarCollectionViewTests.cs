using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using Xunit;

namespace ComboLookup.Tests
{
    public class CarCollectionViewTests
    {
        private static CarCollectionView View(params string[] brandsAndTypes)
        {
            CarCollectionView view = new CarCollectionView();
            for (int i = 0; i < brandsAndTypes.Length; i += 2)
            {
                view.Add(new Car(brandsAndTypes[i], brandsAndTypes[i + 1], null));
            }
            return view;
        }

        [Fact]
        public void MovesTheCurrentItem()
        {
            CarCollectionView view = View("Audi", "TT", "Audi", "R8", "Porsche", "911");
            List<string> events = new List<string>();
            view.CurrentChanging += (sender, e) => events.Add("changing " + view.CurrentPosition);
            view.CurrentChanged += (sender, e) => events.Add("changed " + view.CurrentPosition);

            Assert.True(view.MoveCurrentToNext());
            Assert.Same(view[0], view.CurrentItem);
            Assert.Equal(new[] { "changing -1", "changed 0" }, events);
            Assert.False(view.MoveCurrentToPrevious());

            Assert.True(view.MoveCurrentToLast());
            Assert.Equal(2, view.CurrentPosition);
            Assert.False(view.MoveCurrentToNext());
            Assert.False(view.MoveCurrentToPosition(3));

            Assert.True(view.MoveCurrentToPrevious());
            Assert.Equal(1, view.CurrentPosition);
            Assert.False(view.MoveCurrentTo("Audi"));
            Assert.False(view.MoveCurrentTo(new Car("Audi", "R8", null)));
            Assert.Same(view[1], view.CurrentItem);
        }

        [Fact]
        public void SortChangesResetTheView()
        {
            CarCollectionView view = View("Audi", "TT");
            List<NotifyCollectionChangedAction> actions = new List<NotifyCollectionChangedAction>();
            view.CollectionChanged += (sender, e) => actions.Add(e.Action);
            SortDescription brand = new SortDescription("Brand", ListSortDirection.Ascending);

            view.SortDescriptions.Add(brand);
            view.SortDescriptions.Remove(brand);

            Assert.Equal(new List<NotifyCollectionChangedAction> { NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Reset }, actions);
        }

        [Fact]
        public void BeforeFirstAndAfterLastFollowTheSortDirection()
        {
            CarCollectionView ascending = View("Audi", "TT", "Audi", "R8", "Porsche", "911", "Volkswagen", "Golf");
            ascending.SortDescriptions.Add(new SortDescription("Brand", ListSortDirection.Ascending));
            ascending.SortDescriptions.Add(new SortDescription("Type", ListSortDirection.Ascending));
            ascending.MoveCurrentToPosition(2);
            Assert.False(ascending.IsCurrentBeforeFirst);
            Assert.False(ascending.IsCurrentAfterLast);
            ascending.MoveCurrentToPosition(1);
            Assert.True(ascending.IsCurrentBeforeFirst);

            CarCollectionView descending = View("Volkswagen", "Golf", "Audi", "TT", "Audi", "R8", "Porsche", "911");
            descending.SortDescriptions.Add(new SortDescription("Brand", ListSortDirection.Descending));
            descending.MoveCurrentToFirst();
            Assert.False(descending.IsCurrentBeforeFirst);
            Assert.False(descending.IsCurrentAfterLast);
            descending.MoveCurrentToPosition(1);
            Assert.True(descending.IsCurrentAfterLast);

            // Properties other than Brand and Type count as equal.
            descending.SortDescriptions.Clear();
            descending.SortDescriptions.Add(new SortDescription("Engine", ListSortDirection.Ascending));
            Assert.False(descending.IsCurrentAfterLast);
        }
    }
}
