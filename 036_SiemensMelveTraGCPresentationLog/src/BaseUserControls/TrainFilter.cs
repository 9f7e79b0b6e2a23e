/*
 * Holds one application-wide train filter that WPF collection views use to accept or reject
 * hardware items by whether any selected train is assigned to them. A static constructor creates
 * the shared Global instance. Setting Trains turns filtering on, and setting it to null turns it
 * off. Mode chooses whether matching or non-matching items pass. The Filter property hands out a
 * FilterEventHandler that calls Match for each item and logs any exception instead of letting it
 * escape.
 */
using System;
using System.Linq;
using Siemens.MelveTra.GC.Model;
using System.Windows.Data;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Dynamic;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    public class TrainFilter : GC.CommonUtilities.INPC
    {
        private TrainFilter.FilterMode mode;
        private Siemens.MelveTra.GC.Model.GcTrain[] trains;
        /// <summary>
        /// Runs once before the type is first used, so Global is set before any code reads it.
        /// </summary>
        static TrainFilter()
        {
            TrainFilter.Global = new TrainFilter();
        }

        public static TrainFilter Global
        {
            get;
            set;
        }

        private TrainFilter()
        {
        }

        /// <summary>
        /// Assigned / Unassigned
        /// </summary>
        public TrainFilter.FilterMode Mode
        {
            get
            {
                return this.mode;
            }
            set
            {
                base.SetField<TrainFilter.FilterMode>(ref this.mode, value, "FilterMode");
            }
        }

        public enum FilterMode
        {
            Assigned,
            Unassigned
        }


        public GC.Model.GcTrain[] Trains
        {
            get
            {
                return this.trains;
            }
            set
            {
                base.SetField<GC.Model.GcTrain[]>(ref this.trains, value, "Trains");
                // Traces the new selection as a comma-separated list of train names, or "Off" when
                // it is cleared.
                OBJECT.CS3Trace(this).Info(new Func<object, object>[] { 
                     (TrainFilter) => { 
                         if (trains != null)
                             return string.Join(",", trains.Select(t=>t.Name));
                         else
                             return "Off";
                     } 
                     });
               
            }
        }

        /// <summary>
        /// Null Trains means the filter is off, so every item passes. Otherwise the dynamic cast
        /// picks the IsAssigned overload from the item's runtime type. For example, if one selected
        /// train is assigned to the item, Assigned mode accepts it and Unassigned mode rejects it.
        /// </summary>
        public bool Match(object hardwareItem)
        {
            if(Trains == null)
                return true;

            var match = Trains.Any(t => t.IsAssigned((dynamic)hardwareItem));
            if (Mode == FilterMode.Assigned)
                return match;
            else
                return !match;

        }

        public System.Windows.Data.FilterEventHandler Filter
        {
            get
            {
                return  delegate(object s, FilterEventArgs ev)
                    {
                        try
                        {
                            // Null items are always rejected; any exception from Match is caught
                            // below and only logged.
                            ev.Accepted = ev.Item != null && this.Match(ev.Item);
                            
                        }
                        catch (Exception exception)
                        {
                            Exception exception2 = exception;

                            OBJECT.CS3Trace(this).Error(new Func<object, object>[] { 


                                  (Exception)=>{
                                return exception2.Message;
                                }
                            });
                        }
                    };
            }
        }

    }
}
