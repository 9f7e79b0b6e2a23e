/*
 * Renders flow documents to XPS, either as a file or as an in-memory XpsDocument, and shows an
 * XpsDocument in a styled DocumentViewer. The in-memory paths build a package in a MemoryStream
 * and register it in PackageStore under one fixed pack URI. The XpsDocument is created against
 * that URI. Since every call reuses the URI, each call replaces the package registered by the one
 * before. Save writes an in-memory document's fixed document sequence to a new file.
 */
using System;
using System.Windows.Documents;
using System.Printing;
using System.IO;
using System.Windows;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Windows.Xps.Serialization;
using System.Windows.Annotations.Storage;
using System.IO.Packaging;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.Reporting
{
    public static class Xps
    {
        public static void SaveAsXps(this FlowDocument self, string xpsFile)
        {
            // At 96 units per inch, 210 by 297 mm is 793.7 by 1122.5, rounded to 794 by 1123; a 48
            // margin is half an inch.
            Size pageSize = new Size(794, 1123); // A4
            self.SaveAsXps(xpsFile, pageSize, new Size(48, 48));
        }

        public static void SaveAsXps(this FlowDocument self, string xpsFile, Size pageSize, Size margin)
        {
            // Forces a single column across the page.
            self.ColumnWidth = double.MaxValue;
            DocumentPaginator paginator = self.DocumentPaginator(pageSize, margin);
            paginator.SaveAsXpsDocument(xpsFile);
        }

        public static DocumentPaginator ReportPaginator(this FlowDocument self, Header header, Header footer, Size pageSize, Size marginSize)
        {
            return new ReportPaginator(self, header, footer, pageSize, marginSize);
        }       

        public static DocumentPaginator DocumentPaginator(this FlowDocument self, Size pageSize, Size marginSize)
        {
            IDocumentPaginatorSource _source = self;
            return _source.DocumentPaginator;
        }

        public static XpsDocument ToXpsDocument(this DocumentPaginator self)
        {
            // The stream is left open because the returned XpsDocument reads its package from it.
            MemoryStream ms = new MemoryStream();

            System.IO.Packaging.Package pkg = System.IO.Packaging.Package.Open(ms, FileMode.Create, FileAccess.ReadWrite);
            Uri uri;
            try
            {
                // If any of these registry steps throws, the rest are skipped and the document is
                // still built against the URI.
                uri = new Uri("pack://temp.xps");
                PackageStore.GetPackage(uri);
                PackageStore.RemovePackage(uri);
                PackageStore.AddPackage(uri, pkg);
            }
            catch (Exception) { }

            // The URI string must match the registered one, so the document's parts resolve
            // through PackageStore.
            XpsDocument xpsDoc = new XpsDocument(pkg, System.IO.Packaging.CompressionOption.SuperFast, "pack://temp.xps");
            XpsSerializationManager xsm = new XpsSerializationManager(new XpsPackagingPolicy(xpsDoc), false);
            // The second argument to the serialization manager is false, so it runs outside batch
            // mode; SaveAsXaml writes every page of the paginator into the package.
            xsm.SaveAsXaml(self);
            return xpsDoc;
        }

        public static void SaveAsXpsDocument(this DocumentPaginator self, string filename)
        {
            // FileMode.Create overwrites an existing file; disposing the document and then the
            // package completes the file.
            using (var package = System.IO.Packaging.Package.Open(filename, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
            {
                using (var document = new XpsDocument(package))
                {
                    var xw = XpsDocument.CreateXpsDocumentWriter(document);
                    xw.Write(self);
                }
            }
        }

        public static XpsDocument ToXpsDocument(this FlowDocument self, Header header, Header footer, Size pageSize, Size marginSize)
        {
            // Building this paginator sizes the flow document to the page and computes its page
            // count.
            ReportPaginator paginator = new ReportPaginator(self, header, footer, pageSize, marginSize);
            MemoryStream ms = new MemoryStream();
            System.IO.Packaging.Package pkg = System.IO.Packaging.Package.Open(ms, FileMode.Create, FileAccess.ReadWrite);
            // Removing first keeps AddPackage from failing when the URI is already registered by
            // an earlier call.
            PackageStore.RemovePackage(new Uri("pack://temp.xps"));
            PackageStore.AddPackage(new Uri("pack://temp.xps"), pkg);
            XpsDocument xpsDoc = new XpsDocument(pkg, System.IO.Packaging.CompressionOption.SuperFast, "pack://temp.xps");
            XpsSerializationManager xsm = new XpsSerializationManager(new XpsPackagingPolicy(xpsDoc), false);
            xsm.SaveAsXaml(paginator);
            return xpsDoc;
        }
        public static void Save(this XpsDocument self, string xpsFilename)
        {
            using (var package = System.IO.Packaging.Package.Open(xpsFilename, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
            {
                using (var document = new XpsDocument(package))
                {
                    XpsDocumentWriter xw = XpsDocument.CreateXpsDocumentWriter(document);
                    // The fixed document sequence is read from the source document and written to
                    // the new file.
                    FixedDocumentSequence doc = self.GetFixedDocumentSequence();
                    xw.Write(doc);
                }
            }

        }

        public static DocumentViewer Viewer(this XpsDocument self)
        {
            DocumentViewer viewer = new DocumentViewer();
            viewer.Document = self.GetFixedDocumentSequence();
            try
            {
                // FindResource throws when the key is absent, so the fallback loads the dictionary
                // from a relative pack URI and takes the style from there.
                viewer.Style = (Style)viewer.FindResource("ReportingDocumentViewer");
            }
            catch (Exception)
            {
                string dict = @"/GcPL.ReportingModule;component/ResourceDictionary/DocumentViewerStyle.xaml";
                ResourceDictionary reso = new ResourceDictionary() { Source = new Uri(dict, UriKind.Relative) };
                Style style = reso["ReportingDocumentViewer"] as Style;
                viewer.Style = style;
            }

            return viewer;

        }

    }
}
