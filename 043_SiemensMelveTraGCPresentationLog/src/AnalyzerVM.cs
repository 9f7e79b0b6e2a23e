/*
 * Builds the view model for one analyzer, either from a GcAnalyzer model or from random values
 * supplied by Randomizer. Build copies the model's name, address and type, and wraps each
 * application info in an ApplicationVM, sorted by Id, inside ApplicationList. The model itself is
 * held only through a weak reference, so Analyzer can become null. Dispose disposes every
 * ApplicationVM and empties the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Unity;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    class AnalyzerVM : InpcViewModel, IDisposable
    {
        public string Name { get; set; }
        public enum AnalyzerTypeEnum { Maxum, MicroSAM }
        public AnalyzerTypeEnum AnalyzerType { get; set; }
        /// <summary>
        /// Reads the weakly held model, which is null when it was never set or has been garbage
        /// collected.
        /// </summary>
        public GcAnalyzer Analyzer
        {
            get
            {
                if (AnalyzerReference.IsAlive)
                {
                    return AnalyzerReference.Target as GcAnalyzer;
                }

                return null;
            }
            private set { AnalyzerReference.Target = value; }
        }

        private WeakReference AnalyzerReference = new WeakReference(null);
        public ObservableCollection<ApplicationVM> ApplicationList = new ObservableCollection<ApplicationVM>();

        /// <summary>
        /// Fills a view model with made-up data. The loop bound is drawn again on every pass from 1
        /// to 7, so at least one application is added, and the loop ends at the first draw that is
        /// not above i.
        /// </summary>
        internal static AnalyzerVM BuildRandom()
        {
            AnalyzerVM analyzerViewModel = new AnalyzerVM();
            analyzerViewModel.Name = Randomizer.RandomName("Analyzer ");

            for (int i = 0; i < Randomizer.RandomInteger(8); i++)
            {
                analyzerViewModel.ApplicationList.Add(ApplicationVM.BuildRandom());
            }

            analyzerViewModel.AnalyzerType = AnalyzerTypeEnum.Maxum;
            // RandomInteger(10) yields 1 to 9, so 5 of the 9 possible values switch the type to
            // MicroSAM.
            if (Randomizer.RandomInteger(10) >= 5) analyzerViewModel.AnalyzerType = AnalyzerTypeEnum.MicroSAM;

            analyzerViewModel.IpAddress = "Random";

            return analyzerViewModel;
        }

        internal static AnalyzerVM Build(GcAnalyzer analyzer)
        {
            AnalyzerVM analyzerVM = new AnalyzerVM();

            // should not happen at startup anymore
            // may happen when analyzer is deleted
            if (null == analyzer)
            {
                // A null model yields a placeholder named Unknown with no applications, a null
                // Analyzer, a null IpAddress and the default Maxum type.
                analyzerVM.Name = "Unknown";
                analyzerVM.ApplicationList.Clear();
                return analyzerVM;
            }

            analyzerVM.Analyzer = analyzer;
            analyzerVM.Name = analyzer.Name;

            var applications = analyzer.ApplicationInfoList.OrderBy(p => p.Id);

            foreach (GcApplicationInfo item in applications)
            {
                analyzerVM.ApplicationList.Add(ApplicationVM.Build(item));
            }

            analyzerVM.AnalyzerType = AnalyzerVM.MapAnalyzerType(analyzer.Type);
            analyzerVM.IpAddress = analyzer.IpAddress.ToString();

            return analyzerVM;
        }

        /// <summary>
        /// Only MicroSAM maps to MicroSAM, and every other network type falls back to Maxum.
        /// </summary>
        private static AnalyzerTypeEnum MapAnalyzerType(NetworkAnalyzerType analyzerType)
        {
            switch (analyzerType)
            {
                case NetworkAnalyzerType.MicroSAM:
                    return AnalyzerTypeEnum.MicroSAM;
                default:
                    return AnalyzerTypeEnum.Maxum;
            }
        }

        /// <summary>
        /// Resolves the navigation service from the Unity container on each call, then opens the
        /// analyzer view under the name AnalyzerOverview.
        /// </summary>
        internal void Activate()
        {
            INavigationService navigationService = UnityProvider.Container.Resolve<IMainPresenterService>().NavigationService;

            navigationService.NavigateTo(new NavigationArgument(KnownViewTypes.Analyzer, "AnalyzerOverview", null));
        }

        public string IpAddress { get; private set; }

        public void Dispose()
        {
            foreach (ApplicationVM item in ApplicationList)
            {
                item.Dispose();
            }

            ApplicationList.Clear();

            AnalyzerReference = null;
        }
    }
}
