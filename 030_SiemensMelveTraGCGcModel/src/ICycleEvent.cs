/*
 * Contract for editable, change-notifying cycle events that expose their event type, a use flag,
 * an Id and start and stop times.
 */
using System;
using System.ComponentModel;
using Csla;
using Csla.Core;

namespace Siemens.MelveTra.GC.GcModel
{
    public interface ICycleEvent : IEditableBusinessObject, INotifyPropertyChanged
    {
        Common.MethodDataType EventType { get; }
        bool Use { get; set; }
        int Id { get; }
        double StartTime { get; set; }
        double StopTime { get; set; }
    }
}
