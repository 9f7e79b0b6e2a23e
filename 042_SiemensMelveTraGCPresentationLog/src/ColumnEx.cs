namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.ComponentModel;
    using Xceed.Wpf.DataGrid;

    /// <summary>
    /// A grid column with an additional hint (the field's database name), which its header shows
    /// below the title while <see cref="GlobalAdditionalHint.ShowHintToggle"/> is on.
    /// </summary>
    public class ColumnEx : Column
    {
        private string _additional;

        public ColumnEx()
        {
            PropertyChangedEventManager.AddHandler(GlobalAdditionalHint.Instance, (s, e) => UpdateHeader(), "ShowHintToggle");
        }

        /// <summary>
        /// The additional hint.
        /// </summary>
        public string Additional
        {
            get { return _additional; }
            set
            {
                _additional = value;
                UpdateHeader();
            }
        }

        protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == TitleProperty)
            {
                UpdateHeader();
            }
        }

        private void UpdateHeader()
        {
            Header = (GlobalAdditionalHint.Instance.ShowHintToggle && !string.IsNullOrEmpty(Additional))
                ? Title + "\n(" + Additional + ")"
                : Title;
        }
    }
}
