/*
 * Keeps the list of report templates in a folder and rebuilds it in the background. The
 * constructor first seeds or refreshes the method template, then starts a read, then watches the
 * folder. Each reload raises a counter and resets an event. The event is set again only when every
 * pending read has finished, and GetTemplates waits on it. RtfTemplate wraps one RTF file. It
 * pulls plain text at load time so the shebang and options can be read cheaply. Later, ToXaml,
 * Evaluate and ReportPaginator build the full document with header and footer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using System.Threading;

using DomO = System.Collections.Generic.Dictionary<string, object>;
using Siemens.MelveTra.GC.CommonUtilities;


namespace Siemens.MelveTra.GC.Reporting
{
    public class RtfTemplates : INPC
    {
        List<RtfTemplate> templates;
        string directory;

        /// <summary>
        /// Shared instance built in the static constructor from Reporting.TemplatesDir.
        /// </summary>
        public static RtfTemplates Global { get; set; }

        static RtfTemplates()
        {
            Global = new RtfTemplates(Reporting.TemplatesDir);
        }

        /// <summary>
        /// Starts unsignaled, so GetTemplates blocks until the first read completes.
        /// </summary>
        ManualResetEvent mre = new ManualResetEvent(false);
        readonly object readLock = new object();
        /// <summary>
        /// Count of reads started but not finished, changed only under readLock.
        /// </summary>
        int pendingReads;
        FileSystemWatcher watcher = new FileSystemWatcher();

        public RtfTemplates(string directory = null)
        {
            // A null directory falls back to the shared templates folder.
            this.directory = directory ?? Reporting.TemplatesDir;
            UpdateMethodTemplate();
            Reload();
            EstablishRtfDirectoryWatcher();
        }

        // This method updates method template if an instance of method template
        // exists and new update is available.  The instance of method template
        // is backuped as A3_Method.bak and replaced with the one from install directory.
        // Fix defect 16982.
        void UpdateMethodTemplate()
        {
            FileInfo fi0 = new FileInfo(Path.Combine(directory, "A3_Method.rtf"));
            FileInfo fi1 = new FileInfo(Path.Combine(directory, "A3_Method.bak"));
            FileInfo fi2 = new FileInfo(Path.Combine(FileHelper.GetInstallPath(), "Templates", "en", "A3_Method.rtf"));

            // A fresh machine has no templates folder: it is made and given the shipped header and
            // footer, which the preview pages need (the method template is copied below).
            if (!Directory.Exists(directory) && FileHelper.CheckDirectory(directory) && fi2.Exists)
                foreach (var shipped in fi2.Directory.GetFiles("*.rtf").Where(f => f.Name != fi0.Name))
                    shipped.CopyTo(Path.Combine(directory, shipped.Name));

            // The backup is made only when no .bak exists. Later starts keep the current
            // A3_Method.rtf, because fi0 exists and the copy below is skipped.
            if (fi0.Exists && !fi1.Exists && fi2.Exists)
            {
                // Create backup and delete template in reporting folder.
                try
                {
                    fi0.CopyTo(fi1.FullName);
                    fi0.Delete();
                    // Refresh updates the cached Exists flag after the delete. Without it
                    // fi0.Exists would stay true and the shipped copy would not be made.
                    fi0.Refresh();
                }
                catch (Exception) { }
            }

            // Copy errors are swallowed, so a failed copy just leaves the folder without the
            // method template.
            if (!fi0.Exists && fi2.Exists)
            {
                try
                {
                    fi2.CopyTo(fi0.FullName);
                }
                catch (Exception) { }
            }
        }

        public void Reload()
        {
            lock (readLock)
            {
                // The count goes up and the event is reset before the task starts, so a
                // GetTemplates call in between waits for this read.
                pendingReads++;
                mre.Reset();
            }
            // The continuation runs however ReadTemplates ends. With two overlapping reloads the
            // count goes 2, 1, 0, and only the second completion sets the event.
            Task.Factory.StartNew(() => ReadTemplates()).ContinueWith(
                (task) => { lock (readLock) { if (--pendingReads == 0) mre.Set(); } }
            );
        }

        void ReadTemplates()
        {
            var files = Directory.GetFiles(directory, "*.rtf").Where(f => !IsWordBackup(f));
            // Files whose load throws, or whose template carries an Error, are left out of the
            // list.
            templates = files.Select(f => TryLoadTemplate(f)).Where(t => t != null && t.Error == null).ToList();
        }

        private static RtfTemplate TryLoadTemplate(string file)
        {
            try
            {
                return new RtfTemplate(file);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Waits at most 10 seconds. On timeout it logs the directory and returns null, so callers
        /// must handle null.
        /// </summary>
        public RtfTemplate[] GetTemplates(Type templateType = null)
        {
            if (!mre.WaitOne(10000))
            {
                OBJECT.CS3Trace(this).Error(LoadingTemplatesTimeout_Dir => directory);
                return null;
            }

            if (templateType != null)
                return templates.Where(t => t.TemplateType == templateType).ToArray();

            return templates.ToArray();
        }

        void EstablishRtfDirectoryWatcher()
        {
            watcher.Path = directory;
            watcher.Filter = "*.rtf";
            // Changes, creations, deletions and renames all trigger a full reload and a
            // "Templates" change notice, raised on the watcher's thread.
            watcher.Changed += (s, e) =>
            {
                if (IsWordBackup(e.FullPath))
                    return;
                Reload();
                RaisePropertyChanged("Templates");
            };
            watcher.Created += (s, e) =>
            {
                if (IsWordBackup(e.FullPath))
                    return;
                Reload();
                RaisePropertyChanged("Templates");
            };
            watcher.Deleted += (s, e) =>
            {
                if (IsWordBackup(e.FullPath))
                    return;
                Reload();
                RaisePropertyChanged("Templates");
            };
            watcher.Renamed += (s, e) =>
            {
                if (IsWordBackup(e.FullPath))
                    return;
                Reload();
                RaisePropertyChanged("Templates");
            };

            // Raising is turned on only after all four handlers are attached.
            watcher.EnableRaisingEvents = true;
        }

        bool IsWordBackup(string path)
        {
            // Filter Temp copies
            return path == null || Path.GetFileName(path).StartsWith("~");
        }
    }

    public class RtfTemplate
    {
        /// <summary>
        /// Set by ToXaml and kept on the instance.
        /// </summary>
        System.Windows.Controls.RichTextBox rtb;

        public string Error { get; set; }
        public string Text { get; set; }

        public string FilePath { get; set; }

        string FileName
        {
            get
            {
                return Path.GetFileNameWithoutExtension(FilePath);
            }
        }

        public string TemplateName
        {
            get
            {
                // Takes the text after the first underscore, so "A3_Method" gives "Method". With
                // no underscore, IndexOf gives -1 and the whole name is kept.
                return FileName.Substring(FileName.IndexOf('_') + 1);
            }
        }

        public bool IsTopLevel
        {
            // A file name starting with an upper-case letter marks a top-level template.
            get { return char.IsUpper(FileName[0]); }
        }

        public Type TemplateType
        {
            get
            {
                var shebang = Shebang;
                // Null when the text has no shebang line. It can also be null when no known
                // assembly defines the named type.
                return shebang == null ? null : RtfTemplateContext.GetTypeEx(shebang);
            }
        }

        public IEnumerable<string> Options { get; set; }

        /// <summary>
        /// Multiline makes ^ match at any line start, so the first "#!" line anywhere in the text
        /// is used.
        /// </summary>
        System.Text.RegularExpressions.Regex re0 = new System.Text.RegularExpressions.Regex(
            @"^#!(.*)", System.Text.RegularExpressions.RegexOptions.Multiline);

        System.Text.RegularExpressions.Regex re1 = new System.Text.RegularExpressions.Regex(
            @"@@@(?'option'option\.)?(?'name'\S+)");

        public RtfTemplate(string rtffile, bool fast = true)
        {
            FilePath = rtffile;
            if (fast)
            {
                // The fast path only converts the RTF to plain text for shebang and option lookup.
                // The full document is built later in ToXaml.
                var rtb = new System.Windows.Forms.RichTextBox();
                rtb.Rtf = ReadRaw(FilePath);
                Text = rtb.Text;
                return;
            }

            var richTextBox = new System.Windows.Controls.RichTextBox();
            var documentRange = new System.Windows.Documents.TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
            // FileShare.ReadWrite lets a file still open in an editor be read.
            using (var fileStream = File.Open(rtffile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                documentRange.Load(fileStream, System.Windows.DataFormats.Rtf);
            Text = documentRange.Text;
        }

        public System.Xml.Linq.XElement ToXaml()
        {
            rtb = new System.Windows.Controls.RichTextBox();
            rtb.LoadRtf(FilePath);
            string x = rtb.Document.ToXaml();

            var xe = System.Xml.Linq.XElement.Parse(x);
            // The shebang paragraph is removed so it never shows in the report, and then options
            // not in Options are pruned.
            xe.RemoveShebang();
            xe.SetTemplateOptions(Options);
            return xe;
        }

        public string Shebang
        {
            get
            {
                var m = re0.Match(Text);
                if (!m.Success) return null;
                // The text after "#!" is trimmed, so "#!  Some.Type " gives "Some.Type".
                return m.Groups[1].Value.Trim();
            }
        }

        public string[] GetAllOptions()
        {
            var matches = re1.Matches(Text).Cast<System.Text.RegularExpressions.Match>();

            // Only option-marked names are returned. "@@@option.Peaks @@@Title" yields just
            // "Peaks".
            return matches.Where(m => m.Groups["option"].Value.Length > 0)
                          .Select(m => m.Groups["name"].Value).ToArray();
        }

        static string ReadRaw(string file)
        {
            using (var fs = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var sr = new StreamReader(fs))
                return sr.ReadToEnd();
        }

        public Header Header { get; set; }

        public Header Footer { get; set; }

        public HeaderInfo HeaderInfo { get; set; }

        public System.Windows.Documents.FlowDocument Document
        {
            get;
            private set;
        }
        public void Evaluate(object data)
        {
            // Document stays null until this runs, and ReportPaginator needs it set.
            Document = TemplateProcessor.GenerateFlowDocumentReport(this, data);
        }

        public System.Windows.Documents.DocumentPaginator ReportPaginator(System.Windows.Size pageSize)
        {
            // Header and footer are loaded once from the templates folder. If loading gives null,
            // a plain text box is used instead.
            if (this.Header == null)
                this.Header = Header.Load(Reporting.TemplatesDir + @"\header.rtf") ??
                              new Header(new System.Windows.Controls.TextBox { Text = "Header Missing" });

            if (this.Footer == null)
                this.Footer = Header.Load(Reporting.TemplatesDir + @"\footer.rtf") ??
                              new Header(new System.Windows.Controls.TextBox { Text = "@DataTime.ToString       Test        @Page/@Pages" });


            // Header and footer share the template's HeaderInfo instance, so both show the same
            // values.
            this.Header.HeaderInfo = this.HeaderInfo;
            this.Footer.HeaderInfo = this.HeaderInfo;
            var paginator = new ReportPaginator(Document, this.Header, this.Footer,
                    pageSize, new System.Windows.Size(48, 48));
            return paginator;
        }
    }
}
