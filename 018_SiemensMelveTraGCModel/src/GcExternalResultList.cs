/*
 * Holds the external results of one analyzer and adds new ones to it. GetGcExternalResultList goes
 * through the CSLA data portal to Child_Fetch, which queries result records through an accessor
 * chosen by the analyzer's Implementation and connection, and wraps each record as a child item.
 * AddItem appends a new result numbered after the highest existing Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
	[Serializable]
	public class GcExternalResultList : GcBusinessListBase<GcExternalResultList, GcExternalResult>
	{
		#region private data
		#endregion

		#region public properties
		#endregion

		#region public methods
		#endregion

		#region constructors

		private GcExternalResultList()
			: base()
		{
		}

		#endregion

		#region data access

		internal static GcExternalResultList GetGcExternalResultList(GcAnalyzer analyzer)
		{
			// CSLA dispatches this to Child_Fetch, passing the same analyzer.
			return DataPortal.FetchChild<GcExternalResultList>(analyzer);
		}

		#endregion

        #region Add Item
        public GcExternalResult AddItem()
        {
            // Ids 1, 2 and 5 give a new Id of 6; an empty list starts at 1.
            int nid = 1;
            if (this.Count > 0)
            {
                nid = this.Max(p => p.Id) + 1;
            }


            // The first reference whose Name equals the parent analyzer's Name wins; with no match
            // the id stays 0.
            int analyzerReferenceId = 0;
            GcAnalyzerReferenceList analyzerReferenceList = ParentAnalyzer.AnalyzerReferences;
            foreach (GcAnalyzerReference analyzerReference in analyzerReferenceList)
            {
                if (analyzerReference.Name == ParentAnalyzer.Name)
                {
                    analyzerReferenceId = analyzerReference.Id;
                    break;
                }
            }


            GcExternalResult resultValue = GcExternalResult.CreateExternalResult(ParentAnalyzer, analyzerReferenceId, nid);

            Add(resultValue);
            return resultValue;
        }
        #endregion



		#region child data access

		/// <summary>
		/// retrieves the collection of GcExternalResults for a specific analyzer
		/// </summary>
		/// <param name="analyzer">The parent analyzer from which the set of external results is requested</param>
		private void Child_Fetch(GcAnalyzer analyzer)
		{

            IDtoGcExternalResultAccessor dtoAccessor = (IDtoGcExternalResultAccessor)Lookup.CreateObject(typeof(IDtoGcExternalResultAccessor), analyzer.Implementation);
            dtoAccessor.SetConnection(analyzer.GetConnection());

            IList<IDtoGcExternalResult> list = dtoAccessor.QueryList(new DtoGcExternalResultCriteria() );
			// List-change notifications are off while items are loaded and are turned back on
			// after the loop.
			RaiseListChangedEvents = false;
			foreach (IDtoGcExternalResult dto in list)
			{
				GcExternalResult l = GcExternalResult.BuildExternalResult(analyzer, dto);
				this.Add(l);
			}
			RaiseListChangedEvents = true;
		}
		
		#endregion


	}
}
