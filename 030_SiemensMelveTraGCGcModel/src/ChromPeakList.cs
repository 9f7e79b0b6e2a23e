using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// ChromPeakList object represents a list of peak objects.
    /// </summary>
    [Serializable]
    public class ChromPeakList : GcBusinessListBase<ChromPeakList, ChromPeak>
    {
        #region Factory Methods

        /// <summary>
        /// Creates a peak list object
        /// </summary>
        /// <returns>The new Peak List object</returns>
        internal static ChromPeakList NewChromPeakList()
        {
            // The list is created as a child so it is saved only through its owning array.
            return new ChromPeakList();
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Private constructor for ChromPeakList object
        /// </summary>
        private ChromPeakList()
        {
            // force value to be false
            MarkAsChild();
            // no need construct other sub-objects because GcBusinessListBase has nothig new.
        }

        #endregion
    }
}
