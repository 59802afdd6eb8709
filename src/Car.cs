/*
 * Holds one car's brand, type and engine and raises PropertyChanged after each property is set, so
 * bound controls such as grid cells refresh. The event is kept in a private delegate field behind
 * explicit add and remove accessors, and RaisePropertyChanged invokes it only when a handler is
 * attached.
 */
using System;
using System.ComponentModel;

namespace ComboLookup
{
    public class Car : INotifyPropertyChanged
    {
        public Engine Engine
        {
            get { return _engine; }
            set
            {
                _engine = value;
                RaisePropertyChanged("Engine");
            }
        }
        private Engine _engine;

        public string Brand
        {
            get { return _brand; }
            set
            {
                _brand = value;
                RaisePropertyChanged("Brand");
            }
        }
        private string _brand;

        public string Type
        {
            get { return _type; }
            set
            {
                _type = value;
                RaisePropertyChanged("Type");
            }
        }
        private string _type;

        public Car()
        {
        }

        /// <summary>
        /// Assigns through the property setters, so each assignment raises its own PropertyChanged;
        /// during construction nothing can be subscribed yet, so nothing fires.
        /// </summary>
        public Car(string brand, string type, Engine engine)
        {
            this.Brand = brand;
            this.Type = type;
            this.Engine = engine;
        }

        #region Boiler plate complex PropertyChanged event
        /// <summary>
        /// The name is passed as a literal string and must match the property name exactly for
        /// bindings to pick up the change.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
        private PropertyChangedEventHandler _propertyChanged;
        #endregion
    }
}
