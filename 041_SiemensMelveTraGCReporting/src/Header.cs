/*
 * Wraps a WPF element that serves as a page header or footer template. The constructor measures
 * its natural size once, and ReportPaginator reads Height and Width to reserve room on every page.
 * Each Visual call works on a XAML copy, so the template keeps its placeholders. In that copy,
 * text with @-placeholders is replaced by values evaluated against HeaderInfo. A Window or Page
 * has its content detached so that content can be reused elsewhere. A RichTextBox has its padding,
 * margin and border zeroed so the measured size is just its text.
 */
using System;
using System.Linq;
using System.Windows;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Xps;

namespace Siemens.MelveTra.GC.Reporting
{
    public class Header
    {
        UIElement hdr;

        public HeaderInfo HeaderInfo { get; set; }

        public double Height { get; set; }

        public double Width { get; set; }

        public static Header Load(string rtf_file)
        {
            RichTextBox rtb = new RichTextBox();
            rtb.LoadRtf(rtf_file);
            return new Header(rtb);
        }

        public Header(DependencyObject dobj)
        {
            hdr = dobj as UIElement;
            if (dobj is Window)
            {
                Window w = dobj as Window;
                hdr = w.Content as FrameworkElement;
                w.Content = null;
            }

            if (dobj is Page)
            {
                Page p = dobj as Page;
                hdr = p.Content as FrameworkElement;
                p.Content = null;
            }

            if (dobj is RichTextBox)
            {
                RichTextBox rtb = dobj as RichTextBox;
                rtb.Padding = new Thickness(0);
                rtb.Margin = new Thickness(0);
                rtb.BorderThickness = new Thickness(0);
                hdr = rtb;
            }

            // A 100000 by 100000 bound is effectively unconstrained, so DesiredSize gives the
            // element's natural width and height.
            hdr.Measure(new Size(100000, 100000));

            Width = hdr.DesiredSize.Width;
            Height = hdr.DesiredSize.Height;
        }

        public FrameworkElement Visual()
        {
            // Working on a clone keeps the @-placeholders intact in hdr, so the next page can
            // substitute fresh values.
            FrameworkElement hh = (FrameworkElement)hdr.Clone();

            walk(hh, this.HeaderInfo);

            hh.Measure(new Size(100000, 100000));
            hh.Arrange(new Rect(0, 0, Width, Height));

            return hh;
        }

        static Regex regex= new Regex(@"@([\w._]+(\([^)]*\))?)");

        private void walk(DependencyObject obj, object bind)
        {
            // Children are copied to an array first, because setting Text below replaces the
            // children being enumerated.
            foreach (object o in LogicalTreeHelper.GetChildren(obj).Cast<object>().ToArray())
            {
                if (o is string)
                {
                    string str = o as string;
                    if (regex.Match(str).Success)
                    {
                        string str2 = regex.Replace(str, 
                            (m) =>
                            {
                                object v = Reflection.Eval(bind, m.Groups[1].Value);
                                // When evaluation yields a Nil, the placeholder text is kept as
                                // written; a null value becomes an empty string.
                                if (v is Nil)
                                    return m.Value;
                                return (v ?? "").ToString();
                            });

                        // Replaces the whole text of the parent, so the parent must expose a
                        // public Text property.
                        obj.GetType().GetProperty("Text").SetValue(obj, str2, null);

                    }
                }

                else if (o is DependencyObject)
                {
                    walk(o as DependencyObject, bind);
                }
            }
        }

    }
}
