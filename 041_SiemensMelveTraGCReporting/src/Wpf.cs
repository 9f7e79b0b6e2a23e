/*
 * Converts WPF objects to and from XAML, from a string or a file, and uses that round trip to
 * deep-copy objects. String parsing prohibits DTD processing. Parse casts its result and throws
 * when the root is not a DependencyObject, while ToWpf and Load use "as" and return null. Clone
 * serializes with XamlWriter and parses the result back, giving a new object tree unattached to
 * any parent; Header.Visual relies on this. FlowDocumentExtensions.Clone copies a flow document's
 * content through a TextRange in the XAML data format.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.IO;
using System.Windows.Markup;

namespace Siemens.MelveTra.GC.Reporting
{
    public static class Wpf
    {
        public static DependencyObject Parse(string s)
        {
            return (DependencyObject)XamlReader.Load(new System.Xml.XmlTextReader(new StringReader(s)) { DtdProcessing = System.Xml.DtdProcessing.Prohibit });
        }

        #region char encode
        public static DependencyObject Load(string xamlFilename)
        {
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(xamlFilename))
            {
                return XamlReader.Load(reader) as DependencyObject;
            }
        }

        public static DependencyObject ToWpf(this string self)
        {
            StringReader stringReader = new StringReader(self);
            System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stringReader);
            reader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
            object result = XamlReader.Load(reader);
            return result as DependencyObject;
        }

        public static string ToXaml(this DependencyObject self)
        {
            return XamlWriter.Save(self);
        }
        #endregion

        public static DependencyObject Clone(this DependencyObject self)
        {
            string xaml = self.ToXaml();
            return xaml.ToWpf();
        }

        public static DependencyObject Clone2(this DependencyObject self)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                XamlWriter.Save(self, ms);
                
                // XamlWriter leaves the stream at its end, so it is rewound before reading.
                ms.Position = 0;
                
                return XamlReader.Load(ms) as DependencyObject;
            }
        }
    }

    public static class FlowDocumentExtensions
    {
        public static FlowDocument Clone(this FlowDocument self)
        {
            using (var ms = new MemoryStream())
            {
                TextRange range1 = new TextRange(self.ContentStart, self.ContentEnd);
                range1.Save(ms, DataFormats.Xaml);

                // The copy starts as an empty document, and its full range is then filled from the
                // saved content.
                FlowDocument ff = new FlowDocument();
                TextRange range2 = new TextRange(ff.ContentStart, ff.ContentEnd);

                // Rewinding is needed here for the same reason, after Save.
                ms.Position = 0;
                range2.Load(ms, DataFormats.Xaml);
                return ff;
            }
        }
    }

}
