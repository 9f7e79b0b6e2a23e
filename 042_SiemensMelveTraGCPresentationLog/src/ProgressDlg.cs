namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// A <see cref="ProgressDialog"/> for work written as a BackgroundWorker DoWork handler (it
    /// reports its progress in percent), with a fixed caption and message.
    /// </summary>
    public class ProgressDlg : ProgressDialog
    {
        public ProgressDlg(string caption, string message, bool canCancel, Action<BackgroundWorker, DoWorkEventArgs> work)
            : base((worker, vm) =>
            {
                var args = new DoWorkEventArgs(null);
                work(worker, args);
                return !args.Cancel;
            },
            new ProgressDialogViewModel { Caption = caption, Message = message },
            canCancel)
        {
            Title = caption;
        }
    }
}
