/*
 * Describes a car engine by fuel, cylinder count and type code, with DataContract members so it
 * can be serialized; Engines is an observable list of them for binding.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace ComboLookup
{
    [DataContract]
    public class Engine
    {
        [DataMember]
        public string Fuel { get; set; }

        [DataMember]
        public int NumberOfCillinders { get; set; }

        [DataMember]
        public string TypeCode { get; set; }

        public Engine()
        {
        }

        public Engine(string fuel, string typeCode, int numberOfCillinders)
        {
            this.Fuel = fuel;
            this.TypeCode = typeCode;
            this.NumberOfCillinders = numberOfCillinders;
        }
    }

    public class Engines : ObservableCollection<Engine>
    {
    }
}
