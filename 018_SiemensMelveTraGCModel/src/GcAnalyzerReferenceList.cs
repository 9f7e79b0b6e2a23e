/*
 * Loads an analyzer's references as a CSLA child list. Child_Fetch creates an accessor for the
 * analyzer's implementation, gives it the analyzer's connection, queries the references, and wraps
 * each result in a GcAnalyzerReference.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;
    using System.Data.Common;
    using Csla;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.Model;

    [Serializable]
    public class GcAnalyzerReferenceList : GcBusinessListBase<GcAnalyzerReferenceList, GcAnalyzerReference>
    {
        #region Factory Methods
        internal static GcAnalyzerReferenceList GetGcAnalyzerReferenceList(GcAnalyzer analyzer)
        {
            return Csla.DataPortal.FetchChild<GcAnalyzerReferenceList>(analyzer);
        }
        #endregion

        #region Constructor
        private GcAnalyzerReferenceList() { }
        #endregion

        #region Child Data Access

        private void Child_Fetch(GcAnalyzer analyzer)
        {
            IDtoGcAnalyzerReferenceAccessor analyzerReferenceAccessor = (IDtoGcAnalyzerReferenceAccessor)Lookup.CreateObject(typeof(IDtoGcAnalyzerReferenceAccessor), analyzer.Implementation);
            // The connection is set before QueryList, so the query runs against this analyzer's
            // connection.
            analyzerReferenceAccessor.SetConnection(analyzer.GetConnection());

            var analyzerReferences = analyzerReferenceAccessor.QueryList(new object());
            // Change notifications are off while the results are added, and they are restored
            // afterward. Items keep the order returned by the accessor.
            this.RaiseListChangedEvents = false;
            foreach (IDtoGcAnalyzerReference analyzerReference in analyzerReferences)
            {
                var newAnalyzerReference = GcAnalyzerReference.BuildGcAnalyzerReference(analyzer, analyzerReference);
                this.Add(newAnalyzerReference);
            }
            this.RaiseListChangedEvents = true;
        }

        #endregion
    }
}
