/*
 * Keeps one external program alive and restarts it when it stops signalling. The constructor
 * resolves the program, working-directory and log paths, opens or creates the named auto-reset
 * heartbeat event, and starts a background thread that runs Watch. On each pass, Watch starts the
 * program if no process by that name is found, or kills and restarts it when the last heartbeat is
 * older than the timeout. It then waits on the event for one poll interval. Disposing the owner
 * form sets the stop flag, which ends the loop.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ApplicationMonitor
{
    /// <summary>
    /// Watches one application: starts it when it is not running, waits on its named heartbeat
    /// event, and restarts it when no heartbeat came for longer than the timeout. Every action is
    /// written to the log file. Watching ends when the owner form is disposed.
    /// </summary>
    public class AppMonLib
    {
        private string _processName;
        private string _appFile;
        private string _workDir;
        private string _logFile;
        private int _pollMS;
        private int _heartbeatTimeoutMS;

        /// <summary>
        /// Auto-reset, so each signal from the program wakes a single wait and is consumed by it.
        /// </summary>
        private EventWaitHandle _heartbeat;
        private Process _process;
        private DateTime _lastHeartbeat;
        /// <summary>
        /// Volatile because the owner's Disposed handler sets it on the UI thread while the watch
        /// thread reads it.
        /// </summary>
        private volatile bool _stopped;

        public AppMonLib(string processName, string appFile, string workDir, string heartbeatEventName, string logFile,
                         UInt32 pollMS, int heartbeatTimeoutMS, Form owner)
        {
            _processName = processName;
            // A relative working directory is taken from the monitor's own folder.
            _workDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, workDir));
            _appFile = Path.Combine(_workDir, appFile);
            _logFile = Path.Combine(_workDir, logFile);
            _pollMS = (int)pollMS;
            _heartbeatTimeoutMS = heartbeatTimeoutMS;

            // Opens the application's event, or creates it when the application has not yet.
            _heartbeat = new EventWaitHandle(false, EventResetMode.AutoReset, heartbeatEventName);
            owner.Disposed += (s, e) => _stopped = true;

            Log(string.Format("Monitoring {0} ({1})", _processName, _appFile));
            new Thread(Watch) { IsBackground = true, Name = "AppMonLib" }.Start();
        }

        private void Watch()
        {
            // Starting the clock here gives a program that is already running one full timeout to
            // send its first heartbeat.
            _lastHeartbeat = DateTime.Now;
            while (!_stopped)
            {
                try
                {
                    if (!IsRunning())
                    {
                        StartApp(string.Format("{0} is not running", _processName));
                    }
                    else if ((DateTime.Now - _lastHeartbeat).TotalMilliseconds > _heartbeatTimeoutMS)
                    {
                        Log(string.Format("No heartbeat from {0} for {1} ms", _processName, _heartbeatTimeoutMS));
                        _process.Kill();
                        // Kill only requests termination; waiting makes sure the old instance is
                        // gone before a new one starts.
                        _process.WaitForExit();
                        StartApp(string.Format("{0} was stopped", _processName));
                    }
                }
                catch (Exception ex)
                {
                    // The loop goes on after logging, so a failed start is tried again on the next
                    // pass.
                    Log("Exception\r\n" + ex.ToString());
                }

                // The wait also sets the polling pace: with a 1000 ms poll and a 5000 ms timeout,
                // a restart comes between 5 and about 6 seconds after the last heartbeat, and
                // stopping can take up to one poll.
                if (_heartbeat.WaitOne(_pollMS)) _lastHeartbeat = DateTime.Now;
            }
        }

        private bool IsRunning()
        {
            // Reuses the cached process while it lives; otherwise the first process found by name
            // is taken.
            if (_process != null && !_process.HasExited) return true;

            Process[] running = Process.GetProcessesByName(_processName);
            _process = running.Length > 0 ? running[0] : null;
            return _process != null;
        }

        private void StartApp(string reason)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(_appFile);
            startInfo.WorkingDirectory = _workDir;
            startInfo.UseShellExecute = false;
            _process = Process.Start(startInfo);
            // A fresh instance gets a full timeout before it must signal.
            _lastHeartbeat = DateTime.Now;
            Log(string.Format("{0}: started {1} (process {2})", reason, _appFile, _process.Id));
        }

        private void Log(string message)
        {
            try
            {
                File.AppendAllText(_logFile, DateTime.Now + "\t" + message + Environment.NewLine);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }
    }
}
