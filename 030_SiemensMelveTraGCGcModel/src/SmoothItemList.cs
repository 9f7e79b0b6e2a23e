/*
 * Holds SmoothItem children as a child collection; the private constructor marks it as a child, so
 * lists come from NewSmoothItemList.
 */
using Csla;
using System;
using System.Xml.Serialization;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class SmoothItemList : GcBusinessListBase<SmoothItemList, SmoothItem>
    {

        internal static SmoothItemList NewSmoothItemList()
        {
            return new SmoothItemList();
        }

        private SmoothItemList()
        {
            this.MarkAsChild();
        }
    }
}
