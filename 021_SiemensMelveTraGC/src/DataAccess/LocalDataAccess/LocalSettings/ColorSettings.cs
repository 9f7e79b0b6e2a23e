/*
 * Gives typed, cached access to the colour settings kept by ColorSettingFactory. The first read
 * loads every file and keeps only the settings whose runtime type fits T. Storing writes each
 * setting and clears the cache, so the next read rescans the folder.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Runtime.Serialization.Formatters.Binary;
using Siemens.MelveTra.GC.PresentationLogic.Chart;

namespace Siemens.MelveTra.GC.DataAccess.LocalDataAccess.LocalSettings
{
    public class ColorSettings<T> where T:IColorSetting,new()
    {
        /// <summary>
        /// Static fields of a generic class are separate for each T, so each closed type keeps its
        /// own cache.
        /// </summary>
        private static List<T> _list;
        static ColorSettings()
        {
        }

        public static List<T> GetColorsSettingList()
        {
            if (_list != null) return _list;
            List<IColorSetting> l = ColorSettingFactory.GetList();
            _list = new List<T>();
            foreach (IColorSetting setting in l)
            {
                Type t = typeof(T);
                // Settings of other colour types in the same folder are skipped instead of failing
                // the cast.
                bool isAssignable = t.IsAssignableFrom(setting.GetType());
                if (isAssignable)
                {
                    T val = (T)setting;
                    if (val != null)
                    {
                        _list.Add(val);
                    }
                }
                
            }
            return _list;
        }

        public static void StoreColorSettingList(List<T> Settings)
        {
            foreach (T setting in Settings)
            {
                ColorSettingFactory.StoreObject(setting);
            }
            // Clearing the cache makes the next GetColorsSettingList read the written files back
            // from disk.
            _list = null;
        }

        /// <summary>
        /// Id is not consulted; the first cached setting is returned whenever the list has one.
        /// </summary>
        public static T GetCurrentColors( string Id)
        {
            List<T> l = ColorSettings<T>.GetColorsSettingList();
            if (l.Count > 0) { return l[0]; }
            // For a reference type default(T) is null, so a new T with its default colours is
            // returned; for a value type the default value is returned.
            if (default(T) != null)
            {
                return default(T);
            }
            else
            {
                return new T();
            }
        }
        public static void SaveCurrentColors(string Id, T SelectedSetting)
        {
        }
    }
}
