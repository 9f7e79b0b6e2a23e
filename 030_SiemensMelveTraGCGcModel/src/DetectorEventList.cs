/*
 * Holds one DetectorEvent per detector and applies list-wide operations to them: it pushes a
 * shared start or stop time into every event, re-runs that property's validation rules, counts
 * exportable events and writes the events as XML in ascending Id order. A new list is seeded from
 * the detectors of the application identified by appId. Binary loading then fills each event
 * through SetDetectorEvent, which matches on the detector Id read from the stream.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.IO;

using Siemens.MelveTra.GC.GcModel.ObjectBase;


namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class DetectorEventList : GcBusinessListBase<DetectorEventList, DetectorEvent>
    {
        #region Methods

        /// <summary>
        /// Re-evaluates the StartTime rules on each event without changing any value.
        /// </summary>
        internal void CheckStartTimeRules()
        {
            foreach (DetectorEvent iEvent in this)
                iEvent.CheckRules("StartTime");
        }

        internal void CheckStopTimeRules()
        {
            foreach (DetectorEvent iEvent in this)
                iEvent.CheckRules("StopTime");
        }

        internal void SetStartTime(double startTime)
        {
            foreach (DetectorEvent iEvent in this)
                iEvent.StartTime = startTime;
        }

        internal void SetStopTime(double stopTime)
        {
            foreach (DetectorEvent iEvent in this)
                iEvent.StopTime = stopTime;
        }

        /// <summary>
        /// Counts only events whose Exportable flag is set, so an empty list yields 0.
        /// </summary>
        internal int ExportableDetectorEvents
        {
            get
            {
                int count = 0;
                foreach (DetectorEvent detEvent in this)
                {
                    if (detEvent.Exportable)
                        count++;
                }
                return count;
            }
        }

        #endregion Methods

        #region Data Access

        internal void WriteXml(XElement parent, uint objectVersion)
        {
            XElement detectorEventListElement;
            detectorEventListElement = new XElement("DetectorEventList");
            // Sorting by Id keeps the XML order independent of the order in which events were
            // added.
            foreach (DetectorEvent detEvent in (from p in this orderby p.Id select p))
            {
                detEvent.WriteXml(detectorEventListElement, objectVersion);
            }
            parent.Add(detectorEventListElement);
        }
        #endregion Data Access

        #region Factory Methods

        internal static DetectorEventList NewDetectorEventList(int appId)
        {
            return new DetectorEventList(appId);
        }

        /// <summary>
        /// If no application matches appId, the list stays empty.
        /// </summary>
        private DetectorEventList(int appId)
        {
            MarkAsChild();
            GcApplication app = AnalyzerContext.GetApplication(appId);
            if (app != null)
            {
                foreach (AppDetector ad in app.DetectorList)
                {
                    Add(DetectorEvent.NewDetectorEvent(ad));
                }
            }
        }

        /// <summary>
        /// Reads a name string and a detector Id, then hands the rest of the record to the event
        /// with that Id. An unknown Id is added as a new event only when metId is negative and the
        /// Id is non-negative. For example, metId -1 with detId 3 creates event 3, while metId 5
        /// with an unknown detId 3 throws.
        /// </summary>
        internal void SetDetectorEvent(BinaryReader br, uint objectVersion, int metId)
        {
            // read detect event
            String tName = EZChromBinaryUtilities.ReadString(br);
            int detId = br.ReadInt32();
            DetectorEvent detEvent = this.FirstOrDefault(i => i.Id == detId);
            if ((detEvent == null) && (metId < 0) && (detId >= 0))
            {
                detEvent = DetectorEvent.NewDetectorEvent(-1, detId, string.Empty);
                Add(detEvent);
            }
            if (detEvent != null)
                detEvent.SetDetectorEvent(br, tName, objectVersion, metId);
            else
                throw new Exception("Detector (" + detId.ToString() + ") does not exist in this application");

        }

        #endregion Factory Methods
    }
}
