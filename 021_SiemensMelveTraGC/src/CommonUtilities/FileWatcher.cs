/*
 * Wraps a FileSystemWatcher in an observable that reports created, changed, renamed and deleted
 * entries matching a filter in one folder. Events are merged and throttled to a single
 * notification. Each subscription gets its own watcher, and disposing the subscription or hitting
 * an error releases it.
 */
using System;
using System.IO;
using System.Reactive.Linq;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public class FileWatcher
    {
        /// <summary>
        /// ディレクトリ配下のファイルを検知するオブザバブル作成
        /// </summary>
        /// <param name="path">ディレクトリのパス</param>
        /// <param name="filter">ファイルのフィルター文字</param>
        /// <param name="throttle">指定した時限内の変更通知を無視する</param>
        /// <returns></returns>
        public static IObservable<FileChangedEvent> ObserveFolderChanges(string path, string filter, TimeSpan throttle)
        {
            return Observable.Create<FileChangedEvent>(observer =>
            {
                // Created inside Create, so every subscriber has its own watcher and events are
                // raised from the start.
                var watcher = new FileSystemWatcher(path, filter) { EnableRaisingEvents = true };
                var source = new[]{
                    Observable
                        .FromEventPattern<FileSystemEventArgs>(watcher, "Created")
                        .Select(ev => new FileChangedEvent { FileName = ev.EventArgs.Name }),
                    Observable
                        .FromEventPattern<FileSystemEventArgs>(watcher, "Changed")
                        .Select(ev => new FileChangedEvent { FileName = ev.EventArgs.Name }),
                    Observable
                        .FromEventPattern<RenamedEventArgs>(watcher, "Renamed")
                        .Select(ev => new FileChangedEvent { FileName = ev.EventArgs.Name }),
                    Observable
                        .FromEventPattern<FileSystemEventArgs>(watcher, "Deleted")
                        .Select(ev => new FileChangedEvent { FileName = ev.EventArgs.Name }),
                    Observable
                        .FromEventPattern<ErrorEventArgs>(watcher, "Error")
                        .SelectMany(ev => Observable.Throw<FileChangedEvent>(ev.EventArgs.GetException()))
                    };
                // Throttle forwards only the last event after the given quiet time. With a
                // two-second throttle, changes at 0s, 0.5s and 1s give one event at about 3s,
                // carrying the last file name.
                var subscription = source
                                    .Merge()
                                    .Throttle(throttle)
                                    .Finally(() => watcher.Dispose())
                                    .Subscribe(observer);
                return subscription;
            });
        }
    }

    public class FileChangedEvent
    {
        public string FileName { get; set; }
    }
}
