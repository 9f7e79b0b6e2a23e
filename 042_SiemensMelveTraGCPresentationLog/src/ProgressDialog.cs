namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Modal dialog that runs a task in the background and shows its progress. The dialog closes
    /// when the task ends: DialogResult is the task's result (false when it threw).
    /// </summary>
    public class ProgressDialog : BaseDialog
    {
        /// <summary>
        /// The work to run; it reports progress through the worker (percent) and the view model,
        /// and returns whether it succeeded.
        /// </summary>
        public delegate bool BackgroundTask(BackgroundWorker worker, ProgressDialogViewModel vm);

        private readonly BackgroundTask _task;
        private readonly BackgroundWorker _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

        public ProgressDialog(BackgroundTask task, ProgressDialogViewModel vm)
            : this(task, vm, false)
        {
        }

        /// <param name="canCancel">Whether a Cancel button asks the task to stop (through
        /// the worker's CancellationPending).</param>
        protected ProgressDialog(BackgroundTask task, ProgressDialogViewModel vm, bool canCancel)
        {
            _task = task;
            ViewModel = vm;
            DataContext = vm;
            Width = 420;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(BoundText("Caption", FontWeights.Bold));
            panel.Children.Add(BoundText("Message", FontWeights.Normal));
            panel.Children.Add(BoundText("MessageBtldr", FontWeights.Normal));
            var bar = new ProgressBar { Height = 18, Margin = new Thickness(0, 8, 0, 0) };
            bar.SetBinding(ProgressBar.ValueProperty, new Binding("Progress"));
            bar.SetBinding(ProgressBar.IsIndeterminateProperty, new Binding("IndeterminedProgress"));
            panel.Children.Add(bar);
            panel.Children.Add(BoundText("Timetext", FontWeights.Normal));
            if (canCancel)
            {
                var cancel = new Button { Content = Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage("steCaption_Button_Cancel", "Cancel"), MinWidth = 75, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
                cancel.Click += (s, e) => { _worker.CancelAsync(); cancel.IsEnabled = false; };
                panel.Children.Add(cancel);
            }
            Content = panel;

            _worker.DoWork += (s, e) => e.Result = _task(_worker, ViewModel);
            _worker.ProgressChanged += (s, e) => ViewModel.Progress = e.ProgressPercentage;
            _worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            Loaded += (s, e) => _worker.RunWorkerAsync();
        }

        /// <summary>
        /// The view model the task reports to.
        /// </summary>
        public ProgressDialogViewModel ViewModel { get; private set; }

        /// <summary>
        /// The exception the task ended with, or null.
        /// </summary>
        public Exception Error { get; private set; }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The dialog stays until the task has ended.
            if (_worker.IsBusy)
            {
                e.Cancel = true;
            }
            base.OnClosing(e);
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Error = e.Error;
            if (e.Error != null)
            {
                MessageDialog.ShowError(e.Error);
            }
            DialogResult = e.Error == null && !e.Cancelled && (bool)e.Result;
        }

        private static TextBlock BoundText(string path, FontWeight weight)
        {
            var text = new TextBlock { TextWrapping = TextWrapping.Wrap, FontWeight = weight, Margin = new Thickness(0, 2, 0, 2) };
            text.SetBinding(TextBlock.TextProperty, new Binding(path));
            return text;
        }
    }
}
