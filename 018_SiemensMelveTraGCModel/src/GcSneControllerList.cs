#region using
using System;
using Csla;
using System.Linq;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
#endregion

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// A container object responsible for communication with the lower layer and house <see cref="GcSneController">GcSneControllerList</see> objects.
    /// </summary>
    [Serializable]
    public class GcSneControllerList : GcBusinessListBase<GcSneControllerList, GcSneController>
    {
        #region Constructors

        private GcSneControllerList()
        { /* Require use of factory method */ }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Get a sne controller given an analyzer
        /// </summary>
        /// <param name="gcAnalyzer">current analyzer</param>
        /// <returns>list</returns>
        internal static GcSneControllerList GetSneController(GcAnalyzer gcAnalyzer)
        {
            // Loads through the CSLA child data portal, so the list comes back marked as a child
            // of the analyzer rather than as a root object.
            return Csla.DataPortal.FetchChild<GcSneControllerList>(gcAnalyzer);
        }

        #endregion

        #region AddItem

        /// <summary>
        /// Adds a new sne controller into the list.
        /// </summary>
        /// <returns>the new instance</returns>
        public GcSneController AddItem()
        {
            // A new controller is created for the same parent analyzer that the list belongs to,
            // and it is returned so the caller can edit it at once.
            GcSneController item = GcSneController.CreateSneController(ParentAnalyzer);
            Add(item);

            return item;
        }

        #endregion


        #region DataPortal_XXX

        private void Child_Fetch(GcAnalyzer analyzer)
        {
            // The accessor type is resolved from the analyzer's own implementation and bound to
            // its connection, so each analyzer reads its controllers from its own source.
            IDtoGcSneControllerAccessor accessor = (IDtoGcSneControllerAccessor)Lookup.CreateObject(typeof(IDtoGcSneControllerAccessor), analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());
            IList<IDtoGcSneController> dtoList = accessor.QueryList(new DtoGcSneControllerCriteria());

            // List-changed events stay off while the fetched items are added, so bound views
            // refresh once and not once per controller.
            RaiseListChangedEvents = false;
            GcSneController item;
            foreach (IDtoGcSneController dto in dtoList)
            {
                item = GcSneController.BuildSneController(analyzer, dto);
                Add(item);
            }
            RaiseListChangedEvents = true;
        }

        #endregion
    }
}
