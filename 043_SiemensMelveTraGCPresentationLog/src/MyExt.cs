/*
 * Exposes an object's PropertyChanged event as an observable sequence.
 */
using System;
using System.ComponentModel;
using System.Reactive.Linq;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public static class MyExt
    {
        public static IObservable<System.Reactive.EventPattern<PropertyChangedEventArgs>> PropertyChangedEvents(this INotifyPropertyChanged obj)
        {
            // The event is looked up by name, and each subscription attaches a handler that is
            // removed on disposal.
            return Observable.FromEventPattern<PropertyChangedEventArgs>(obj, "PropertyChanged");
        }

    }
}
