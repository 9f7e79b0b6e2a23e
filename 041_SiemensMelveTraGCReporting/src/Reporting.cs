/*
 * Defines where reports live and shows an evaluated RTF template in a modal XPS preview window
 * with save, close and copy commands. ShowPreview first evaluates the template against the data.
 * It then paginates the result to the default printer's page size and renders it to an XPS
 * document. That document is shown in a viewer until the window closes. The save commands carry
 * Ctrl+S and Ctrl+R gestures, added once in the static constructor. HeaderInfo holds the values
 * that header and footer templates display.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Xps.Packaging;
using Microsoft.Win32;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Printing;

namespace Siemens.MelveTra.GC.Reporting
{
    public class Reporting
    {
        public static readonly string ReportingDir =
            FileHelper.GetCommonDataPath() + "\\Reporting";

        /// <summary>
        /// Template lookup always uses the "en" subfolder, whatever the current culture.
        /// </summary>
        public static readonly string TemplatesDir = ReportingDir + "\\Templates\\" + "en";

        // Stores the final product Reports
        public static readonly string ReportsDir = ReportingDir + "\\Reports";

        /// <summary>
        /// These commands are static, so every viewer that binds them shares the same gestures.
        /// </summary>
        private static RoutedUICommand saveAsXPSCommand = new RoutedUICommand("Save as XPSDocument", "Save as XPS Document", typeof(Reporting));
        private static RoutedUICommand saveAsRTFCommand = new RoutedUICommand("Save as RTFDocument", "Save as RTF Document", typeof(Reporting));

        public static RoutedUICommand SaveAsXPSCommand
        {
            get { return saveAsXPSCommand; }
        }

        public static RoutedUICommand SaveAsRTFCommand
        {
            get { return saveAsRTFCommand; }
        }

        static Reporting()
        {
            // Gestures are added in the static constructor, so they are registered once per
            // process and not once per preview.
            saveAsXPSCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control));
            saveAsRTFCommand.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Control));
        }

        public static void ShowPreview(RtfTemplate template, object data)
        {
            XpsDocument xps = null;
            using (new WaitCursorContext())
            {
                // Evaluate must come before ReportPaginator because the paginator reads the
                // Document that Evaluate sets.
                template.Evaluate(data);
                var pageSize = DefaultPrinterPageSize();
                var pages = template.ReportPaginator(pageSize);
                // The XPS document stays open while the viewer shows it and is closed only after
                // the window returns.
                xps = Xps.ToXpsDocument(pages);
            }
            var win = new Window();

            var dv = Xps.Viewer(xps);
            // The viewer lays out at most two pages side by side and zooms to fit them.
            dv.MaxPagesAcross = 2;
            dv.FitToMaxPagesAcross();

            // Saving as XPS writes the document that is already rendered. The chosen folder is
            // remembered per analyzer, and setting DialogResult closes the preview.
            dv.CommandBindings.Add(new CommandBinding(Reporting.SaveAsXPSCommand,
                (sender, e) =>
                {
                    var sfd = new SaveFileDialog();
                    sfd.Filter = string.Format("{0} (*.xps)|*.xps",
                                               MessageBuilder.BuildMessage("steFilter_FileSelectBox_XpsDocuments",
                                                                           "XPS Documents"));

                    //get last used Folder for this Analyzer. 
                    sfd.InitialDirectory = AnalyzerDependentPathSettings.Instance.GetAnalyzerFolder();

                    var hi = template.Header.HeaderInfo;
                    // For analyzer "GC1" and template "Method", this gives "GC1 --- Method_Report
                    // --- <cleaned timestamp>.xps".
                    var name = "{0} --- {1}_Report --- {2}.xps".Fmt(
                        hi.AnalyzerName, hi.TemplateName, DateTime.Now.ToValidFileName());
                    sfd.FileName = FileHelper.EnsureValidFileName(name);

                    if (sfd.ShowDialog(win) == true)
                    {
                        AnalyzerDependentPathSettings.Instance.SetAnalyzerFolder(System.IO.Path.GetDirectoryName(sfd.FileName));
                        Xps.Save(xps, sfd.FileName);
                        win.DialogResult = true;
                    }
                }));

            // RTF export writes the evaluated FlowDocument, not the XPS pages, so header and
            // footer pages are not part of it.
            dv.CommandBindings.Add(new CommandBinding(SaveAsRTFCommand,
                (sender, e) =>
                {
                    var sfd = new SaveFileDialog();
                    sfd.Filter = string.Format("{0} (*.rtf)|*.rtf",
                                               MessageBuilder.BuildMessage("steFilter_FileSelectBox_RtfDocuments",
                                                                           "RTF Documents"));

                    //get last used Folder for this Analyzer. 
                    sfd.InitialDirectory = AnalyzerDependentPathSettings.Instance.GetAnalyzerFolder();

                    var hi = template.Header.HeaderInfo;
                    var name = "{0} --- {1}_Report --- {2}.rtf".Fmt(
                        hi.AnalyzerName, hi.TemplateName, DateTime.Now.ToValidFileName());
                    sfd.FileName = FileHelper.EnsureValidFileName(name);
                    if (sfd.ShowDialog(win) == true)
                    {
                        AnalyzerDependentPathSettings.Instance.SetAnalyzerFolder(System.IO.Path.GetDirectoryName(sfd.FileName));
                        template.Document.SaveAsRtf(sfd.FileName);
                        win.DialogResult = true;
                    }

                }));

            dv.CommandBindings.Add(new CommandBinding(ApplicationCommands.Close,
                (sender, e) => win.DialogResult = true));

            // Copy puts the evaluated document on the clipboard as RTF.
            dv.CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy,
                (sender, e) => template.Document.CopyToClipboardAsRtf()));

            win.Content = dv;
            // With the main window as owner, ShowDialog blocks until the preview closes. Only
            // after that is the XPS closed.
            win.Owner = Application.Current.MainWindow;
            win.ShowDialog();
            xps.Close();
        }

        /// <summary>
        /// Reads the page size from the default print queue's default ticket, in WPF
        /// device-independent units.
        /// </summary>
        static Size DefaultPrinterPageSize()
        {
            PrintQueue pq = LocalPrintServer.GetDefaultPrintQueue();
            System.Printing.PrintTicket pt = pq.DefaultPrintTicket;
            PageMediaSize pms = pt.PageMediaSize;

            return new Size((double)pms.Width, (double)pms.Height);
        }
    }

    public class HeaderInfo
    {
        public DateTime datetime { get; set; }
        public int page { get; set; }
        public int pages { get; set; }
        public string TemplateName { get; set; }
        public string AnalyzerName { get; set; }
        public string SNO { get; set; }
        public string IPAddress { get; set; }
        public string LID { get; set; }
        public string Version { get; set; }
        public string Revision { get; set; }
        public DateTime BootTime { get; set; }
        public DateTime SaveTime { get; set; }
        /// <summary>
        /// Combines the two fields with a slash, so Version "2.1" and Revision "5" give "2.1/5".
        /// </summary>
        public string VersionEx { get { return "{0}/{1}".Fmt(Version, Revision); } }
    }
}
