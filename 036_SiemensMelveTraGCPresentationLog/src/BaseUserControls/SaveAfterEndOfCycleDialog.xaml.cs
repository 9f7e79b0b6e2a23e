/*
 * Holds a save until the current analyzer's running applications with unsaved changes have been
 * put on hold. When the dialog loads, it sends a hold run mode to each such application and
 * records their ids for the caller. It then starts a background worker that polls the analyzer
 * every two seconds until it no longer needs a hold for saving. When the worker finishes, the
 * dialog closes itself with a true result unless the user already closed it. The write-anyway
 * button also closes it with true, without waiting. Afterwards, callers read SetToRunList to learn
 * which application ids were put on hold.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.Dialogs;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// Interaction logic for SaveAfterEndOfCycleDialog.xaml
    /// </summary>
    public partial class SaveAfterEndOfCycleDialog : BaseDialog


    {
        public SaveAfterEndOfCycleDialog()
        {
            InitializeComponent();
            WriteAnywayButton.Click += WriteAnywayButton_Click;
            Loaded += SaveAfterEndOfCycleDialog_Loaded;
        }

        private void WriteAnywayButton_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult true -> continue saving
            DialogResult = true;
            Close();
        }

        private void SaveAfterEndOfCycleDialog_Loaded(object sender, RoutedEventArgs e)
        {
            var wcontext = WindowContext.Instance;
            // Without a current analyzer no view model is set, no hold is sent and no worker
            // starts, so nothing closes the dialog automatically and SetToRunList returns an empty
            // list.
            if (wcontext == null || wcontext.CurrentAnalyzer == null)
            {
                return;
            }
            var vm = new SaveAfterEndOfCycleVM();
            DataContext = vm;

            // running application to create a HOLD command
            var setToRunList = new List<int>();
            foreach (var appInfo in wcontext.CurrentAnalyzer.ApplicationInfoList)
            {
                // Only applications that are both running and dirty get a hold. For example, with
                // one running dirty app, one running clean app and one stopped app, only the first
                // id lands in the list.
                if (appInfo.State.IsRunning && appInfo.Application.IsDirty)
                {
                    appInfo.Application.NewRunMode(GcSetRunMode.SetHold);
                    setToRunList.Add(appInfo.Id);
                }
            }
            vm.SetToRunList = setToRunList;
            
            // run background worker to wait until all apps really reached HOLD status
            var bw = new BackgroundWorker();
            // define BW actions
            bw.DoWork += bw_DoWork;
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += bw_ProgressChanged;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            // start BW
            bw.RunWorkerAsync(wcontext.CurrentAnalyzer);
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            var analyzer = e.Argument as GcAnalyzer;
            // Runs on the worker thread and polls every two seconds; e.Result is set to true only
            // after the analyzer stops reporting that a hold is needed.
            while (analyzer.IsHoldNeededForSave)
            {
                // wait 2sec
                System.Threading.Thread.Sleep(2000);
            }
            e.Result = true;
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var vm = DataContext as SaveAfterEndOfCycleVM;
            vm.Progress = e.ProgressPercentage;
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs back on the UI thread; returning here avoids setting DialogResult or calling
            // Close on a window that is already closed.
            if (IsVisible == false)
            {
                // dialog was closed by user
                return;
            }
            // A true result closes the dialog with DialogResult true so the caller continues
            // saving; any other outcome closes it without setting a result.
            if (e.Result != null && e.Result is bool && (bool)e.Result)
            {
                DialogResult = true;
            }
            Close();
        }

        /// <summary>
        /// Returns an empty list when the Loaded handler returned early and no view model
        /// was set.
        /// </summary>
        public List<int> SetToRunList
        {
            get
            {
                var res = DataContext as SaveAfterEndOfCycleVM;
                return res != null ? res.SetToRunList : new List<int>();
            }
        }
    }
}
