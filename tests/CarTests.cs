/*
 * Checks that setting Brand, Type and Engine on a Car raises PropertyChanged once for each, in
 * assignment order, named after the property that was set.
 */
using System.Collections.Generic;
using Xunit;

namespace ComboLookup.Tests
{
    public class CarTests
    {
        [Fact]
        public void EditsAndEnginePickRaisePropertyChanged()
        {
            Car car = new Car("Audi", "TT", new Engine("Diesel", "TDI1.9", 4));
            List<string> changed = new List<string>();
            car.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            car.Brand = "Porsche";
            car.Type = "911";
            car.Engine = new Engine("Petrol", "3.6V6B", 6);

            Assert.Equal(new[] { "Brand", "Type", "Engine" }, changed);
        }
    }
}
