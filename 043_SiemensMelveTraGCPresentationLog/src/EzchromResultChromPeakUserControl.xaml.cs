/*
 * Keeps a chromatogram-peak result view in step with the shared WindowContext singleton. It copies
 * the context's current analyzer and application into its own dependency properties, binds
 * CurrentAnalyzer two-way to the context, and makes itself its DataContext so the XAML binds
 * straight to these properties. Every change of CurrentAnalyzer, whether it comes from the binding
 * or from initData, rebuilds InstalledApplications from that analyzer's application Ids. The
 * context's ApplicationChanged event re-runs initData.
 */
#region

using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

#endregion

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class EzchromResultChromPeakUserControl
    {
        /// <summary>
        /// The binding set up in the constructor and the check in OnPropertyChanged both refer to
        /// this identifier. It is registered under the wrapper property's name so that XAML
        /// bindings by name find it.
        /// </summary>
        private static readonly DependencyProperty currentAnalyzerProperty =
            DependencyProperty.Register("CurrentAnalyzer", typeof (GcAnalyzer),
                                        typeof (EzchromResultChromPeakUserControl));

        private static readonly DependencyProperty currentApplicationProperty =
            DependencyProperty.Register("CurrentApplication", typeof (GcApplication),
                                        typeof (EzchromResultChromPeakUserControl));

        /// <summary>
        /// Registered without default metadata, so it stays null until UpdateInstalledApplications
        /// first runs.
        /// </summary>
        public static readonly DependencyProperty InstalledApplicationsProperty =
            DependencyProperty.Register("InstalledApplications", typeof (ObservableCollection<string>),
                                        typeof (EzchromResultChromPeakUserControl));

        public EzchromResultChromPeakUserControl()
        {
            InitializeComponent();

            var context = WindowContext.Instance;
            context.ApplicationChanged += context_ApplicationChanged;

            // Seeds the properties before the binding exists. If the context already has an
            // analyzer, this assignment fires OnPropertyChanged and fills InstalledApplications.
            initData();


            DataContext = this;
            // From here on CurrentAnalyzer follows WindowContext.Instance.CurrentAnalyzer,
            // replacing the local value that initData set.
            var binding = new Binding("CurrentAnalyzer")
                              {
                                  Source = WindowContext.Instance,
                                  Mode = BindingMode.TwoWay
                              };
            BindingOperations.SetBinding(this, currentAnalyzerProperty, binding);
        }

        public GcAnalyzer CurrentAnalyzer
        {
            get { return (GcAnalyzer) GetValue(currentAnalyzerProperty); }
            set { SetValue(currentAnalyzerProperty, value); }
        }

        public GcApplication CurrentApplication
        {
            get { return (GcApplication) GetValue(currentApplicationProperty); }
            set { SetValue(currentApplicationProperty, value); }
        }


        public ObservableCollection<string> InstalledApplications
        {
            get { return (ObservableCollection<string>) GetValue(InstalledApplicationsProperty); }
            set { SetValue(InstalledApplicationsProperty, value); }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == currentAnalyzerProperty)
            {
                UpdateInstalledApplications();
            }
        }

        private void UpdateInstalledApplications()
        {
            if (InstalledApplications == null)
            {
                InstalledApplications = new ObservableCollection<string>();
            }
            else
            {
                // Clearing the existing instance instead of replacing it lets controls already
                // bound to the collection pick up the change through its collection notifications.
                InstalledApplications.Clear();
            }

            // A null analyzer leaves the list empty. For example, an analyzer whose application
            // infos have Ids 2 and 5 yields the entries "2" and "5" in list order.
            if (CurrentAnalyzer != null)
            {
                foreach (GcApplicationInfo applicationInfo in CurrentAnalyzer.ApplicationInfoList)
                {
                    InstalledApplications.Add(applicationInfo.Id.ToString());
                }
            }
        }

        private void initData()
        {
            WindowContext context = WindowContext.Instance;
            if (context != null)
            {
                CurrentAnalyzer = context.CurrentAnalyzer;
                // CurrentApplication is refreshed only while an analyzer is set; with no analyzer
                // it keeps its previous value.
                if (CurrentAnalyzer != null)
                {
                    CurrentApplication = context.CurrentApplication;
                }
            }
        }

        /// <summary>
        /// Re-reads both selections whenever the context reports an application change.
        /// </summary>
        private void context_ApplicationChanged(object sender, System.EventArgs e)
        {
            initData();
        }
    }
}
