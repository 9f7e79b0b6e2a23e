/*
 * Editable CSLA list of the trains belonging to one application on an analyzer. A child fetch
 * loads train records through an accessor chosen by the analyzer's implementation key and filtered
 * by application id, adding them with list-change events switched off. AddItem picks a train id
 * one above the highest id across every application of the parent analyzer. The constructor turns
 * item adds, deletes and resets into a PropertyChanged for Count so that bindings to Count
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// GcTrainList (editable root list).<br/>
    /// This is a generated <see cref="GcTrainList"/> business object. This class is a root collection.
    /// </summary>
    /// <remarks>
    /// The items of the collection are <see cref="GcTrain"/> objects.
    /// </remarks>
    [Serializable]
    public class GcTrainList : GcBusinessListBase<GcTrainList, GcTrain>, INotifyPropertyChanged
    {
        #region Business Methods

        private GcTrainList()
        {
            this.ListChanged += (s, e) =>
            {
                // Only these three change kinds alter the count; item edits and moves do not.
                if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemDeleted || e.ListChangedType == ListChangedType.Reset)
                {
                    OnPropertyChanged("Count");
                }
            };
        }

        internal static GcTrainList GetTrain(GcAnalyzer gcAnalyzer, GcApplication gcApp)
        {
            GcTrainList trainList = DataPortal.FetchChild<GcTrainList>(gcAnalyzer, gcApp);
            if (trainList == null)
            {
                new CS3Trace(null);
            }
            return trainList;
        }

        internal static GcTrainList GetEmptyTrainList()
        {
            return new GcTrainList();
        }

        public GcTrain AddItem()
        {
            int trainId = 1;
            try
            {
                // Takes each application's train list, drops null or empty ones, then takes the
                // highest id, so lists with max ids 4 and 9 give 10. Ids are therefore unique
                // across the whole analyzer, not just within this application.
                trainId = (from ai in ParentAnalyzer.ApplicationInfoList
                      select ai.Application.TrainList).ToList().Where(tl => tl != null && tl.Any()).Select(tl => tl.Max(t => t.Id)).Max() + 1;

#pragma warning disable 104
#pragma warning disable 168
            }
            catch
            {
                // Max on an empty sequence throws, so when no application has any trains the
                // numbering starts at 1.
                trainId = 1;
            }
#pragma warning restore 104
#pragma warning restore 168

            int applicationId = ParentApplication.Id;

            GcTrain newItem = GcTrain.CreateTrain(ParentAnalyzer, trainId, applicationId);
            (this as System.Collections.ObjectModel.Collection<GcTrain>).Add(newItem);
            return newItem;
        }

        private void Child_Fetch(GcAnalyzer analyzer, GcApplication application)
        {
            IDtoGcTrainAccessor accessor;

            accessor = (IDtoGcTrainAccessor)Lookup.CreateObject(typeof(IDtoGcTrainAccessor), analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());

            IList<IDtoGcTrain> rawList;
            DtoGcTrainCriteria criteria;

            criteria = new DtoGcTrainCriteria();
            criteria.ApplicationId = application.Id;
            rawList = accessor.QueryList(criteria);

            // Suppresses one ListChanged event per loaded item, so the Count notification from the
            // constructor is not raised during this load.
            this.RaiseListChangedEvents = false;

            foreach (IDtoGcTrain elem in rawList)
            {
                GcTrain train = GcTrain.BuildTrain(analyzer, elem);
                (this as System.Collections.ObjectModel.Collection<GcTrain>).Add(train);
            }

            this.RaiseListChangedEvents = true;
        }

        #endregion
    }
}
