/*
 * Shows realtime chromatograms for one GC application in a child window, hosting a
 * RealtimeChromTileView built from the analyzer connection, the application id and the detector
 * ids of the currently selected train. The window listens to the train filter service, and when
 * the selected train changes it recomputes the detector id list and hands it to the hosted view.
 * On closing it stops the view and detaches its handler from the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Documents;
using Siemens.MelveTra.GC.GcModel;
using Common;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.RealtimeChromControl;
using Unity;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
    /// <summary>
    /// Interaction logic for RealtimeChromTileWnd.xaml
    /// </summary>
    public partial class RealtimeChromTileWnd : ChildWindow
    {
        public int ApplicationId { get; private set; }
        /// <summary>
        /// Resolved once in the constructor; its PropertyChanged handler is removed in OnClosing.
        /// </summary>
        ITrainFilterService _trainFilterService;

        public RealtimeChromTileWnd(Window parent, int appId)
            : base(parent)
        {
            InitializeComponent();

            ApplicationId = appId;

            GcApplication app = AnalyzerContext.GetApplication(appId);
            this.Title = string.Format("Realtime Chromatograms - {0} - {1}({2})", AnalyzerContext.Analyzer.Name,
                   app.Name, appId);

            _trainFilterService = ServiceManager.Container.Resolve<ITrainFilterService>();
            _trainFilterService.PropertyChanged += OnTrainFilterPropertyChanged;

            List<int> detIdList = null;
            // When no train of the application matches the selected id, detIdList stays null and
            // the view receives null.
            Train train = app.TrainList.FirstOrDefault(p => p.Id == _trainFilterService.SelectedTrainId);
            if (train != null)
            {
                detIdList = train.GetElementIdList(TrainElementType.Detector);
            }

            RealtimeChromTileViewHost.Child = new RealtimeChromTileView(AnalyzerContext.Analyzer.Connection, appId, detIdList)
                ;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);


            ((RealtimeChromTileView)this.RealtimeChromTileViewHost.Child).Stop();
            // Detaching here means the service no longer holds a reference to this closed window.
            _trainFilterService.PropertyChanged -= OnTrainFilterPropertyChanged;
        }


        private void OnTrainFilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to any other property are ignored.
            if (e.PropertyName == "SelectedTrainId")
            {
                GcApplication app = AnalyzerContext.GetApplication(ApplicationId);
                List<int> detIdList = null;
                // Same lookup as the constructor, so a missing train again yields a null list.
                Train train = app.TrainList.FirstOrDefault(p => p.Id == _trainFilterService.SelectedTrainId);
                if (train != null)
                {
                    detIdList = train.GetElementIdList(TrainElementType.Detector);
                }

                ((RealtimeChromTileView)this.RealtimeChromTileViewHost.Child).SelectedDetectorIdList = detIdList;
            }
        }
    }
}
