/*
 * Builds a WPF FlowDocument report from an RtfTemplate and a data object. The template is
 * converted to a XAML XElement, TemplateEval fills it in place against the data, and ToWpf
 * serializes it and parses it with XamlReader. The static ImageSourcesMap is created before
 * evaluation and read after parsing: each entry's image source is assigned to the element of that
 * name, and then the map is cleared. Working-set size in megabytes is logged after each stage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Linq;

using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Reporting
{
    public static class TemplateProcessor
    {
        // used for resolving image references when flow document is already built using wpf.

        public static Dictionary<string, System.Windows.Media.ImageSource> ImageSourcesMap;

        /// <summary>
        /// Working set in whole megabytes, truncated: 157,286,400 bytes / 1024 / 1024 = 150.
        /// </summary>
        static long MemoryUsed
        {
            get { return Process.GetCurrentProcess().WorkingSet64 / 1024 / 1024; }
        }

        // Using data and rtftemplate, build flow document
        public static FlowDocument GenerateFlowDocumentReport(RtfTemplate template, object data)
        {
            var item = new CS3Trace(null);
            var xreport = template.ToXaml();
            item.Info(TemplateToXElement => "Ready", MBUsed => MemoryUsed);

            // given things like data context for templatebindingsources inside flowdocuments are not maintained,
            // images references need to be resolved later on after a wpf flow document has been produced.            
            ImageSourcesMap = new Dictionary<string, System.Windows.Media.ImageSource>();

            var te = new TemplateEval();
            // Rewrites xreport in place; the runtime type name of data becomes the root context
            // name shown in traces.
            te.Evaluate(xreport, data, data.GetType().Name);
            item.Info(TemplateEval => "Ready", MBUsed => MemoryUsed);

            FlowDocument fd = null;
            try
            {
                fd = (FlowDocument)xreport.ToWpf();
                item.Info(XElementToFlowDocument => "Ready", MBUsed => MemoryUsed);
            }
            catch (Exception x)
            {
                item.Error(Msg => x.Message);

                xreport.Save("c:/test_not_convertable_to_wpf.xaml");
                
                new RtfTemplate(template.FilePath, false);                
                // A second failure here is not caught and leaves the method.
                fd = (FlowDocument)xreport.ToWpf();
            }
            
            // Each key must be the name of an Image in the parsed document, since the FindName
            // result is cast and used without a check.
            foreach (var kvp in ImageSourcesMap)
            {
                System.Windows.Controls.Image im = (System.Windows.Controls.Image)fd.FindName(kvp.Key);
                im.Source = kvp.Value;
            }

            ImageSourcesMap = null;
            item.Info(ImagesResolved => "Ready", MBUsed => MemoryUsed);

            return fd;
        }

        public static DependencyObject ToWpf(this XElement e)
        {
            var item = new CS3Trace(null);
            var s = e.ToString(SaveOptions.DisableFormatting);
            item.Info(XElementToString => s.Length);
            
            XmlTextReader xtr = new XmlTextReader(new StringReader(s));
            
            DependencyObject wpfFlowDoc = XamlReader.Load(xtr) as DependencyObject;

            return wpfFlowDoc;
        }
    }
}
