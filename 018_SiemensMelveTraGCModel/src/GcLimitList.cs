/*
 * Holds the limits of one application as a CSLA child list. GetGcLimitBaseListByApplication wraps
 * the application id in criteria, and the data portal then calls Child_Fetch. Child_Fetch stores
 * the analyzer and the id, asks an accessor resolved for the analyzer's implementation for
 * matching DTOs, and turns each DTO into a GcLimit. FindById searches the loaded items.
 * CreateLimitAnalog appends new limits built with the stored analyzer, so it relies on a fetch
 * having happened first.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable()]
    public class GcLimitList : GcBusinessListBase<GcLimitList, GcLimit>
    {
        #region Business Properties and Methods

        /// <summary>
        /// Kept out of CSLA undo snapshots. Only Child_Fetch assigns it, and CreateLimitAnalog
        /// passes it to each limit it creates.
        /// </summary>
        [NotUndoable()]
        private GcAnalyzer _analyzer;
        private int _applicationId;

        /// <summary>
        /// Linear scan in list order that returns the first match, or null when no item has the id,
        /// including on an empty list.
        /// </summary>
        public GcLimit FindById(int id)
        {
            foreach (GcLimit item in this)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// The analyzer comes from Child_Fetch, and the new limit is appended at the end of the
        /// list.
        /// </summary>
        public GcLimit CreateLimitAnalog(int id, string name)
        {
            GcLimit newItem = GcLimit.CreateLimit(this._analyzer, id, name);

            this.Add(newItem);
            return newItem;
        }

        #endregion

        #region Factory methods

        public static GcLimitList GetGcLimitBaseListByApplication(GcAnalyzer analyzer, int applicationId)
        {
            DtoGcLimitCriteria criteria = new DtoGcLimitCriteria();
            criteria.ApplicationId = applicationId;
            return DataPortal.FetchChild<GcLimitList>(criteria, analyzer);
        }

        private GcLimitList() { }

        #endregion

        #region Data Access

        private void Child_Fetch(DtoGcLimitCriteria criteria, GcAnalyzer analyzer)
        {
            var thisLogger = Logging.GetInstance();
            EH eh = new EH(thisLogger);

            // Marks the list as a child so that it is saved through its parent rather than on its
            // own.
            MarkAsChild();

            this._analyzer = analyzer;
            this._applicationId = criteria.ApplicationId;

            // get the ACCESS layer
            IDtoGcLimitAccessor accessor =
                (IDtoGcLimitAccessor)Lookup.CreateObject(
                    typeof(IDtoGcLimitAccessor), analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());

            var dtoList = accessor.QueryList(criteria);

            // Suppresses ListChanged notifications while the DTOs are added in bulk; they are
            // turned back on after the loop.
            this.RaiseListChangedEvents = false;

            foreach (IDtoGcLimit dto in dtoList)
            {
                GcLimit newLimitObj = null;

                newLimitObj = GcLimit.BuildGcLimit(analyzer, this, dto);

                // BuildGcLimit can return null, and DTOs that give null are skipped rather than
                // added.
                if (newLimitObj != null)
                {
                    this.Add(newLimitObj);
                }
            }

            this.RaiseListChangedEvents = true;

            eh.Exit();
        }

        #endregion
    } // class
} // namespace
