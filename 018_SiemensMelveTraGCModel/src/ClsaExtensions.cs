/*
 * Reflection helpers that collect child objects from a CSLA business object, either through its
 * public properties or through the registered fields of its field manager.
 */
using Csla.Core;
using Csla.Core.FieldManager;
using System.Collections.Generic;
using System.Reflection;

namespace Siemens.MelveTra.GC.Model
{
    internal static class ClsaExtensions
    {
        public static List<T> GetChildObjects<T>(this BusinessBase parent) where T : class
        {
            List<T> list = new List<T>();

            System.Type type = parent.GetType();
            PropertyInfo[] infos = type.GetProperties();

            foreach(PropertyInfo info in infos)
            {
                // Matches on the declared property type, so a property typed as a base of T is
                // skipped even if its current value is a T; null values are dropped below.
                bool assignable = typeof(T).IsAssignableFrom(info.PropertyType);
                if(assignable)
                {
                    T child = info.GetValue(parent, null) as T;
                    if(child != null)
                    {
                        list.Add(child);
                    }
                }
            }

            return list;
        }

        public static List<object> GetAnalyzerAwareChildren(this FieldDataManager fieldManager)
        {
            List<object> list = new List<object>();

            foreach(IPropertyInfo iprop in fieldManager.GetRegisteredProperties())
            {
                IFieldData ifield = fieldManager.GetFieldData(iprop);
                // Fields with no field data, or whose value does not implement IAnalyzerAware, are
                // skipped.
                if(ifield != null && ifield.Value is IAnalyzerAware)
                {
                    list.Add(ifield.Value);
                }
            }
            return list;
        }
    }
}
