/*
 * Exercises CarCollectionView as a collection view: moving the current item and the events around
 * each move, the CollectionChanged action each edit or sort change reports, and the order that
 * SortDescriptions give. Every test builds its view through View, so each car carries a brand and
 * a type and no engine.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace ComboLookup.Tests
{
    public class CarCollectionViewTests
    {
        /// <summary>
        /// Takes brand and type strings in pairs; an odd count makes brandsAndTypes[i + 1] index
        /// past the end and throw.
        /// </summary>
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
            // Each handler records the position at the moment it fires, so the expected "changing
            // -1" then "changed 0" shows CurrentChanging runs before the move and CurrentChanged
            // after it.
            view.CurrentChanging += (sender, e) => events.Add("changing " + view.CurrentPosition);
            view.CurrentChanged += (sender, e) => events.Add("changed " + view.CurrentPosition);

            // A fresh view starts before the first item at -1, so the first MoveCurrentToNext
            // lands on index 0.
            Assert.True(view.MoveCurrentToNext());
            Assert.Same(view[0], view.CurrentItem);
            Assert.Equal(new[] { "changing -1", "changed 0" }, events);
            Assert.False(view.MoveCurrentToPrevious());

            Assert.True(view.MoveCurrentToLast());
            Assert.Equal(2, view.CurrentPosition);
            Assert.False(view.MoveCurrentToNext());
            Assert.False(view.MoveCurrentToPosition(3));

            // Landing on 1 shows that the failed MoveCurrentToNext and MoveCurrentToPosition(3)
            // left the position at 2.
            Assert.True(view.MoveCurrentToPrevious());
            Assert.Equal(1, view.CurrentPosition);
            Assert.False(view.MoveCurrentTo("Audi"));
            // A different Car with the same brand and type is not found, so matching goes by
            // reference, not by values.
            Assert.False(view.MoveCurrentTo(new Car("Audi", "R8", null)));
            Assert.Same(view[1], view.CurrentItem);
            Assert.False(view.IsCurrentBeforeFirst);
            Assert.False(view.IsCurrentAfterLast);

            // -1 clears the current item, as a grid does.
            Assert.False(view.MoveCurrentToPosition(-1));
            Assert.Null(view.CurrentItem);
            Assert.True(view.IsCurrentBeforeFirst);
            Assert.False(view.IsCurrentAfterLast);
            // An empty view starts before the first item and not after the last.
            Assert.True(View().IsCurrentBeforeFirst);
            Assert.False(View().IsCurrentAfterLast);
        }

        [Fact]
        public void CollectionChangedReportsEditsAndSortResets()
        {
            CarCollectionView view = View("Audi", "TT");
            List<NotifyCollectionChangedAction> actions = new List<NotifyCollectionChangedAction>();
            ((INotifyCollectionChanged)view).CollectionChanged += (sender, e) => actions.Add(e.Action);
            SortDescription brand = new SortDescription("Brand", ListSortDirection.Ascending);

            // Add reports Add, each sort description added or removed reports Reset, and RemoveAt
            // reports Remove.
            view.Add(new Car("Porsche", "911", null));
            view.SortDescriptions.Add(brand);
            view.SortDescriptions.Remove(brand);
            view.RemoveAt(0);

            Assert.Equal(new List<NotifyCollectionChangedAction> { NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Remove }, actions);
        }

        [Fact]
        public void SortDescriptionsReorderTheCars()
        {
            CarCollectionView view = View("Volkswagen", "Golf", "Audi", "R8", "Porsche", "911", "Audi", "TT");
            view.MoveCurrentToFirst();

            // Brand ascending then Type descending gives Audi TT, Audi R8, Porsche 911, Volkswagen
            // Golf; the current Golf goes from 0 to 3, so the current item follows its car.
            view.SortDescriptions.Add(new SortDescription("Brand", ListSortDirection.Ascending));
            view.SortDescriptions.Add(new SortDescription("Type", ListSortDirection.Descending));
            List<string> expected = new List<string> { "TT", "R8", "911", "Golf" };
            Assert.Equal(expected, view.Select(car => car.Type).ToList());
            Assert.Equal(3, view.CurrentPosition);

            // Properties other than Brand and Type count as equal, and equal cars keep their order.
            view.SortDescriptions.Clear();
            // The expected order is the sorted one, not the insertion order, so clearing the
            // descriptions leaves the cars where the last sort put them.
            view.SortDescriptions.Add(new SortDescription("Engine", ListSortDirection.Descending));
            Assert.Equal(expected, view.Select(car => car.Type).ToList());
        }
    }
}
