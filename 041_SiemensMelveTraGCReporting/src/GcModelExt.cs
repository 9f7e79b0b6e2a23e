/*
 * Provides extension helpers for reports: joining and number formatting, star and check marks for
 * booleans, enum text, access to analyzer and application data, sorting and grouping by a property
 * name given as a string, type tests for Group<T>, and decoding compressed chromatogram blobs into
 * a Chromatogram and then into an image. Member.Eval looks up public static methods of this class
 * by name, ignoring case, and matches their parameter types. Renaming a method or changing its
 * signature therefore changes which report expressions resolve.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Threading;

using System.Drawing;
using sd = System.Drawing;
using System.Drawing.Imaging;

using System.Windows.Controls;
using System.Windows.Forms;

using Wf = System.Windows.Forms.Integration;


using GcModel = Siemens.MelveTra.GC.GcModel;
using Chart = Siemens.MelveTra.GC.ChartControl.Chart;


using System.Linq.Expressions;

using Siemens.MelveTra.GC.CommonUtilities;

using Siemens.MelveTra.GC.Network.DataLogger.Contracts;

namespace Siemens.MelveTra.GC.Reporting
   {
    public static class GcModelExt
       {
            /// <summary>
            /// Each element is converted with ToString before joining, so {1, 2, 3} gives "1,2,3"
            /// with the default separator.
            /// </summary>
            public static string join3(this IEnumerable<object> v, string separator = ",")
            {
                return string.Join(separator, v.Select(x => x.ToString()).ToArray());
            }

            public static string Join4<T>(this IEnumerable<T> v, string separator = ",")
            {
                var a = v.Select(x => x.ToString());
                return string.Join(separator, a);
            }

            // https://stackoverflow.com/questions/770469/implement-max-but-if-sequence-is-empty-return-default
            public static int Max<T>(this IEnumerable<T> v, Func<T, int> func, int defaultValue)
            {
                if (v.Any())
                    return v.Max(x => func(x));
                else
                    return defaultValue;
            }

            /// <summary>
            /// Returns a list of one element for a named-peak group and an empty list otherwise.
            /// IsNotPeakGroup below returns the opposite.
            /// </summary>
            public static List<GcModel.Group> IsPeakGroup(this GcModel.Group group)
            {
                if (group.Type == Common.GroupType.NamedPeak)
                    return new List<GcModel.Group>() { group };
                else
                    return new List<GcModel.Group>();
            }

            public static List<GcModel.Group> IsNotPeakGroup(this GcModel.Group group)
            {
                if (group.Type == Common.GroupType.NamedPeak)
                    return new List<GcModel.Group>();
                else
                    return new List<GcModel.Group>() { group };
            }

            public static Model.GcApplication GetApplication(this GcModel.Method m)
            {
                // Depends on WindowContext having a current analyzer, and resolves the application
                // by the method's ApplicationId.
                Model.GcAnalyzer analyzer = PresentationLogic.BaseUserControls.WindowContext.Instance.CurrentAnalyzer;
                return analyzer.GetApplicationById(m.ApplicationId);
            }

            public static string SerialNumber(this Model.GcAnalyzer a)
            {
                return a.SystemSettings.SystemControlSettings.SerialNumber;
            }

            public static LoggedData LoggedData(this Model.GcApplication app)
            {
                // Builds the key from the parent analyzer's serial number and the application id.
                return new LoggedData() { SNO = app.ParentAnalyzer.SerialNumber(), AppId = app.Id };
            }

            public static string Tr(this Enum e)
            {
                return EnumValueToStringTranslator.Translate(e);
            }

            public static string Tr2(this Enum e)
            {
                // Reads DescriptionAttribute from the enum field named by the value. When the
                // field has no such attribute, it falls back to the plain name.
                var fi = e.GetType().GetField(e.ToString());
                var attributes = fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                var descriptionAttribute = attributes.FirstOrDefault() as DescriptionAttribute;

                if (descriptionAttribute != null)
                    return descriptionAttribute.Description;
                else
                    return e.ToString();
            }

            public static List<CycleResult> CycleResults(this Model.GcApplication app)
            {
                // One group per distinct cycle runtime, stream id and stream name, so each
                // CycleResult holds the result states from one stream in one cycle.
                var g1 = app.ResultStateList.GroupBy(rs => new { rs.CycleRuntime, rs.StreamId, StreamName = rs.Stream.Name });

                // A null runtime becomes DateTime.MinValue, so those cycles sort after every dated
                // cycle in the descending order below.
                var g2 = g1.Select(r => new CycleResult(app.Name, app.Id, r.Key.StreamName, r.Key.StreamId, r.Key.CycleRuntime == null ? DateTime.MinValue : r.Key.CycleRuntime.Value, r));

                return g2.OrderByDescending(r => r.CycleRuntime).ToList();
            }

            public static GcModel.Method[] Methods(this Model.GcApplication app)
            {
                // Each entry of MethodList is replaced by the method fetched from AnalyzerContext
                // by application id and method id. ToArray runs the query.
                IQueryable<GcModel.Method> a = app.MethodList.Select(m => GcModel.AnalyzerContext.GetMethod(m.ApplicationId, m.Id));
                return a.ToArray();
            }

            public static GcModel.GcApplication Model2(this Model.GcApplication app)
            {
                return GcModel.AnalyzerContext.GetApplication(app.Id);
            }

            public static string ProgramName(this Model.GcAlarmHandler ah)
            {
                // Without a program, the name and ProgramId both give an empty string.
                if (ah.Program != null)
                    return ah.Program.Name;
                else
                    return "";
            }

            public static string ProgramId(this Model.GcAlarmHandler ah)
            {
                if (ah.Program != null)
                    return ah.Program.Id.ToString();
                else
                    return "";
            }

            #region dpts

            /// <summary>
            /// n is the maximum number of decimals as text: "0", "1" or "2", and any other value
            /// allows up to three. The '#' digits drop trailing zeros, so 3.14159 with "2" gives
            /// "3.14", and 2.5 gives "2.5".
            /// </summary>
            public static string dpts(this double d, string n)
            {
                if (n == "0")
                    return string.Format("{0:0}", d);
                else if (n == "1")
                    return string.Format("{0:0.#}", d);
                else if (n == "2")
                    return string.Format("{0:0.##}", d);
                else
                    return string.Format("{0:0.###}", d);
            }


            public static string dpts(this float d, string n)
            {
                if (n == "0")
                    return string.Format("{0:0}", d);
                else if (n == "1")
                    return string.Format("{0:0.#}", d);
                else if (n == "2")
                    return string.Format("{0:0.##}", d);
                else
                    return string.Format("{0:0.###}", d);
            }

            /// <summary>
            /// A missing value is written as "&lt;null&gt;". Otherwise the value is formatted like
            /// the non-nullable overload.
            /// </summary>
            public static string dpts(this double? d, string n)
            {
                if (d.HasValue)
                    return d.Value.dpts(n);
                else
                    return "<null>";
            }

            public static string dpts(this float? d, string n)
            {
                if (d.HasValue)
                    return d.Value.dpts(n);
                else
                    return "<null>";
            }

            public static string BufferdValue2(this Model.GcResultState gcr)
            {
                // Always formats with up to two decimals, as does SavedValue2.
                return gcr.BufferedValue.dpts("2");
            }

            public static string SavedValue2(this Model.GcResultState gcr)
            {
                return gcr.SavedValue.dpts("2");
            }

            #endregion

            public static List<Model.GcApplication> applications(this Model.GcAnalyzer analyzer)
            {
                return analyzer.ApplicationInfoList.Select(ai => ai.Application).ToList();
            }

            /// <summary>
            /// true gives "*" and false gives an empty string. For the nullable overload, null also
            /// gives an empty string.
            /// </summary>
            public static string ToStar(this bool b)
            {
                if (b == false)
                    return "";
                else
                    return "*";
            }

            public static string ToStar(this bool? b)
            {
                if (b.HasValue == false)
                    return "";
                else
                    return b.Value.ToStar();
            }

            public static string CheckSign(this bool b)
            {
                // true gives a check mark and false gives an empty string. For the nullable
                // overload, null also gives an empty string.
                if (b == false)
                    return "";
                else
                    return "✔"; 
            }

            public static string CheckSign(this bool? b)
            {
                if (b.HasValue == false)
                    return "";
                else
                    return b.Value.CheckSign();
            }



            // http://stackoverflow.com/questions/3016498/dynamic-orderby-with-linq
            public static List<T> SortBy<T>(this IEnumerable<T> v, string propName)
            {
                Type t = typeof(T);
                // The property name must match case exactly. An unknown name returns the items in
                // their original order as a new list.
                PropertyInfo pi = t.GetProperty(propName);
                if (pi == null)
                    return v.ToList();
                
                // Keys are compared as objects with the default comparer, so the property values
                // must implement IComparable. This also applies to SortByDescending.
                return v.OrderBy(x => pi.GetValue(x, null)).ToList();
            }

            public static List<T> SortByDescending<T>(this IEnumerable<T> v, string propName)
            {
                Type t = typeof(T);
                PropertyInfo pi = t.GetProperty(propName);
                if (pi == null)
                    return v.ToList();
                
                return v.OrderByDescending(x => pi.GetValue(x, null)).ToList();
            }

            public static List<Group<T>> GroupBy<T>(this IEnumerable<T> self, string s)
            {
                Type t = typeof(T);
                // Unlike SortBy, there is no fallback: the property must exist, or GetValue fails
                // when the grouping runs.
                PropertyInfo pi = t.GetProperty(s);

                // LINQ GroupBy keeps groups in order of each key's first appearance. Each Group<T>
                // holds the items that share one key.
                var x1 = self.GroupBy(obj => pi.GetValue(obj, null)).
                    Select(g => new Group<T> { Groups = g.ToList() });

                return x1.ToList();
            }

            /// <summary>
            /// Arrays give their element type, and other types give the argument of the first
            /// IList&lt;T&gt; they implement. For example, List&lt;string&gt; gives string, while
            /// Group&lt;T&gt; gives null because it only implements IEnumerable&lt;T&gt;.
            /// </summary>
            public static Type ElementType(this Type colType)
            {
                if (colType.IsArray)
                {
                    return colType.GetElementType();
                }
                else
                {
                    foreach (Type intface in colType.GetInterfaces())
                        if (intface.IsGenericType && intface.GetGenericTypeDefinition() == typeof(IList<>))
                        {
                            return intface.GetGenericArguments()[0];
                        }
                }

                return null;
            }

            public static bool IsGroupElem(this object obj)
            {
                return obj.GetType().IsGroupType();
            }

            public static bool IsGroupType(this Type t)
            {
                return (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Group<>));
            }

            /// <summary>
            /// True when obj is an array or IList whose element type is Group&lt;&gt;, for example
            /// List&lt;Group&lt;CycleResult&gt;&gt;.
            /// </summary>
            public static bool IsListOfGroupsxx(this object obj)
            {
                Type t = obj.GetType().ElementType();

                return ((t != null) && t.IsGroupType());
            }

            /// <summary>
            /// These wrappers parse already decompressed binary blocks through the GcModel factory
            /// methods. Only GroupArray maps a null input to null.
            /// </summary>
            public static GcModel.ChromDataHeader ChromDataHeader(this byte[] binHdr)
            {
                return GcModel.ChromDataHeader.GetChromDataHeader(binHdr);
            }

            public static GcModel.ChromPeakArray ChromPeakArray(this byte[] binPkr)
            {
                return GcModel.ChromPeakArray.GetChromPeakArray(binPkr);
            }

            public static GcModel.GroupResultArray GroupResultArray(this byte[] binGrr)
            {
                return GcModel.GroupResultArray.GetGroupResultArray(binGrr);
            }

            public static GcModel.NamedPeakArray NamedPeakArray(this byte[] binNpk)
            {
                return GcModel.NamedPeakArray.GetNamedPeakArray(binNpk);
            }

            public static GcModel.GroupArray GroupArray(this byte[] binGrp)
            {
                if (binGrp == null)
                    return null;
                else
                    return GcModel.GroupArray.GetGroupArray(binGrp);
            }

            public static GcModel.DetTraceInfo DetTraceInfo(this byte[] binTrc)
            {
                return GcModel.DetTraceInfo.GetDetTraceInfo(binTrc);
            }

            public static GcModel.ChromAnnotationArray ChromAnnotationArray(this byte[] binTxt)
            {
                return GcModel.ChromAnnotationArray.GetChromAnnotationArray(binTxt);
            }

            /// <summary>
            /// Each compressed part is optional. A missing part leaves the matching property of the
            /// new chromatogram unset.
            /// </summary>
            public static GcModel.Chromatogram Chromatogram(this ChromData cd)
            {
                // Image below reads DetTraceInfo, so a chromatogram without a trace part cannot be
                // drawn there.
                GcModel.Chromatogram ch = GcModel.Chromatogram.NewChromatogram();
                ch.DetectorId = cd.ChannelId;

                if (cd.CompressedBinTrc != null)
                    ch.DetTraceInfo = GZipHelper.GZipDecompress(cd.CompressedBinTrc).DetTraceInfo();
                if (cd.CompressedBinPkr != null)
                    ch.ChromPeakArray = GZipHelper.GZipDecompress(cd.CompressedBinPkr).ChromPeakArray();
                if (cd.CompressedBinGrr != null)
                    ch.GroupResultArray = GZipHelper.GZipDecompress(cd.CompressedBinGrr).GroupResultArray();
                if (cd.CompressedBinNpk != null)
                    ch.NamedPeakArray = GZipHelper.GZipDecompress(cd.CompressedBinNpk).NamedPeakArray();
                if (cd.CompressedBinGrp != null)
                    ch.GroupArray = GZipHelper.GZipDecompress(cd.CompressedBinGrp).GroupArray();
                if (cd.CompressedBinTxt != null)
                    ch.ChromAnnotationArray = GZipHelper.GZipDecompress(cd.CompressedBinTxt).ChromAnnotationArray();
 
                return ch;
            }

            public static ImageSource Image(this GcModel.Chromatogram c)
            {
                // The title combines the detector name from the trace with the channel id stored
                // as DetectorId.
                Chart chart = new Chart(string.Format("Detector: {0}   Channel: {1}", c.DetTraceInfo.TraceInfo.DetName, c.DetectorId));

                chart.Width = 1000;
                chart.Height = 400;
                chart.BackColor = sd.Color.GhostWhite;

                ChromEX.AddChromatogram(chart, c);
                sd.Bitmap bm = ChromEX.ControlToBitmap(chart);
                var bmp = ChromEX.ConvertGDI_To_WPF(bm);
                // Freezing makes the bitmap immutable, so it can be used from threads other than
                // the one that created it.
                bmp.Freeze();
                // The GDI bitmap can be disposed because the WPF image is an independent copy.
                bm.Dispose();

                return bmp;
            }

            public static ImageSource Image(this Chart chart)
            {
                // Uses the chart's current size, except that ControlToBitmap replaces a zero width
                // or height.
                sd.Bitmap bm = ChromEX.ControlToBitmap(chart);
                var bmp = ChromEX.ConvertGDI_To_WPF(bm);
                bmp.Freeze();

                return bmp;
            }
       }
}
