/*
 * Holds one analyzer's detectors as a CSLA child list, filled either for one application id or for
 * all of them. Child_Fetch gets a data accessor for the analyzer's implementation, runs the query
 * over the analyzer's connection and builds each detector into the list. AddGcDetector creates a
 * child detector from a hardware element and stamps it with the parent application's id. If that
 * id is already taken, it picks another one from the range 0 to 19. RemoveItem drops a detector
 * and updates the analyzer's matching hardware detector.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Csla;
using System.Linq;

namespace Siemens.MelveTra.GC.Model
{
   [Serializable]
   public class GcDetectorList : GcBusinessListBase<GcDetectorList, GcDetector>      
    {
       public GcDetector AddGcDetector(GcSystemHardwareElement element)
       {            
            var parentAnalyzer = ParentAnalyzer;
            var parentApplication = ParentApplication;
            // Both parents are needed to create the detector and stamp its application id, so
            // nothing is added when either is missing.
            if (parentAnalyzer == null || parentApplication == null)
            {
                return null;
            }
            var detector = DataPortal.CreateChild<GcDetector>(parentAnalyzer, element);        
            detector.ApplicationId = parentApplication.Id;
            var found = false;
            var ids = new List<int>();
            // Collects every id in use and notes whether the new detector's id clashes with one of
            // them, so a replacement id can be drawn from 0 to 19.
            foreach (var d in this)
            {
                ids.Add(d.Id);
                if (detector.Id == d.Id)
                {
                    found = true;
                }
            }
            if (found)
            {
                detector.Id = NumericHelper.GetNextLowestIdInsideRange(ids, 0, 19);
            }
            this.Add(detector);
            // Records the application on the hardware element only after the detector is in the
            // list.
            element.AddApplicationIdToList(parentApplication.Id);
            return detector;
        }

       public void RemoveItem(GcDetector item)
       {
           this.Remove(item);

           // Matches on HardwareId, not detector Id, and uses only the first match.
           var shwEl = (from p in ParentAnalyzer.SystemHardware.SystemHardwareDetectorList
                        where p.HardwareId == item.HardwareId
                        select p).FirstOrDefault();
           
           if (shwEl != null)
           {
               shwEl.RefreshApplicationContainment();
               item.UnassignFromAllTrains();
           }
       }

       /// <summary>
       /// A linear scan that returns the first detector with this id, or null.
       /// </summary>
       public GcDetector GetDetectorById(int DetectorId)
       {
           foreach (var detector in this)
           {
               if (detector.Id == DetectorId)
               {
                   return detector;
               }
           }
           return null;
       }

        public static GcDetectorList GetGcAppDetectorList(GcAnalyzer analyzer, int applicationId)
        {
            var criteria = new DtoGcDetectorCriteria();
            criteria.ApplicationID = applicationId;

            return DataPortal.FetchChild<GcDetectorList>(criteria, analyzer);
        }

        public static GcDetectorList GetGcAppDetectorListByAnalyzer(GcAnalyzer analyzer)
        {
            var criteria = new DtoGcDetectorCriteria();
            criteria.QueryAll = true;

            return DataPortal.FetchChild<GcDetectorList>(criteria, analyzer);
        }

        /// <summary>
        /// Lists can only be made through DataPortal via the static factory methods.
        /// </summary>
        private GcDetectorList()
        { /* require use of factory methods */ }

        private void Child_Fetch(DtoGcDetectorCriteria criteria, GcAnalyzer analyzer)
        {
            MarkAsChild();

            var accessor = (IDtoGcDetectorAccessor)Lookup.CreateObject(typeof(IDtoGcDetectorAccessor), analyzer.Implementation);

            accessor.SetConnection(analyzer.GetConnection());

            //Prepare the criteria for calling the object since it was called from the GcAnalyzer object
            var detCriteria = new DtoGcDetectorCriteria();

            // QueryAll wins, and ApplicationID is copied only when it is false.
            if (criteria.QueryAll)
            {
                detCriteria.QueryAll = true;
            }
            else
            {
                detCriteria.ApplicationID = criteria.ApplicationID;
            }

            var detectors = accessor.QueryList(detCriteria);

            // Events are off during the bulk load so that adding each detector raises no change
            // notification.
            RaiseListChangedEvents = false;
            foreach (var detector in detectors)
            {
                var nextDetector = GcDetector.BuildGcAppDetector(analyzer, this, detector);
                Add(nextDetector);
            }

            RaiseListChangedEvents = true;
        }

    }
}
