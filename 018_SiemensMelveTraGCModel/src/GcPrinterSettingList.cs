using System;
using System.Linq;

using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Contains list of all configured Printer Settings for an analyzer
    /// </summary>
    [Serializable()]
    public class GcPrinterSettingList : GcBusinessListBase<GcPrinterSettingList, GcPrinterSetting>
    {
        /// <summary>
        /// Private constructor to avoid public creation
        /// </summary>
        private GcPrinterSettingList() 
        { }

        /// <summary>
        /// Builds an instance of the GcPrinterSettingList
        /// </summary>
        /// <param name="gcAnalyzer">The parent GcAnalyzer business object</param>
        /// <returns>A new GcPrinterSettingList</returns>
        internal static GcPrinterSettingList GetPrinterSettings(GcAnalyzer gcAnalyzer)
        {
            // Fetches the whole list as a child of the given analyzer through Child_Fetch.
            return DataPortal.FetchChild<GcPrinterSettingList>(gcAnalyzer);
        }

        /// <summary>
        /// Adds a new GcPrinterSetting to the list
        /// </summary>
        /// <returns>The new GcPrinterSetting</returns>
        public GcPrinterSetting AddItem()
        {
            // An empty list starts numbering at 1.
            int newId = 1;
            if (Count > 0)
            {
                // A new id is one more than the highest id, so gaps left by removed items are
                // never reused; for ids 1, 2 and 5 the next is 6.
                newId = this.Max(p => p.Id) + 1;

            }
            var newSetting = GcPrinterSetting.CreatePrinterSetting(this.ParentAnalyzer, newId);
            // The new setting is added to the list, so it is saved as an insert with the parent.
            base.Add(newSetting);
            return newSetting;
        }

        #region Child Methods
        /// <summary>
        /// Called by the framework to populate the list
        /// </summary>
        /// <param name="analyzer">Parent GcAnalyzer</param>
        private void Child_Fetch(GcAnalyzer analyzer)
        {
            var theAccessor =
                (IDtoGcPrinterSettingAccessor)Lookup.CreateObject(
                    typeof(IDtoGcPrinterSettingAccessor),
                    analyzer.Implementation);

            theAccessor.SetConnection(analyzer.GetConnection());

            var theCriteria = new DtoGcPrinterSettingCriteria();
            // The criteria object is created with no values set, so the query uses the accessor's
            // defaults.
            var listSource = theAccessor.QueryList(theCriteria);
            // List-changed events are turned off while loading so bound views do not refresh once
            // per item; they are turned back on after the loop.
            this.RaiseListChangedEvents = false;
            foreach (IDtoGcPrinterSetting elem in listSource)
            {
                var analyzerElem = GcPrinterSetting.BuildPrinterSetting(analyzer, elem);
                base.Add(analyzerElem);
            }
            // If a fetch inside the loop throws, this line is not reached and events stay off.
            this.RaiseListChangedEvents = true;
        }
        #endregion
    }       // End GcPrinterSettingList
}
