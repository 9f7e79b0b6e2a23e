namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// Shows an enum value as its string table text (steEnum_&lt;Type&gt;_&lt;Value&gt;) and a
    /// string as the text of that string table id; converts such a text back to the enum value.
    /// </summary>
    public class StringTableValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Enum enumValue = value as Enum;
            if (enumValue != null)
            {
                return enumValue.Translate();
            }

            string id = value as string;
            return (id != null) ? MessageBuilder.BuildMessage(id) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Type enumType = Nullable.GetUnderlyingType(targetType) ?? targetType;
            string text = value as string;
            if (text != null && enumType.IsEnum)
            {
                return EnumValueToStringTranslator.ConvertTranslatedStringToEnumValue(enumType, text);
            }

            return value;
        }
    }
}
