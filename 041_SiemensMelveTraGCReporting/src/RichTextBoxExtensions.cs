/*
 * Loads RTF files into a RichTextBox and saves its document as UTF-8 XAML. Rtf combines the two to
 * turn an RTF file into a XAML file. LoadRtf replaces the whole document, while LoadRtf2 loads
 * into the current selection. Files are opened with FileShare.ReadWrite, so reading succeeds even
 * when another handle has the file open for writing.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;
using System.Windows.Markup;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.Reporting;
using System.Windows.Xps.Packaging;

namespace Siemens.MelveTra.GC.Reporting
{
    public static class RichtTextBoxExtensions
    {
        public static void LoadRtf(this RichTextBox rtb, string rtf_file)
        {
            TextRange range = new TextRange(rtb.Document.ContentStart, rtb.Document.ContentEnd);
            using (FileStream fs = File.Open(rtf_file, FileMode.Open, FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                range.Load(fs, DataFormats.Rtf);
            }
        }

        public static void LoadRtf2(this RichTextBox rtb, string rtf_file)
        {
            using (FileStream fs = File.Open(rtf_file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                rtb.Selection.Load(fs, DataFormats.Rtf);
            }
        }

        public static void SaveAsXaml(this RichTextBox self, string xaml_file)
        {
            // Serialization goes through XamlWriter, via Wpf.ToXaml.
            string xaml = Wpf.ToXaml(self.Document);

            Byte[] _text = new System.Text.UTF8Encoding(true).GetBytes(xaml);
            // File.Create overwrites an existing file.
            using (FileStream fs = File.Create(xaml_file))
            {
                fs.Write(_text, 0, _text.Length);
            }
        }
    }

    public static class Rtf
    {
        public static void RtfToXaml(string rtfFilename)
        {
            // Example: "report.rtf" becomes "report.xaml" in the same folder.
            RtfToXaml(rtfFilename, Path.ChangeExtension(rtfFilename, ".xaml"));
        }

        public static void RtfToXaml(string rtfFilename, string xamlFilename)
        {
            RichTextBox rtb = new RichTextBox();
            rtb.LoadRtf(rtfFilename);
            rtb.SaveAsXaml(xamlFilename);
        }

    }
}
