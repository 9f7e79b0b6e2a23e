/*
 * Holds WPF binding converters that turn alarm and analyzer states into icons or icon paths. One
 * joins three values into a single text and splits it back, and one converts a pressure value
 * between units before formatting it. The classes share no state. The IValueConverter classes take
 * one bound value, while the IMultiValueConverter classes depend on the order of their values
 * array. All ConvertBack methods throw except AppStreamResultConverter's, which parses the text
 * its own Convert produces.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
  /// <summary>
  /// Maps a string marker ("!", "?", "+"), a GcAlarmType or a NetworkAnalyzerStatus to a bullet
  /// resource key. Null, an unlisted marker or any other type keeps the default
  /// "InformationBullet"; for example, the string "x" or a boxed int gives the information bullet.
  /// </summary>
  public class AlarmtypeToImageConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      var iconName = "InformationBullet";

      if (value != null)
      {
        // These are separate checks rather than an else chain, but a value can only be one of
        // these types, so at most one switch sets the key.
        if (value is string)
        {
          var alarmType = (string)value;
          switch (alarmType)
          {
            case "!":
              iconName = "ErrorBullet";
              break;
            case "?":
              iconName = "WarningBullet";
              break;
            case "+":
              iconName = "InformationBullet";
              break;
          }
        }
        if (value is GcAlarmType)
        {
          var alarmType = (GcAlarmType)value;
          switch (alarmType)
          {
            case GcAlarmType.Error:
              iconName = "ErrorBullet";
              break;
            case GcAlarmType.Warning:
              iconName = "WarningBullet";
              break;
            case GcAlarmType.Information:
              iconName = "InformationBullet";
              break;
          }
        }

        if (value is NetworkAnalyzerStatus)
        {
          var status = (NetworkAnalyzerStatus)value;
          switch (status)
          {
            case NetworkAnalyzerStatus.OK:
              iconName = "InformationBullet";
              break;
            case NetworkAnalyzerStatus.Alarm:
              iconName = "ErrorBullet";
              break;
            case NetworkAnalyzerStatus.Warning:
              iconName = "WarningBullet";
              break;
            case NetworkAnalyzerStatus.NotAvailable:
              iconName = "UnknownBullet";
              break;
            case NetworkAnalyzerStatus.Unknown:
              // An analyzer of unknown status shows no icon at all.
              return null;
          }
        }
      }
      // FindResource throws when the key is missing, so every key chosen above must be defined in
      // the application resources.
      return Application.Current.FindResource(iconName);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }

  /// <summary>
  /// Returns a component-relative path string rather than an image, for example
  /// ".../Graphics/Warning.ico" for Warning. Null gives the unknown icon path, and a value of any
  /// other type is returned unchanged.
  /// </summary>
  public class AnalyzerStatusToImageConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      var trace = OBJECT.CS3Trace(this);
      string resultImage = @"/GcPL.UserControls;component/Resources/Graphics/";
      if (value != null)
      {
        // An exact type match, so only a boxed NetworkAnalyzerStatus is mapped; NotAvailable and
        // Unknown fall to the unknown icon.
        if (value.GetType() == typeof(NetworkAnalyzerStatus))
        {
          var networkAnalyzerStatus = (NetworkAnalyzerStatus)value;
          switch (networkAnalyzerStatus)
          {
            case NetworkAnalyzerStatus.OK:
              resultImage += "OK.ico";
              break;
            case NetworkAnalyzerStatus.Warning:
              resultImage += "Warning.ico";
              break;
            case NetworkAnalyzerStatus.Alarm:
              resultImage += "Error.ico";
              break;

            default:
              resultImage += "Unknown.ico";
              break;
          }

        }
        else
        {
          return value;
        }
      }
      else
      {
        return resultImage + "Unknown.ico";
      }


      // Only the path built from a status reaches this logging and tracing; the null and
      // pass-through cases return earlier.
      Logging.GetInstance().TraceEventPL(LoggingSeverity.Information, "AnalzyerStatusToImageConverter: {0}", resultImage);
      trace.InfoHigh(IconFile => resultImage);
      return resultImage;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }

  /// <summary>
  /// Expects exactly two values in the order [NetworkAnalyzerType, NetworkAnalyzerStatus]. Any
  /// other count, a null or a wrong type falls back to the generic Device icon, so a half-bound
  /// pair still shows an image.
  /// </summary>
  public class AnalyzerTypeStatusToImageConverter : IMultiValueConverter
  {
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      var trace = OBJECT.CS3Trace(this);
      if (values == null || values.Length != 2 ||
          values[0] == null || !(values[0] is NetworkAnalyzerType) ||
          values[1] == null || !(values[1] is NetworkAnalyzerStatus))
      {
        return new BitmapImage(new Uri("pack://application:,,,/GcPL.UserControls;component/Resources/Icons/NetworkView/Device.ico"));
      }

      var analyzerType = (NetworkAnalyzerType)values[0];
      var analyzerStatus = (NetworkAnalyzerStatus)values[1];

      var resultImage = @"pack://application:,,,/GcPL.UserControls;component/Resources/Icons/NetworkView/";
      string basicIcon = "Device";
      string statusIcon = "";
      // Analyzer types other than these four keep the "Device" base name, so they get a Device
      // icon with a status suffix, for example "Device_Alarm.ico".
      if (analyzerType == NetworkAnalyzerType.Maxum)
        basicIcon = "Maxum";
      else if (analyzerType == NetworkAnalyzerType.MicroSAM)
        basicIcon = "MicroSam";
      else if (analyzerType == NetworkAnalyzerType.NAU)
        basicIcon = "NAU";
      else if (analyzerType == NetworkAnalyzerType.Optichrom)
        basicIcon = "Optichrom";



      if (analyzerStatus == NetworkAnalyzerStatus.OK)
        statusIcon = "_OK";
      else if (analyzerStatus == NetworkAnalyzerStatus.Warning)
        statusIcon = "_Warning";
      else if (analyzerStatus == NetworkAnalyzerStatus.Alarm)
        statusIcon = "_Alarm";
      else if (analyzerStatus == NetworkAnalyzerStatus.NotAvailable)
        statusIcon = "_Offline";
      else if (analyzerStatus == NetworkAnalyzerStatus.Unknown)
        statusIcon = string.Empty;

      // For example Maxum with Warning gives "Maxum_Warning.ico"; Unknown or another status
      // gives the plain type icon such as "Maxum.ico".
      resultImage += basicIcon + statusIcon + ".ico";

      trace.Debug(IconFile => resultImage);
      // The pack URI points into the GcPL.UserControls assembly resources, so the composed file
      // name must exist there.
      return new BitmapImage(new Uri(resultImage));
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }

  /// <summary>
  /// Joins three values as "a &amp;&amp; b &amp;&amp; c" and parses that text back into three
  /// nullable ints. For example, 1, 2, 3 becomes "1 &amp;&amp; 2 &amp;&amp; 3", and ConvertBack
  /// turns it back into [1, 2, 3].
  /// </summary>
  public class AppStreamResultConverter : IMultiValueConverter
  {
    #region Constructors (1) 

    public AppStreamResultConverter()
      : base()
    {
    }

    #endregion Constructors 

    #region Methods (2) 

    // Public Methods (2) 

    public object Convert(object[] values, Type targetType, object parameter,
        CultureInfo culture)
    {
      // Exactly three bound values are required; any other count throws rather than producing
      // partial text.
      if (values.Length != 3)
        throw new Exception();
      // If any value is null, the whole result is the text "NULL", which ConvertBack maps back to
      // three nulls.
      if (values[0] == null)
        return string.Format("NULL");
      if (values[1] == null)
        return string.Format("NULL");
      if (values[2] == null)
        return string.Format("NULL");

      return string.Format("{0} && {1} && {2}", values[0].ToString(), values[1].ToString(), values[2].ToString());
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      if (value == null || value.ToString() == "NULL")
      {
        int? r = null;
        int? c = null;
        int? l = null;
        return new object[] { r, c, l };
      }
      string s = value.ToString();
      string[] sa = s.Split(new string[] { " && " }, StringSplitOptions.None);
      // Parts beyond the third are ignored. int.Parse throws on any part that is not an integer,
      // so the values must format as plain integers.
      if (sa != null && sa.Length >= 3)
      {
        int? retval1 = int.Parse(sa[0]);
        int? retval2 = int.Parse(sa[1]);
        int? retval3 = int.Parse(sa[2]);
        return new object[] { retval1, retval2, retval3 };
      }

      // Text with fewer than three " && " separated parts gives null instead of an array.
      return null;
    }

    #endregion Methods 
  }


  /// <summary>
  /// Takes [value, source unit, target unit], converts the value to the target unit and formats the
  /// result through DoubleValueConverter. Equal units pass the value through unconverted.
  /// </summary>
  public class PressureConverter : IMultiValueConverter
  {
    private DoubleValueConverter doubleValueConverter = new DoubleValueConverter();

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      if (!ValidInput(values))
      {
        return null;
      }

      // values[0] must be a boxed double or null; unboxing another numeric type such as an int
      // throws InvalidCastException.
      double? doubleValue = (double?)values[0];

      if (!doubleValue.HasValue)
      {
        return null;
      }

      UnitsTypePressure sourceValue = ExtractEnumValue(values[1]);
      UnitsTypePressure targetValue = ExtractEnumValue(values[2]);
      double? result;

      result = null;

      if (sourceValue.Equals(targetValue))
      {
        result = doubleValue;
      }
      else
      {
        // The view-model unit enum is translated into the utility library's enum before
        // conversion.
        result = UnitConversion.ConvertPressure(doubleValue.Value, Model.GcPressureController.ConvertToUtilsEnum(sourceValue), Model.GcPressureController.ConvertToUtilsEnum(targetValue));
      }
      return doubleValueConverter.Convert(result, targetType, parameter, culture);
    }

    /// <summary>
    /// Accepts either a boxed UnitsTypePressure or text naming one of its members. Text that names
    /// no member makes Enum.Parse throw.
    /// </summary>
    private static UnitsTypePressure ExtractEnumValue(object value)
    {
      UnitsTypePressure enumValue = UnitsTypePressure.Unknown;
      if (value.GetType() == typeof(UnitsTypePressure))
      {
        enumValue = (UnitsTypePressure)value;
      }
      else
      {
        enumValue = (UnitsTypePressure)Enum.Parse(typeof(UnitsTypePressure), value.ToString());
      }

      return enumValue;
    }

    /// <summary>
    /// WPF passes DependencyProperty.UnsetValue for a binding that has no value yet. In that case,
    /// or with the wrong number of values, Convert returns null instead of failing.
    /// </summary>
    private bool ValidInput(object[] values)
    {
      if (values.Length != 3)
      {
        return false;
      }

      if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue || values[2] == DependencyProperty.UnsetValue)
      {
        return false;
      }

      return true;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
