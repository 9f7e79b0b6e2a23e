/*
 * A CSLA child list of ChromAnnotation objects, created only through its internal factory;
 * ChromAnnotationArray builds it on first access.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class ChromAnnotationList : GcBusinessListBase<ChromAnnotationList, ChromAnnotation>
    {
        #region factory methods
        internal static ChromAnnotationList NewChromAnnotationList()
        {
            return new ChromAnnotationList();
        }
        #endregion

        #region constructor
        /// <summary>
        /// Marked as a child, so it is saved through its parent object.
        /// </summary>
        private ChromAnnotationList()
        {
            MarkAsChild();
        }
        #endregion
    }
}
