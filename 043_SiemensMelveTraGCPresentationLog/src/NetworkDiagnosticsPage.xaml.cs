/*
 * Runs netstat.exe each time the refresh button is clicked and streams its output, line by line,
 * into the NetStatOutput dependency property. Markup can bind to that property because the control
 * is its own DataContext. Process output arrives on background threads and is appended on the UI
 * thread through the Dispatcher.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class NetworkDiagnosticsPage : UserControl
    {
        public NetworkDiagnosticsPage()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(NetworkSettingsPage_Loaded);
            this.DataContext = this;
        }
        /// <summary>
        /// Holds the accumulated netstat text. It reads "Empty" until the first refresh clears it.
        /// </summary>
        public string NetStatOutput
        {
            get { return (string)GetValue(NetStatOutputProperty); }
            set { SetValue(NetStatOutputProperty, value); }
        }

        // Using a DependencyProperty as the backing store for NetStatOutput.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty NetStatOutputProperty =
            DependencyProperty.Register("NetStatOutput", typeof(string), typeof(NetworkDiagnosticsPage), new UIPropertyMetadata("Empty"));

        void NetworkSettingsPage_Loaded(object sender, RoutedEventArgs e)
        {
            DiagnosisText.Text = string.Empty;
            // Removing before adding keeps exactly one click subscription even if Loaded fires
            // more than once.
            RefreshButton.Click -= new RoutedEventHandler(RefreshButton_Click);
            RefreshButton.Click += new RoutedEventHandler(RefreshButton_Click);
        }

        void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            NetStatOutput = string.Empty;
            Process netstatProc = new Process();
            ProcessStartInfo startInfo = netstatProc.StartInfo;
            startInfo.FileName = "netstat.exe";
            // Shell execution must be off for standard output to be redirected.
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            netstatProc.OutputDataReceived += new DataReceivedEventHandler(netstatProc_OutputDataReceived);
            netstatProc.Start();
            // Reading is asynchronous, so the click returns at once and lines reach the handler
            // below as netstat writes them.
            netstatProc.BeginOutputReadLine();
        }        
        void netstatProc_OutputDataReceived(object sender, DataReceivedEventArgs args)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, (System.Action)delegate()
                {
                    // Null Data marks the end of the stream, and blank lines are dropped as well.
                    if (!string.IsNullOrEmpty(args.Data))
                        this.NetStatOutput = this.NetStatOutput + args.Data + System.Environment.NewLine;
                });
        }


    }
}
