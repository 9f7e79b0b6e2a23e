using System.Windows.Forms;

namespace Siemens.MelveTra.GC.SimDisModule
{
    /// <summary>
    /// A binding of a true/false property that, when inverted, shows the opposite of the source
    /// and writes the opposite back.
    /// </summary>
    public class BooleanBinding : Binding
    {
        private readonly bool _invert;

        public BooleanBinding(string propertyName, object dataSource, string dataMember, bool invert)
            : base(propertyName, dataSource, dataMember, false, DataSourceUpdateMode.OnPropertyChanged)
        {
            _invert = invert;
        }

        protected override void OnFormat(ConvertEventArgs cevent)
        {
            base.OnFormat(cevent);
            if (_invert && cevent.Value is bool)
                cevent.Value = !(bool)cevent.Value;
        }

        protected override void OnParse(ConvertEventArgs cevent)
        {
            base.OnParse(cevent);
            if (_invert && cevent.Value is bool)
                cevent.Value = !(bool)cevent.Value;
        }
    }
}
