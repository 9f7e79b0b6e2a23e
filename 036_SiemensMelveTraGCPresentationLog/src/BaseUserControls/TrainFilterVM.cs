/*
 * Backs a train selection combobox and drives the global train filter from it. The list is rebuilt
 * from the current application's TrainList whenever the application or the settings service
 * changes, with an "Off" entry always at index 0. Changing SelectedIndex updates
 * TrainFilter.Global and publishes a TrainFilterChangedEvent through the event aggregator. The
 * event carries the chosen train id, or null for Off. The constructor registers the instance in
 * the Unity container as ITrainFilterService.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.UnityExtensions;
using Unity;
using Siemens.MelveTra.GC.Model;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    public class TrainFilterVM : GcViewModel, ITrainFilterService, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared singleton instance.
        /// </summary>
        private static TrainFilterVM sharedInstance = null;
        private bool _trainFeatureVisible;
        private IBaseApplicationSettingsService _settings;


        /// <summary>
        /// Created lazily on first access; the private constructor keeps other code from making a
        /// second instance.
        /// </summary>
        public static TrainFilterVM Instance
        {
            get
            {
                if (sharedInstance == null)
                {
                    sharedInstance = new TrainFilterVM();
                }

                return sharedInstance;
            }

        }

        private TrainFilterVM()
            : base(true)
        {
            RegisterTrainFilterService();
        }

        private void RegisterTrainFilterService()
        {
            UnityProvider.Container.RegisterInstance<ITrainFilterService>(this);
        }

        protected override void OnApplicationChanged()
        {
            UpdateTrainVM();
        }
        /// <summary>
        /// Index 0 is always the Off entry, so item k maps to TrainList[k-1]; with trains A and B
        /// the list is [Off, A, B]. Resetting SelectedIndex to 0 clears the filter only if it was
        /// not already 0, since the setter stops when the value is unchanged.
        /// </summary>
        void UpdateTrainVM()
        {
            OnPropertyChanged("ShowTrainFeature");

            if (!ShowTrainFeature)
            {
                FilterItems = null;
                SelectedIndex = 0;
                return;
            }

            var trains = CurrentApplication.TrainList;
            var items = trains.Select(t => new FilterItem { Name = t.Name, Train = t }).ToList();

            items.Insert(0, new FilterItem { Name = MessageBuilder.BuildMessage("steCaption_Filter_Off", "-Off-"), });

            FilterItems = items;
            SelectedIndex = 0;

        }


        /// <summary>
        /// Resolved from UnityContainer (BaseApplicationSettings)
        /// </summary>
        public bool TrainFeatureVisible
        {
            get
            {
                if (_settings == null)
                {
                    // The settings service is resolved and subscribed only while _settings is
                    // null; if it cannot be resolved, resolution is retried on the next read and
                    // the cached value is returned.
                    _settings = UnityContainerHelper.TryResolve<IBaseApplicationSettingsService>(UnityProvider.Container);

                    if (_settings != null)
                        _settings.PropertyChanged += settings_PropertyChanged;
                }

                if (_settings != null && _trainFeatureVisible != _settings.TrainFeatureVisible)
                {
                    // The cache must be updated before UpdateTrainVM, which reads ShowTrainFeature
                    // and so this getter again; with the old value still cached the comparison
                    // would stay unequal and recurse.
                    _trainFeatureVisible = _settings.TrainFeatureVisible;
                    UpdateTrainVM();

                }

                return _trainFeatureVisible;
            }
        }

        void settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateTrainVM();
        }

        /// <summary>
        /// Visible if application config settings is ON and a loaded application has TrainList assigned.
        /// </summary>
        public bool ShowTrainFeature
        {
            get { return TrainFeatureVisible && CurrentApplication != null && CurrentApplication.TrainList != null; }
        }

        public class FilterItem
        {
            public string Name { get; set; }
            public GcTrain Train { get; set; }
        }

        List<FilterItem> filterItems;
        public List<FilterItem> FilterItems
        {
            get
            {
                return filterItems;
            }

            set
            {
                this.SetField(ref filterItems, value, "FilterItems");
            }
        }

        int si;

        /// <summary>
        /// Current / active FilterItem in the Combobox
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return si;
            }
            set
            {
                // SetField reports whether the value changed; an unchanged index publishes
                // nothing.
                if (!SetField(ref si, value, "SelectedIndex"))
                    return;

                int? selectedId = null;

                if (value <= 0)
                {
                    // Off
                    TrainFilter.Global.Trains = null;
                }
                else
                {
                    // A positive index must fall inside FilterItems; the filter then narrows to
                    // that one train.
                    var item = FilterItems[value];

                    TrainFilter.Global.Trains = new[] { item.Train };
                    selectedId = item.Train.Id;

                }
                NotifyFilterChanged(selectedId);

                // notify changed SelectedTrainId
                OnPropertyChanged("SelectedTrainId");
            }
        }


        /// <summary>
        /// Process a train filter change request
        /// </summary>
        void NotifyFilterChanged(int? selectedId)
        {
            // The aggregator is resolved on each call, so it must be registered in the container
            // before the first selection change.
            var eventAgregator = UnityProvider.Container.Resolve<IEventAggregator>();
            var updateFilter = eventAgregator.GetEvent<TrainFilterChangedEvent>();

            updateFilter.Publish(new TrainFilterChangedArgument(selectedId));

        }
        /// <summary>current/active selected GcTrain object</summary>
        public GcTrain CurrentTrain
        {
            get
            {
                // Index 0 is the Off entry, whose Train is null, so only indices 1 to Count-1
                // yield a train.
                if (si > 0 && si < FilterItems.Count)
                {
                    var item = FilterItems[si];

                    if (item != null)
                        return item.Train;
                }
                return null;
            }
        }

        /// <summary>
        /// Current SelectedTrain in Combobox.=> -1 if filter is Off
        /// </summary>
        public int SelectedTrainId
        {
            get
            {
                if (CurrentTrain != null)
                    return CurrentTrain.Id;

                return -1;

            }
        }


    }
}
