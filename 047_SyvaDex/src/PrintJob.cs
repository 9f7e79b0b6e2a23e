/*
 * Runs one print cycle for one printer on a device; the object parameter of Start is not used.
 * Start connects a new RtrdbConnection, reads the printer's jobs with status 2 in jobid order, and
 * hands them to MainWindow.Print on the UI thread through Invoke. It then deletes the jobs it
 * read. Completed is false while a cycle runs, and Port is updated after each attempt for the next
 * cycle.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace SyvaDex
{
    public class PrintJob
    {
		string _ipAddress;
		int _port;
		int _printerId;
		bool _completed;

        MainWindow _form = null;

		public PrintJob(string ipAddress, int port, int printerId, MainWindow form)
		{
			IpAddress = ipAddress;
			Port = port;
			PrinterId = printerId;
			// Starts as true so a job that has never run reads as idle.
			Completed = true;

			_form = form;
		}

		public string IpAddress { get { return _ipAddress; } set { _ipAddress = value; } }
		public int Port { get { return _port; } set { _port = value; } }
		public int PrinterId { get { return _printerId; } set { _printerId = value; } }
		public bool Completed { get { return _completed; } private set { _completed = value; } }
        public void Start(object state)
        {
			Completed = false;

            try
            {
                using (RtrdbConnection rtrDb = new RtrdbConnection())
                {
                    bool connected = false;
                    DataTable printjob = null;
                    connected = rtrDb.Connect(IpAddress, Port);
                    if (connected)
                    {
                        printjob = rtrDb.CreateStaticTable(String.Format("select jobid, status, printout from printjob where printer_id = {0} and status = 2 order by jobid", PrinterId));
                        // Stores the device port the connection actually used, so the next cycle
                        // connects to it directly instead of trying both ports.
                        Port = rtrDb.Port;
                    }
                    else
                    {
                        // -1 makes the next cycle's Connect try both the new and the old database
                        // ports again.
                        Port = -1;
                    }
                    bool printed = false;
                    // Print also runs when the connection failed, with a null table. Invoke blocks
                    // this thread until Print returns its result.
                    _form.Invoke(new System.Windows.Forms.MethodInvoker(() => printed = _form.Print(IpAddress, PrinterId, printjob)));
					// Jobs are deleted only after a reported print, so a failed print leaves them
					// queued for the next cycle. The delete matches on printer, status and the
					// jobids fetched, so any job that reached status 2 during printing stays queued.
					if (connected && printed && printjob != null && printjob.Rows.Count > 0)
					{
						System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
						foreach (DataRow row in printjob.Rows)
							ids.Add(Convert.ToString(row["jobid"]));
						rtrDb.ExecuteNonQuery(String.Format("delete from printjob where printer_id = {0} and status = 2 and jobid in ({1})", PrinterId, String.Join(",", ids.ToArray())));
					}
                }
            }
			catch (Exception ex)
            {
                string msg = String.Format("Exception\r\n{0}", ex.ToString());
                _form.Invoke(new System.Windows.Forms.MethodInvoker(() => MainWindow.LogToFile(msg)));
            }
			// Reached after success and after a logged exception alike, so the job never stays
			// marked as running.
			Completed = true;
        }
    }
}
