using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
using Common;
using Siemens.MelveTra.GC.CommonUtilities;

namespace UiCommon.Converters
{
    /// <summary>
    /// Convert AppMdoe and SNE mode to a description string.
    /// 将应用程序运行模式和运行过程中的SNE模式转换成复合描述字符串。
    /// </summary>
    public class AppSneModeTextConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert AppMode and SNE Mode value to text
        /// </summary>
        /// <param name="values">values[0]是应用程序运行模式，values[1]是GC运行过程中的SNE模式。
        /// values[0] has to be type of OperationMode, values[1] has to be type of OperationMode.</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;

            // Both bindings must have resolved, since an unresolved source yields UnsetValue, and
            // casting that to OperationMode would throw. Null or fewer than two values give an
            // empty string.
            if (values != null && values.Length > 1 &&
                    values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
            {
                OperationMode appMode = (OperationMode)values[0];
                OperationMode sneMode = (OperationMode)values[1];
                // Only the first character of the SNE mode text is kept, so the result reads like
                // "Cycle (C)". An empty SNE text would throw at the index.
                result = string.Format("{0} ({1})",
                        EnumValueStringConversion.EnumValueToString(appMode),
                        EnumValueStringConversion.EnumValueToString(sneMode)[0]);
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            //    IMultiValueConverter is not supported two-way binding currently.
            throw new NotSupportedException();
        }
    }
}
