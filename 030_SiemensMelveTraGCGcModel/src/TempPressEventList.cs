using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using System.Xml.Linq;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Temperature and pressure program events for every controller of a cycle, kept in one list
    /// and told apart by controller Id and event type.
    /// </summary>
    [Serializable()]
    public class TempPressEventList : GcBusinessListBase<TempPressEventList, TempPressEvent>
    {
        #region Methods

        internal void CheckStartTimeRules()
        {
            foreach (TempPressEvent tpe in this)
            {
                tpe.CheckRules("StartTime");
            }
        }

        internal void CheckStopTimeRules()
        {
            foreach (TempPressEvent tpe in this)
            {
                tpe.CheckRules("StopTime");
            }
        }

        /// <summary>
        /// Chains the used events of a single controller, given by its Id and event type, in list
        /// order; a temperature and a pressure controller with the same Id are chained apart. Each
        /// one starts where the previous one stops, and the first starts at the cycle start time.
        /// With stopTimeReadOnly set, stop times are derived from ramp or hold values; otherwise
        /// ramp or hold values are derived from stop times.
        /// </summary>
        public void RecalculatStartStopTime(int controllerId, Common.MethodDataType eventType, bool stopTimeReadOnly)
        {
            Cycle cycle = ((IChild)this).GetAncestor(typeof(Cycle)) as Cycle;
            TempPressEvent previousEvent = null;
            foreach (TempPressEvent tpe in this)
            {
                if (tpe.Id != controllerId || tpe.EventType != eventType)
                    continue;
                if (!tpe.Use)
                    continue;
                tpe.StartTime = (previousEvent == null) ? cycle.CycleStartTime
                    : previousEvent.StopTime;
                // A ramp runs from the previous event's setpoint. Example: going from 50 to 150
                // at a rate of 10 gives a stop time 10 after the start. A ramp that is the first
                // used event for a controller (the grid offers Ramp there) has no setpoint to run
                // from: with stop times derived it stops at its start, otherwise its ramp is 0.
                if (tpe.Function == Common.FunctionType.Ramp)
                {
                    if (stopTimeReadOnly)
                    {
                        if (previousEvent != null && Math.Abs(tpe.Ramp - 0) > double.Epsilon)
                            tpe.StopTime = ((tpe.Setpoint - previousEvent.Setpoint) /
                                                      tpe.Ramp) + tpe.StartTime;
                        else tpe.StopTime = tpe.StartTime;
                    }
                    else
                    {
                        // A stop time at or before the start time gives a ramp of 0 instead of
                        // dividing by zero or a negative span.
                        if (previousEvent != null && tpe.StopTime > tpe.StartTime)
                            tpe.Ramp = (tpe.Setpoint - previousEvent.Setpoint) /
                                               (tpe.StopTime - tpe.StartTime);
                        else tpe.Ramp = 0;
                    }
                    tpe.HoldWaitDuration = tpe.StopTime - tpe.StartTime;
                }
                else
                {
                    if (stopTimeReadOnly)
                        tpe.StopTime = tpe.StartTime + tpe.HoldWaitDuration;
                    else
                        tpe.HoldWaitDuration = tpe.StopTime - tpe.StartTime;
                }
                previousEvent = tpe;
            }
        }

        internal void WriteXml(XElement parent, uint objectVersion, bool temperature)
        {
            string listName;
            // Writes one element per controller, named for example "TemperatureEventList_3", in
            // ascending controller order with its events sorted by start time. Events are matched
            // by Id and by event type, so temperature and pressure controllers with the same Id
            // are kept apart.
            foreach (int controllerId in GetControllerIdSortedList(temperature))
            {
                listName = temperature ? "TemperatureEventList_" :
                    "PressureEventList_";
                listName += controllerId.ToString();
                XElement tpel = new XElement(listName);
                foreach (TempPressEvent tpe in from p in this
where (p.Id == controllerId && p.EventType == (temperature ?
    Common.MethodDataType.Temperature : Common.MethodDataType.Pressure))
orderby p.StartTime
select p)
                {
                    tpe.WriteXml(tpel, objectVersion);
                }
                parent.Add(tpel);
            }
        }

        /// <summary>
        /// Generates a sorted list of controller ids within the specified method data type.
        /// </summary>
        private List<int> GetControllerIdSortedList(bool temperature)
        {
            List<int> idList = new List<int>();

            foreach (TempPressEvent tpe in this)
            {
                if ((temperature && tpe.EventType == Common.MethodDataType.Temperature) ||
                    (!temperature && tpe.EventType == Common.MethodDataType.Pressure))
                {
                    if (!idList.Contains(tpe.Id))
                        idList.Add(tpe.Id);
                }
            }
            idList.Sort();
            return idList;
        }

        #endregion

        #region Factory Methods

        internal static TempPressEventList NewTempPressEventList()
        {
            return new TempPressEventList();
        }

        private TempPressEventList()
        { MarkAsChild(); }

        #endregion
    }
}
