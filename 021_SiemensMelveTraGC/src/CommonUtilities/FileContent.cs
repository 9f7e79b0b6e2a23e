/*
 * Keeps an object of type T in step with a file, making a default file if none exists. It rereads
 * the file when a watcher reports a change and the file's write time is newer than the last one
 * loaded. Read and Write record that timestamp in CurrentDT, so the program's own writes do not
 * cause a reload.
 */
using System;
using System.IO;
using System.Reactive.Linq;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    // 変更されたら、リードする
    public class FileContent<T> : INPC, IDisposable where T : new()
    {
        /// <summary>
        /// Subscription to the folder watcher. Dispose ends it, which also disposes the underlying
        /// FileSystemWatcher.
        /// </summary>
        public IDisposable watching;

        public string FilePath { get; set; }

        public T CurrentData { get; set; }

        public DateTime CurrentDT { get; set; }

        public virtual void Dispose()
        {
            this.watching.Dispose();
        }

        public FileContent(string path)
        {
            FilePath = path;

            if (!File.Exists(path))
            {
                // A value type uses its default. A reference type, whose default is null, gets a
                // new T instead.
                var c = default(T) != null ? default(T) : new T();
                this.Write(c);
            }

            var dir = Path.GetDirectoryName(path);
            var filename = Path.GetFileName(path);

            // Changes are throttled to one notification per two quiet seconds and delivered
            // through the current thread's dispatcher. Read and the change notification therefore
            // run on that thread.
            this.watching = FileWatcher.ObserveFolderChanges(dir, filename, TimeSpan.FromSeconds(2))
                            .ObserveOnDispatcher()
                            .Subscribe(
                                fce =>
                                {
                            var dt = File.GetLastWriteTimeUtc(FilePath);
                            Console.WriteLine("{0} ->{1}",fce.FileName,dt);
                            // Reloads only when the file is newer. After Write, CurrentDT equals
                            // the file time, so the watcher event from that write sees equal times
                            // and skips the reload.
                            if (dt > this.CurrentDT) { Read(); RaisePropertyChanged(new[] { "CurrentData" }); }
                                },
                                e => Console.WriteLine(e));
        }

        public T Read()
        {
            try
            {
                this.CurrentData = Serializer.Deserialize<T>(this.FilePath);
                this.CurrentDT = File.GetLastWriteTimeUtc(this.FilePath);
            }
            catch (Exception ex)
            {
                // DateTime は、0にしておく
                var c = new CS3Trace();
                c.Warn2(
                    DeserializeFile => this.FilePath,
                    Msg => ex.Message
                    );

                // A minimum timestamp makes any later change event with a real file time count as
                // newer, so a broken file is retried on its next change.
                this.CurrentDT = DateTime.MinValue;
                this.CurrentData = default(T) != null ? default(T) : new T();
            }

            return this.CurrentData;
        }

        /// <summary>
        /// On failure CurrentData and CurrentDT keep their old values, so the failed value is not
        /// treated as current, and false is returned, so the caller knows the data was not saved.
        /// </summary>
        public bool Write(T t)
        {
            try
            {
                Serializer.Serialize(t, this.FilePath);
                this.CurrentData = t;
                this.CurrentDT = File.GetLastWriteTimeUtc(this.FilePath);
                return true;
            }
            catch (Exception ex)
            {
                var c = new CS3Trace();
                c.Warn2(
                    SerializeFile => this.FilePath,
                    Msg => ex.Message
                    );

                // DateTimeは更新できないので、INPCイベントはセットしない
                return false;
            }
        }
    }
}
