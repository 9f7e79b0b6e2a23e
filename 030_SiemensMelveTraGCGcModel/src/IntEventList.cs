/*
 * A CSLA child list of IntEvent objects. It is built only by the internal factory, and the private
 * constructor marks it as a child so it saves through its parent.
 */
using System;
using Csla;
using Csla.Core;
using Csla.Validation;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class IntEventList : GcBusinessListBase<IntEventList, IntEvent>
    {
        #region Data Access

        #region Factory Methods

        internal static IntEventList NewIntEventList()
        {
            return new IntEventList();
        }

        private IntEventList()
        {
            MarkAsChild();
        }

        #endregion

        #endregion
    }
}
