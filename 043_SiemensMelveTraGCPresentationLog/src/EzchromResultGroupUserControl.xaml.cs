/*
 * Backs a result-group view with the same WindowContext-driven state as the chromatogram-peak
 * control. The constructor subscribes to ApplicationChanged, copies the context's analyzer and
 * application into dependency properties, and sets the control as its own DataContext. It then
 * binds CurrentAnalyzer two-way to the context. Every change of that property rebuilds
 * InstalledApplications, the string Ids of the analyzer's applications.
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
    public partial class EzchromResultGroupUserControl
    {
        /// <summary>
        /// The constructor's binding and OnPropertyChanged compare against this private identifier,
        /// so both must use the same field.
        /// </summary>
        private static readonly DependencyProperty currentAnalyzerProperty =
            DependencyProperty.Register("CurrentAnalyzer", typeof (GcAnalyzer), typeof (EzchromResultGroupUserControl));

        private static readonly DependencyProperty currentApplicationProperty =
            DependencyProperty.Register("CurrentApplication", typeof (GcApplication),
                                        typeof (EzchromResultGroupUserControl));

        /// <summary>
        /// No default value is registered, so the collection is null until the first analyzer
        /// change.
        /// </summary>
        public static readonly DependencyProperty InstalledApplicationsProperty =
            DependencyProperty.Register("InstalledApplications", typeof (ObservableCollection<string>),
                                        typeof (EzchromResultGroupUserControl));

        public EzchromResultGroupUserControl()
        {
            InitializeComponent();
            WindowContext.Instance.ApplicationChanged += context_ApplicationChanged;

            // Runs before the binding is attached. A non-null analyzer from the context already
            // triggers UpdateInstalledApplications here.
            initData();
            DataContext = this;
            // Ties CurrentAnalyzer to WindowContext.Instance, superseding the value initData just
            // assigned.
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
                // Reusing the bound collection means list controls see the change without
                // rebinding to a new instance.
                InstalledApplications.Clear();
            }

            // With no analyzer the list ends up empty. Application infos with Ids 1 and 3 give "1"
            // and "3", in the order ApplicationInfoList returns them.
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
                // The application is copied only when an analyzer exists; otherwise the previous
                // CurrentApplication stays.
                if (CurrentAnalyzer != null)
                {
                    CurrentApplication = context.CurrentApplication;
                }
            }
        }

        /// <summary>
        /// Keeps both properties current after the shared context switches applications.
        /// </summary>
        private void context_ApplicationChanged(object sender, System.EventArgs e)
        {
            initData();
        }
    }
}
