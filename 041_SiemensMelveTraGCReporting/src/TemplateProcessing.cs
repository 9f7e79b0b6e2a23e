/*
 * Helpers used while expanding template XAML. ResolveReference loads another template by name and
 * returns its first block element without the shebang. On failure it logs a warning and returns
 * null. For an image value, TemplateEval uses the image in the following paragraph or puts a
 * placeholder image in place of the current paragraph. It names that image uniquely and records
 * the ImageSource under that name in TemplateProcessor.ImageSourcesMap. It returns an empty
 * string, so no text remains where the placeholder was.
 */
using System.Windows.Media;
using System.Xml.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Windows.Controls;
using System;
using System.Linq;

using NS = Siemens.MelveTra.GC.Reporting.NS;

namespace Siemens.MelveTra.GC.Reporting
{
    public static class TemplateProcessing
    {
        #region Import

        public static XElement ResolveReference(this XElement e, string template_name)
        {
            // The prefix is matched without regard to case, so "option.Peaks" loads "Peaks.rtf".
            if (template_name.StartsWith("option.", true, null))
                template_name = template_name.Substring(7); // HACK! if templateOptions exist
            var rtf_file = Reporting.TemplatesDir + @"\" + template_name + ".rtf";
            try
            {
                var rtb = new RichTextBox();
                rtb.LoadRtf(rtf_file);
                var xe = XElement.Parse(rtb.Document.ToXaml());
                // Takes the root's first child element and strips its shebang paragraph. Any
                // failure in loading or parsing leads to the warning below.
                var xe_blocks = xe.Elements().First();
                xe_blocks.RemoveShebang();
                return xe_blocks;
            }
            catch (Exception)
            {
                new CS3Trace(null).Warn(Unresolved => rtf_file);
                return null;
            }
        }

        public static XElement NextParaFirstChildIsImage(this XNode node)
        {
            try
            {
                // Ancestors run outward, so the first match is the closest enclosing Paragraph.
                // Missing nodes throw, and that becomes null.
                var para = node.Ancestors(NS.WPF + "Paragraph").ToArray().First();
                var imgnode = (para.NextNode as XElement).FirstNode as XElement;
                if (imgnode == null) return null;
                return imgnode.Name == NS.WPF + "Image" ? imgnode : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region Images

        public static string TemplateEval(this ImageSource imageSource, XNode node)
        {
            var img = node.NextParaFirstChildIsImage();
            if (img == null)
            {
                // Without an image after the placeholder, a 500 by 400 image element replaces the
                // placeholder's parent.
                img = XElement.Parse(@"<Image Name='' Stretch='Fill' Width='500' Height='400' 
                                    xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'/>");
                node.Parent.ReplaceWith(img);
            }

            img.SetAttributeValue("Stretch", "Uniform");
            // A leading underscore and underscores in place of dashes keep the GUID usable as an
            // element Name.
            string guid = "_" + Guid.NewGuid().ToString().Replace('-', '_');
            img.SetAttributeValue("Name", guid);

            // The image's first child node is dropped before the source is supplied through the
            // map.
            if (img.FirstNode != null)
                img.FirstNode.Remove();

            // The map key equals the Name set above, which links the element to its ImageSource.
            TemplateProcessor.ImageSourcesMap[guid] = imageSource;

            return "";
        }

        #endregion
    }
}
