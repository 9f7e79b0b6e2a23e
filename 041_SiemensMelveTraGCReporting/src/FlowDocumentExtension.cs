/*
 * Exports the whole content of a flow document as RTF, either to a file or to the clipboard as an
 * RTF-format string.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Documents;
using System.IO;
using System.Windows;

namespace Siemens.MelveTra.GC.Reporting
{
    public static class FlowDocumentExtension
    {
        public static void SaveAsRtf(this FlowDocument doc, string filename)
        {
            TextRange _textRange = new TextRange(doc.ContentStart, doc.ContentEnd);
            using (FileStream fs = File.Create(filename))
            {
                // File.Create overwrites any existing file of that name.
                _textRange.Save(fs, DataFormats.Rtf);
            }

        }

        public static void CopyToClipboardAsRtf(this FlowDocument doc)
        {
            TextRange _textRange = new TextRange(doc.ContentStart, doc.ContentEnd);
            using (var ms = new MemoryStream())
            {
                _textRange.Save(ms, DataFormats.Rtf);
                // The RTF bytes are decoded as UTF-8 into a string, and that string is what is
                // placed on the clipboard under the RTF format.
                Clipboard.SetData(DataFormats.Rtf, System.Text.Encoding.UTF8.GetString(ms.ToArray()));
            }
        }
    }
}
