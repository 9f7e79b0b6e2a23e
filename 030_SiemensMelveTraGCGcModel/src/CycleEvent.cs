/*
 * Defines an abstract CSLA base for a timed event that sits inside a cycle. It holds an event
 * type, an enable flag, an id, a start time and a stop time. It also supplies static rule methods
 * that check start and stop against each other and against the CycleStartTime and CycleStopTime of
 * the nearest Cycle ancestor. Every rule passes while Use is false. For that reason the Use setter
 * re-runs the rules and raises change notifications for both times whenever the flag flips.
 */
using System;
using System.ComponentModel;
using Csla;
using Csla.Core;
using Csla.Validation;
using Common;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// The self-referencing constraint lets each generic rule method below take the concrete
    /// subclass as its target type, so the rules can be registered typed by that subclass.
    /// </summary>
    [Serializable]
    public abstract class CycleEvent<T> : GcBusinessBase<T>, ICycleEvent where T : CycleEvent<T>
    {
        #region Business Methods

        /// <summary>
        /// Event type
        /// </summary>
        protected static PropertyInfo<MethodDataType>
            EventTypeProperty = RegisterProperty<MethodDataType>(new PropertyInfo<MethodDataType>("EventType", "Cycle event type", MethodDataType.eUnknown));
        /// <summary>
        /// Cycle event type
        /// </summary>
        public MethodDataType EventType
        {
            get { return GetProperty<MethodDataType>(EventTypeProperty); }
            // Only derived classes can assign the type. Until one does, it reads the registered
            // default eUnknown, which the rule messages treat as a generic "Event".
            protected set { SetProperty<MethodDataType>(EventTypeProperty, value); }
        }

        /// <summary>
        /// Use flag
        /// </summary>
        protected static PropertyInfo<bool>
            UseProperty = RegisterProperty<bool>(new PropertyInfo<bool>("Use", "Enable", true));
        /// <summary>
        /// Usre flag
        /// </summary>
        public virtual bool Use
        {
            get { return GetProperty<bool>(UseProperty); }
            set
            {
                // The comparison is captured before SetProperty, because afterwards Use would
                // already equal value.
                bool changed = !Use.Equals(value);
                SetProperty<bool>(UseProperty, value);
                if (changed)
                {
                    // The time values have not changed, yet rules that were skipped while Use was
                    // false now apply, or vice versa. The property-changed calls let bound views
                    // refresh the error state shown on StartTime and StopTime.
                    CheckRules();
                    OnPropertyChanged("StartTime");
                    OnPropertyChanged("StopTime");
                }
            }
        }

        /// <summary>
        /// Id property.
        /// </summary>
        protected static readonly PropertyInfo<int>
            IdProperty = RegisterProperty<int>(new PropertyInfo<int>("Id", "Cycle event ID", -1));
        /// <summary>
        /// Reads -1, the registered default, until an id is assigned.
        /// </summary>
        public int Id
        {
            get { return GetProperty<int>(IdProperty); }
            set { SetProperty<int>(IdProperty, value); }
        }

        /// <summary>
        /// StartTime property.
        /// </summary>
        protected static readonly PropertyInfo<double>
            StartTimeProperty = RegisterProperty<double>(new PropertyInfo<double>("StartTime", "Start time", 0.0));
        /// <summary>
        /// Defaults to 0.0. It is virtual, so a derived class can add behaviour around the stored
        /// value.
        /// </summary>
        public virtual double StartTime
        {
            get { return GetProperty<double>(StartTimeProperty); }
            set { SetProperty<double>(StartTimeProperty, value); }
        }

        /// <summary>
        /// StopTime property.
        /// </summary>
        protected static readonly PropertyInfo<double>
            StopTimeProperty = RegisterProperty<double>(new PropertyInfo<double>("StopTime", "Stop time", Double.NaN));
        /// <summary>
        /// Defaults to NaN. Any greater-than or less-than test against NaN is false, so the
        /// start-versus-stop and stop-versus-cycle rules all pass until a stop time is set.
        /// </summary>
        public virtual double StopTime
        {
            get { return GetProperty<double>(StopTimeProperty); }
            set { SetProperty<double>(StopTimeProperty, value); }
        }

        /// <summary>
        /// Event start time must be less than stop time
        /// </summary>
        /// <param name="target"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected static bool EventStartTimeLEEventStopTime<T1>(T1 target, RuleArgs e) where T1 : CycleEvent<T1>
        {
            // Only a strictly greater start fails, so equal times pass. For example, start 5.0
            // with stop 3.0 fails, and start 3.0 with stop NaN passes. Use is tested first, so a
            // disabled event never reaches the time comparison.
            if (target.Use && target.ReadProperty<Double>(StartTimeProperty) > target.ReadProperty<Double>(StopTimeProperty))
            {
                string str = "Event";
                if (target.ReadProperty<MethodDataType>(EventTypeProperty) == MethodDataType.DataAcquisition)
                {
                    str = "Data acquisition";
                }
                // The second label is lowercased, giving for example "Data acquisition start time
                // must be less than data acquisition stop time".
                e.Description = string.Format("{0} start time must be less than {1} stop time", str, str.ToLower());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Event start time must be greater than or equal to cycle start time
        /// </summary>
        /// <param name="target"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected static bool EventStartTimeGECycleStartTime<T1>(T1 target, RuleArgs e) where T1 : CycleEvent<T1>
        {
            bool valid = true;
            // The cycle is found by walking up the parent chain. The comparison below reads
            // cycle.CycleStartTime, so when Use is true the event must have a Cycle ancestor at
            // the time the rule runs.
            Cycle cycle = ((IChild)target).GetAncestor(typeof(Cycle)) as Cycle;

            // A start earlier than the cycle start fails, and an equal start passes. For example,
            // cycle start 2.0 with event start 1.5 fails.
            if (target.Use && target.ReadProperty<Double>(StartTimeProperty) < cycle.CycleStartTime)
            {
                string str = "Event";
                if (target.EventType == MethodDataType.DataAcquisition)
                {
                    str = "Data acquisition";
                }
                e.Description = string.Format("{0} start time must be greater than or equal to cycel start time", str);
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Event start time must be less than or equal to cycle stop time
        /// </summary>
        /// <param name="target"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected static bool EventStartTimeLECycleStopTime<T1>(T1 target, RuleArgs e) where T1 : CycleEvent<T1>
        {
            bool valid = true;
            Cycle cycle = ((IChild)target).GetAncestor(typeof(Cycle)) as Cycle;

            // A start later than the cycle stop fails, and a start exactly at the cycle stop
            // passes.
            if (target.Use && target.ReadProperty<Double>(StartTimeProperty) > cycle.CycleStopTime)
            {
                string str = "Event";
                if (target.EventType == MethodDataType.DataAcquisition)
                {
                    str = "Data acquisition";
                }
                e.Description = string.Format("{0} start time must be less than or equal to cycle stop time", str);
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Event stop time must be greater than or equal to cycle start time
        /// </summary>
        /// <param name="target"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected static bool EventStopTimeGECycleStartTime<T1>(T1 target, RuleArgs e) where T1 : CycleEvent<T1>
        {
            bool valid = true;
            Cycle cycle = ((IChild)target).GetAncestor(typeof(Cycle)) as Cycle;

            // A stop earlier than the cycle start fails. A NaN stop passes because the comparison
            // is false.
            if (target.Use && target.ReadProperty<Double>(StopTimeProperty) < cycle.CycleStartTime)
            {
                string str = "Event";
                if (target.EventType == MethodDataType.DataAcquisition)
                {
                    str = "Data acquisition";
                }

                e.Description = string.Format("{0} stop time must be greater than or equal to cycle start time", str);
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Event stop time must be less than or equal to cycle stop time
        /// </summary>
        /// <param name="target"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected static bool EventStopTimeLECycleStopTime<T1>(T1 target, RuleArgs e) where T1 : CycleEvent<T1>
        {
            bool valid = true;
            Cycle cycle = ((IChild)target).GetAncestor(typeof(Cycle)) as Cycle;

            // A stop later than the cycle stop fails. For example, cycle stop 10.0 with event stop
            // 10.5 fails, while 10.0 passes.
            if (target.Use && target.ReadProperty<Double>(StopTimeProperty) > cycle.CycleStopTime)
            {
                string str = "Event";
                if (target.ReadProperty<MethodDataType>(EventTypeProperty) == MethodDataType.DataAcquisition)
                {
                    str = "Data acquisition";
                }

                e.Description = string.Format("{0} stop time must be less than or equal to cycle stop time", str);
                valid = false;
            }
            return valid;
        }
        #endregion
    }
}
