namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// What a <see cref="ProgressDialog"/> shows; its background task may set these from its own
    /// thread.
    /// </summary>
    public class ProgressDialogViewModel : InpcViewModel
    {
        private string _caption;
        private string _message;
        private string _messageBtldr;
        private string _timetext;
        private bool _indeterminedProgress;
        private int _progress;

        /// <summary>Heading of the current step.</summary>
        public string Caption
        {
            get { return _caption; }
            set { SetField(ref _caption, value); }
        }

        /// <summary>Text of the current step.</summary>
        public string Message
        {
            get { return _message; }
            set { SetField(ref _message, value); }
        }

        /// <summary>Status line reported by the device's boot loader.</summary>
        public string MessageBtldr
        {
            get { return _messageBtldr; }
            set { SetField(ref _messageBtldr, value); }
        }

        /// <summary>Remaining or elapsed time.</summary>
        public string Timetext
        {
            get { return _timetext; }
            set { SetField(ref _timetext, value); }
        }

        /// <summary>True while the progress cannot be measured (the bar just runs).</summary>
        public bool IndeterminedProgress
        {
            get { return _indeterminedProgress; }
            set { SetField(ref _indeterminedProgress, value); }
        }

        /// <summary>Progress in percent (0 to 100).</summary>
        public int Progress
        {
            get { return _progress; }
            set { SetField(ref _progress, value); }
        }
    }
}
