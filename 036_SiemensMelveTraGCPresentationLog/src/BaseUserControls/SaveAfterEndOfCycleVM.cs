namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    using System.Collections.Generic;

    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// Provides the view model for the <see cref="SaveAfterEndOfCycle"/> control.
    /// </summary>
    public class SaveAfterEndOfCycleVM : INPC
    {
        private List<int> _setToRunList;

        /// <summary>
        /// Gets or sets the set to run list.
        /// </summary>
        public List<int> SetToRunList
        {
            // RQ_328_Analyzer_Editor_AutoList 
            get { return AutoSetToRun ? _setToRunList : null; }
            set
            {
                SetField(ref _setToRunList, value, "SetToRunList");
            }
        }

        private int _progress;

        /// <summary>
        /// Gets or sets the progress.
        /// </summary>
        public int Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                SetField(ref _progress, value, "Progress");
            }
        }

        private bool _autoSetToRun = true;
        /// <summary>
        /// Gets or sets a value indicating whether the SetToRunList is set automatically.
        /// </summary>
        public bool AutoSetToRun
        {
            get { return _autoSetToRun; }
            set
            {
                // Changing this does not raise a notification for SetToRunList, so bindings to
                // that list are not refreshed when its visible value flips.
                SetField(ref _autoSetToRun, value, "AutoSetToRun");
            }
        }
    }
}
