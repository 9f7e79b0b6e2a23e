/*
 * Edits the XAML tree of a template. Option spans are spans whose text starts with "@@@option.",
 * matched without regard to case. SetTemplateOptions removes the containing elements of options
 * not chosen, so those parts drop out of the report. The shebang is the first span of the first
 * paragraph and must start with "#!". GetShebang reads it, and RemoveShebang deletes that
 * paragraph before the template is rendered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Windows.Documents;

namespace Siemens.MelveTra.GC.Reporting
{
    public static class ReportingEx
    {
        #region Templating Options

        public static List<string> GetTemplateOptions(this System.Xml.Linq.XElement xe)
        {
            XNamespace ns = xe.Name.Namespace;
            var options = xe.Descendants(ns + "Span")
                            .Where(x => x.Value.StartsWith("@@@option.", true, null))
                            .Select(x => x.Value.Substring(10));
            return options.ToList();
        }

        public static void SetTemplateOptions(this XElement xe, IEnumerable<string> use)
        {
            // A null selection keeps every option. An empty one removes them all.
            if (use == null) return;

            XNamespace ns = xe.Name.Namespace;
            // The set holds the template's options minus the chosen ones, so only unselected
            // options are removed.
            var dontuse = new HashSet<string>(xe.GetTemplateOptions());
            dontuse.ExceptWith(use);
            var xespans = xe.Descendants(ns + "Span")
                     .Where(x => x.Value.StartsWith("@@@option.", true, null)
                                 && dontuse.Contains(x.Value.Substring(10)));
            // The element containing each unselected option span is removed, not just the span.
            xespans.Select(x => x.Parent).Remove();
        }

        #endregion

        #region Shebang
        /// <summary>
        /// Any failure while reaching the first span, such as a missing paragraph, ends up in the
        /// same "Missing Shebang" exception.
        /// </summary>
        public static string GetShebang(this XElement xe)
        {
            try
            {
                var lo = xe.Element(xe.Name.Namespace + "Paragraph")
                             .Element(xe.Name.Namespace + "Span").Value;
                if (lo.StartsWith("#!")) return lo;
            }
            catch (Exception)
            {
            }
            throw new Exception("Missing Shebang");
        }

        /// <summary>
        /// Unlike GetShebang, this method does nothing when there is no shebang or the structure is
        /// missing.
        /// </summary>
        public static void RemoveShebang(this XElement xe)
        {
            try
            {
                var lo = xe.Element(xe.Name.Namespace + "Paragraph")
                             .Element(xe.Name.Namespace + "Span").Value;
                if (lo.StartsWith("#!"))
                    xe.Element(xe.Name.Namespace + "Paragraph").Remove();
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
