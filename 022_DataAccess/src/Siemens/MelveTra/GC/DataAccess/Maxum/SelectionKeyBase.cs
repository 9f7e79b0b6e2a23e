/*
 * Gathers named conditions for selecting rows. Derived classes call AddProperty, which converts
 * each value to a database string and stores it twice: once as a "name=value" condition and once
 * as the bare value. BuildSqlClause joins the conditions with AND, GetDictionary returns the bare
 * values, and IsEmpty reports whether any property has been added.
 */
using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.DbAccess;

using Siemens.MelveTra.GC.DataAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class SelectionKeyBase
    {
        /// <summary>
        /// Both dictionaries are keyed by property name; this one holds "name=value" conditions and
        /// the other holds only the converted values.
        /// </summary>
        protected Dictionary<string, string> _dictionaryOld = new Dictionary<string, string>();
        protected Dictionary<string, string> _dictionaryNew = new Dictionary<string, string>();

        public Dictionary<string, string> GetDictionary()
        {
            return (_dictionaryNew);
        }

        public string BuildSqlClause()
        {
            // The leading space stays, so an empty key gives " ", and two conditions A=1 and B=2
            // give " A=1 AND B=2".
            string result = " ";
            var conditionEnumerator = _dictionaryOld.GetEnumerator();
            int index = 0;
            while (conditionEnumerator.MoveNext())
            {
                if (index > 0)
                {
                    result = result + " AND ";
                }
                string condition = conditionEnumerator.Current.Value;
                result = result + condition;
                index += 1;
            }
            return result;
        }

        protected void AddProperty(string name, object value)
        {
            string valueString;

            // Obtain value as a string
            var valueType = value.GetType();
            // A null value fails at GetType before this check; DateTime and string go through
            // SqlDataConversion, and all other values use ToString.
            if (valueType == typeof(DateTime))
            {
                valueString = SqlDataConversion.ConvertDateTimeToDbString((DateTime)value);
            }
            else if (valueType == typeof(string))
            {
                valueString = SqlDataConversion.ConvertStringToDbString((string)value);
            }
            else
            {
                valueString = value.ToString();
            }

            // Combine property name and value for storage
            string propertyCondition = name + "=" + valueString;

            // Adding a name a second time throws ArgumentException here, before the second
            // dictionary is touched, so the two stay in step.
            _dictionaryOld.Add(name, propertyCondition);
            _dictionaryNew.Add(name, valueString);
        }

        public bool IsEmpty()
        {
            if (_dictionaryOld.Count == 0)
            {
                return true;
            }
            return false;
        }
    }
}
