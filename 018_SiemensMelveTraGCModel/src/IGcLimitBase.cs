/*
 * Joins editable business object, analyzer awareness, limit data, change notification and release
 * into one limit contract. It adds alarm handler lookup, the items that use the limit and a
 * reference count raised and lowered by AddReference and RemoveReference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    #region IGcLimitBase

    public interface IGcLimitBase : Csla.Core.IEditableBusinessObject, IAnalyzerAware,
        IDtoGcLimit, INotifyPropertyChanged,
        IReleaseableObject
    {
        GcAlarmHandler FindAlarmHandler(int? id);
        int Id { get; set; }
        string Name { get; set; }
        GcAlarmHandlerList GetAlarmHandlerList();
        List<GcLimitedItem> UsedBy { get; }
        int NumberOfReferences { get; }
        void AddReference();
        void RemoveReference();

    }
    #endregion // IGcLimitBase


}
