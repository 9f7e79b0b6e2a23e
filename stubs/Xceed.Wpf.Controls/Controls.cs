// Replacement for Xceed's WPF editors (Xceed.Wpf.Controls.v4.2), written from their callers in this
// code base, handing on to WPF's TextBox and DatePicker: a text box for numbers and one for a date
// and time, each with a typed Value kept in step with its text.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Controls
{
    /// <summary>
    /// A text box whose Value is its text read as a number of ValueDataType (double unless set), in
    /// the current culture. Typing that cannot become such a number is refused; empty text is a null
    /// Value.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(NumericTextBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((NumericTextBox)d).OnValueChanged()));

        public static readonly DependencyProperty ValueDataTypeProperty = DependencyProperty.Register(
            "ValueDataType", typeof(Type), typeof(NumericTextBox), new PropertyMetadata(typeof(double)));

        private bool _updating;

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public Type ValueDataType
        {
            get { return (Type)GetValue(ValueDataTypeProperty); }
            set { SetValue(ValueDataTypeProperty, value); }
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            string text = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.Text);
            object value;
            if (!TryParse(text, out value) && !IsNumberStart(text))
                e.Handled = true;
            base.OnPreviewTextInput(e);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            object value;
            if (_updating || !TryParse(Text, out value))
                return;
            _updating = true;
            try
            {
                Value = value;
            }
            finally
            {
                _updating = false;
            }
        }

        private void OnValueChanged()
        {
            if (_updating)
                return;
            _updating = true;
            try
            {
                Text = Value == null ? string.Empty : Convert.ToString(Value, CultureInfo.CurrentCulture);
            }
            finally
            {
                _updating = false;
            }
        }

        private bool TryParse(string text, out object value)
        {
            value = null;
            if (string.IsNullOrWhiteSpace(text))
                return true;
            Type type = Nullable.GetUnderlyingType(ValueDataType) ?? ValueDataType;
            try
            {
                NumberStyles styles = type == typeof(double) || type == typeof(float) || type == typeof(decimal)
                    ? NumberStyles.Float | NumberStyles.AllowThousands : NumberStyles.Integer;
                value = Convert.ChangeType(decimal.Parse(text, styles, CultureInfo.CurrentCulture), type, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is InvalidCastException)
            {
                return false;
            }
        }

        /// <summary>A sign or separator on its own, as typed on the way to a number.</summary>
        private static bool IsNumberStart(string text)
        {
            NumberFormatInfo format = NumberFormatInfo.CurrentInfo;
            return text == format.NegativeSign || text == format.PositiveSign || text == format.NumberDecimalSeparator ||
                text == format.NegativeSign + format.NumberDecimalSeparator;
        }
    }

    /// <summary>A text box whose Value is its text read as a date and time in the current culture.</summary>
    public class DateTimeTextBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(DateTimeTextBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DateTimeTextBox)d).OnValueChanged()));

        private bool _updating;

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            DateTime value;
            if (_updating)
                return;
            _updating = true;
            try
            {
                if (string.IsNullOrWhiteSpace(Text))
                    Value = null;
                else if (DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out value))
                    Value = value;
            }
            finally
            {
                _updating = false;
            }
        }

        private void OnValueChanged()
        {
            if (_updating)
                return;
            _updating = true;
            try
            {
                Text = Value == null ? string.Empty : Convert.ToDateTime(Value, CultureInfo.CurrentCulture).ToString(CultureInfo.CurrentCulture);
            }
            finally
            {
                _updating = false;
            }
        }
    }

    /// <summary>WPF's date picker under this library's name.</summary>
    public class DatePicker : System.Windows.Controls.DatePicker
    {
    }
}
