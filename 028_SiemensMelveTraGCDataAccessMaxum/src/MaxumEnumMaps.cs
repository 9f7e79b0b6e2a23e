/*
 * Maps enum values to their stored representations and back, falling back to DefaultEnum for null
 * or unknown stored values; AlarmTypeMap maps alarm severities to one-character codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    public class EnumMap<E, T>
    {

        private Dictionary<E, T> map;
        public E DefaultEnum { get; set; }
        public Dictionary<T, E> Inverse { get; private set; }

        public Dictionary<E, T> Map
        {
            get { return map; }
            set
            {
                map = value;
                // Inverse is rebuilt on every Map assignment; ToDictionary throws if two enums
                // share a value, so values must be unique.
                Inverse = value.ToDictionary(x => x.Value, x => x.Key);
            }
        }

        public virtual T ToValue(E e)
        {
            // Throws KeyNotFoundException for an enum missing from Map.
            return Map[e];
        }

        public virtual E ToEnum(T val)
        {
            if (val == null)
                return DefaultEnum;
            E result;
            if (!Inverse.TryGetValue(val, out result))
                return DefaultEnum;
            return result;
        }

        /// <summary>
        /// Returns every key whatever dbVersion is passed.
        /// </summary>
        public virtual E[] GetValues(int dbVersion ) { return Map.Keys.ToArray(); }

    }

    public class AlarmTypeMap : EnumMap<AlarmType, string>{
        public static AlarmTypeMap X = new AlarmTypeMap();
        public AlarmTypeMap(){
            DefaultEnum = AlarmType.Information;
            Map  = new Dictionary<AlarmType, string>() {
                {AlarmType.Information,"+"},
                {AlarmType.Warning,"?"},
                {AlarmType.Error,"!"}
            };
        }
    }

}
