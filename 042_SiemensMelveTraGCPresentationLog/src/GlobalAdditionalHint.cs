namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// Whether the views show their additional hints, i.e. the database names of the fields next
    /// to their captions (see <see cref="ColumnEx.Additional"/>). Toggled from the menu.
    /// </summary>
    public class GlobalAdditionalHint : InpcViewModel
    {
        private static readonly GlobalAdditionalHint _instance = new GlobalAdditionalHint();
        private bool _showHintToggle;

        public static GlobalAdditionalHint Instance
        {
            get { return _instance; }
        }

        public bool ShowHintToggle
        {
            get { return _showHintToggle; }
            set { SetField(ref _showHintToggle, value); }
        }
    }
}
