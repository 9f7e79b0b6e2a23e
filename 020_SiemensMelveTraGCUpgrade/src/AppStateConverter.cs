/*
 * Builds a one-line status text for an application from five bound values: name, mode, a second
 * mode, elapsed seconds and total seconds. Any of the last four that fails its cast counts as 0.
 * Only the name cast is unguarded.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Siemens.MelveTra.GC.Upgrade
{
  internal class AppStateConverter : IMultiValueConverter
  {
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      var appname = (string)values[0];
      var mode = 0;
      // A null or differently boxed value fails the unboxing cast, leaving mode at 0, which shows
      // Hold.
      try { mode = (int)values[1]; } catch {}
      var sm = 0;
      try { sm = (int)values[2]; } catch { }
      var ct = 0.0;
      try { ct = (double)values[3]; } catch { }
      var tc = 0.0;
      try { tc = (double)values[4]; } catch { }

      if (mode == 0) return string.Format("{0} -> Hold", appname);
      // Example: name A, mode 1, sm 0, ct 12.6, tc 60 gives "A -> Running 13/60secs (Hold
      // triggered)", because the "0" format rounds.
      var extra = sm == 0 ? "(Hold triggered)" : "";
      return string.Format("{0} -> Running {1:0}/{2:0}secs {3}", appname, ct, tc, extra);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
