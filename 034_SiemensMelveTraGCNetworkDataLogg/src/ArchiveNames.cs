/*
 * Converts between DateTime values and archive file names of the form
 * DataLoggerArchive_<year>_<month>_<day>__<hour>_<minute>_<second>.sdf, in both directions, so an
 * archive's timestamp can be read back from its name.
 */
using System;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.ServiceModel;

using CU = Siemens.MelveTra.GC.CommonUtilities;
using DA = Siemens.MelveTra.GC.DataAccess.Maxum;

using DataLogger = Siemens.MelveTra.GC.Network.DataLogger;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
    public class ArchiveNames
    {
        /// <summary>
        /// The pattern is not anchored, so it also matches a name embedded in a longer path.
        /// </summary>
        private static System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"DataLoggerArchive_(?'year'\d+)_(?'month'\d+)_(?'day'\d+)__(?'hour'\d+)_(?'minute'\d+)_(?'second'\d+).sdf");

        public static DateTime? Name2DateTime(string name)
        {
            try
            {
                var m = regex.Match(name);
                if (m.Success)
                {
                    var year = Int32.Parse(m.Groups["year"].Value);
                    var month = Int32.Parse(m.Groups["month"].Value);
                    var day = Int32.Parse(m.Groups["day"].Value);
                    var hour = Int32.Parse(m.Groups["hour"].Value);
                    var minute = Int32.Parse(m.Groups["minute"].Value);
                    var second = Int32.Parse(m.Groups["second"].Value);
                    // An out-of-range part, such as month 13, makes the DateTime constructor
                    // throw, so the method returns null.
                    return new DateTime(year, month, day, hour, minute, second);
                }
            }
            catch (Exception ex)
            {
                // A null name or a digit run too large for Int32 also lands here, so every failure
                // yields null.
                new CU.CS3Trace().Info(Msg => ex.Message);
            }
            return null;
        }

        public static string DateTime2Name(DateTime dt)
        {
            // Seconds are the finest unit kept, so fractions of a second and DateTime.Kind are
            // lost on a round trip through Name2DateTime.
            return string.Format("DataLoggerArchive_{0}.sdf", dt.ToString("yyyy_MM_dd__HH_mm_ss"));
        }

    }

    public partial class StreamObserver
    {
    }
}
