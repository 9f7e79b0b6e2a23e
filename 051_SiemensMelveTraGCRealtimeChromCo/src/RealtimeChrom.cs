/*
 * Shows a live chromatogram for one detector by claiming a slot in the realtime_buffer table and
 * turning its raw ring-buffer bytes into time and intensity lists for a chart. Start opens live
 * queries on app_detector and timer, inserts a buffer row under fresh ids, writes the detector and
 * this host's address into it, and sets the detector's bit in chrom_status. The ColumnChanged
 * handler waits until the row shows this detector, then decodes new points on each in_ptr move.
 * XData and YData grow up to MaxDisplayTimeS at 10 samples per second and then scroll, and
 * PropertyChanged is raised for each change. Stop, which Start and Dispose also call, undoes these
 * steps and deletes the row, while a local connection instead gets simulated peaks from a
 * one-second timer.
 */
using Siemens.MelveTra.GC.DbAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Siemens.MelveTra.GC.RealtimeChromControl
{
    // Realtime chromatogram of specified detector

    public class RealtimeChrom : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Kinds of buffer owners that ClearRealtimeBuffers can select. GetRealtimeBufferPKs
        /// handles every value except ThisHMI, which matches no case and so selects nothing.
        /// </summary>
        enum RealtimeBufferClientType
        {
            ThisHMI,
            AllRemoteHMIFromThisComputer,
            AllRemoteEZChromFromThisComputer,
            AllRemoteClientsFromThisComputer,
            AllRemoteHMIFromAllComputers,
            AllRemoteEZChromFromAllComputers,
            AllRemoteClientsFromAllComputers
        };

        /// <summary>
        /// Time axis in seconds, one entry per sample spaced 1/_samplingRateHz apart and starting
        /// at 0. _yData holds the matching intensities, which are the stored integers scaled by
        /// 1e-6.
        /// </summary>
        private List<float> _xData = new List<float>();
        private List<float> _yData = new List<float>();
        private long _timingMS;
        /// <summary>
        /// Length of the visible window. Together with _samplingRateHz it caps the point count, so
        /// 60 s at 10 Hz allows 600 points.
        /// </summary>
        private int _maxDisplayTimeS = 60;
        private Stopwatch _stopWatch = new Stopwatch();
        // simulation
        private bool _useSimulation;
        /// <summary>
        /// Intensities for a whole window, built by GetSimulatedYData; each timer tick reads ten of
        /// them.
        /// </summary>
        private List<float> _simulatedYData;
        /// <summary>
        /// Second of the simulated run whose samples the next tick sends, kept within
        /// 1..MaxDisplayTimeS.
        /// </summary>
        private int _currRetetionTimeS;
        private Timer _simulationTimer;
        /// <summary>
        /// Set by the first timer tick, so points changes that arrive before any simulated data was
        /// written are ignored.
        /// </summary>
        private bool _simulationStarted;

        // database access
        private int _appId = -1;
        private int _detId = -1;
        /// <summary>
        /// Lowest ids handed out by GetNextTimerId, GetNextBufferId and GetNextRemoteClientId.
        /// Buffer ids below 5 are native buffers, which this class never deletes.
        /// </summary>
        private int _minTimerId = 20;
        private int _minBufferId = 5;
        private int _minRemoteClientId = 1;
        private RtrdbConnection _connection;
        /// <summary>
        /// Live query on this object's own realtime_buffer row. Its ColumnChanged event drives all
        /// data updates, and IsStarted reports whether it is non-null.
        /// </summary>
        private DataTable _realtime_buffer;
        private DataTable _app_detector;
        private DataTable _timer;

        /// <summary>
        /// Primary key of the row this object inserted; _bufferId holds its buffer_id slot (5..31).
        /// Both stay -1 until a successful PrepareRealtimeBuffer.
        /// </summary>
        private int _realtimeBufferPK = -1;
        private int _bufferId = -1;
        private int _localIpValue;

        /// <summary>
        /// Byte offset in points where in_ptr stood at the previous update. A value of -1 means no
        /// update has been seen yet, so the first update only records the position.
        /// </summary>
        private int _oldPointsPos = -1;
        private int _samplingRateHz = 10;

        /// <summary>
        /// False until the row shows this object's detector. Until then the handler only watches
        /// the detector columns.
        /// </summary>
        private bool _realtimeBufferStarted;
        /// <summary>
        /// The row matched in ProcessRealtimeChromStartData. Only changes on this same DataRow
        /// object are decoded as real data.
        /// </summary>
        private DataRow _drRealtimeBuffer;


        // ctor

        public RealtimeChrom(RtrdbConnection connection, int appId, int detId)
        {
            // Stop and Dispose release the tables made from this connection but do not close the
            // connection itself.
            _connection = connection;
            _appId = appId;
            _detId = detId;
        }

        // interface

        public void Start()
        {
            // Stop runs first so that a second Start releases the previous buffer row and status
            // bit before new ones are allocated.
            Stop();

            // init dataware
            string cmd = "select application_id, id, name, chrom_status " +
                         "from app_detector where application_id = " + _appId.ToString();

            // Live query over all detectors of this application. The instance overload of
            // SetDetectorRealtimeChromStatus looks up its detector row here.
            _app_detector = _connection.CreateActiveTable(cmd);

            cmd = "select id from timer";
            // These ids serve only GetNextTimerId, which picks the new buffer row's primary key
            // above the largest id found here.
            _timer = _connection.CreateActiveTable(cmd);


            // start realtime chrom
            StartRealtimeChrom();

            if (UseSimulation)
            {
                StartRealtimeChromSimulation();
            }
        }
        public void Stop()
        {
            // The queries are stopped before the status bit and the buffer row are reset below.
            if (_realtime_buffer != null)
            {
                ((ActiveDataTable)_realtime_buffer).StopActiveQuery();
            }
            if (_app_detector != null)
            {
                ((ActiveDataTable)_app_detector).StopActiveQuery();
            }
            if (_timer != null)
            {
                ((ActiveDataTable)_timer).StopActiveQuery();
            }

            // A set _app_detector means Start has run; otherwise there is nothing to release.
            if (_app_detector != null)
            {
                if (UseSimulation)
                {
                    StopRealtimeChromSimulation();
                }

                // set chrom status to 0
                bool turnOnRealtimeChrom = false;
                // The static overload reads chrom_status straight from the database. If no buffer
                // was allocated, _bufferId is still -1 and the call returns without changes.
                SetDetectorRealtimeChromStatus(_connection, _bufferId, _appId, _detId, turnOnRealtimeChrom);

                // stop realtime buffer
                StopRealtimeBuffer(_connection, _realtimeBufferPK);

                // Only rows with a buffer_id above 4 come from PrepareRealtimeBuffer, so native
                // buffers are kept. A failed allocation leaves -1, which also skips the delete.
                if (_bufferId > 4)
                {
                    // delete dataware
                    string cmd = "delete from realtime_buffer where id = " + _realtimeBufferPK.ToString();

                    _connection.ExecuteNonQuery(cmd);
                }
                _realtimeBufferStarted = false;
                // Reset so the next Start begins a fresh plot and only records the first in_ptr it
                // sees.
                _oldPointsPos = -1;

                _xData.Clear();
                _yData.Clear();

                _app_detector.Dispose();
                _app_detector = null;
            }
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
            if (_realtime_buffer != null)
            {
                // Detaching pairs with the subscription in StartRealtimeChrom, so a later Start
                // adds exactly one handler to its new table.
                _realtime_buffer.ColumnChanged -= _realtime_buffer_ColumnChanged;
                _realtime_buffer.Dispose();
                _realtime_buffer = null;
            }
        }
        public static void ClearAllRealtimeBuffers(RtrdbConnection connection)
        {
            // Clears every non-native buffer row, whichever computer or client wrote it.
            ClearRealtimeBuffers(connection, RealtimeBufferClientType.AllRemoteClientsFromAllComputers);
        }
        public static void ClearAllRealtimeBuffersForThisComputer(RtrdbConnection connection)
        {
            // Clears the non-native buffer rows whose x_full_scale equals this host's value from
            // GetLocalIPValue.
            ClearRealtimeBuffers(connection, RealtimeBufferClientType.AllRemoteClientsFromThisComputer);
        }


        // data

        public List<float> XData
        {
            // The live list is returned, so callers see it change as the handler adds points.
            get { return _xData; }
        }
        public List<float> YData
        {
            get { return _yData; }
        }
        public int MaxDisplayTimeS
        {
            get { return _maxDisplayTimeS; }
            set
            {
                if (_maxDisplayTimeS != value)
                {
                    // delete excess data points if new MaxDisplay is less than old MaxDisplay
                    if (value < _maxDisplayTimeS)
                    {
                        int n = _xData.Count;
                        // Example at 10 Hz: going from 60 s to 30 s with 600 points gives max 300
                        // and n1 300. X keeps its first 300 times (0 to 29.9 s), while y drops its
                        // 300 oldest values and keeps the newest.
                        int max = value * _samplingRateHz;

                        if (n > max)
                        {
                            int n1 = n - max;

                            _xData.RemoveRange(max, n1);
                            _yData.RemoveRange(0, n1);
                        }
                    }


                    _maxDisplayTimeS = value;

                    if (UseSimulation)
                    {
                        // The simulated curve is rebuilt because its peak positions and widths
                        // scale with the window.
                        _simulatedYData = GetSimulatedYData();
                    }

                    OnPropertyChanged("XData");
                    OnPropertyChanged("YData");
                    OnPropertyChanged("MaxDisplayTimeS");
                }
            }
        }
        public long TimingMS
        {
            get { return _timingMS; }
            set
            {
                _timingMS = value;
                OnPropertyChanged("TimingMS");
            }
        }
        public bool IsStarted
        {
            // True from a successful PrepareRealtimeBuffer until Stop.
            get { return _realtime_buffer != null; }
        }


        // events

        private void _realtime_buffer_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Events that arrive before a buffer row exists, or after a failed allocation, are
            // ignored.
            if (_realtimeBufferPK < 0)
            {
                return;
            }

            DataRow dr = e.Row;
            string columnName = e.Column.ColumnName;

            // The handler works in two phases. Before the start is confirmed, only this row's
            // detector columns matter; afterwards, only points and in_ptr changes do.
            if (_realtimeBufferStarted)
            {
                // In simulation any points change is taken without comparing the row, and in_ptr
                // is not used.
                if (columnName == "points" && UseSimulation)
                {
                    ProcessSimulatedRealtimeChromNewData(dr);
                }
                else if (dr.Equals(_drRealtimeBuffer) &&
                        (columnName == "points" ||
                         columnName == "in_ptr"))
                {
                    ProcessRealtimeChromNewData(dr);
                }
            }
            else
            {
                int id = int.Parse(dr["id"].ToString());

                // The id check keeps changes on other rows out of the start phase.
                if (id == _realtimeBufferPK)
                {
                    if (columnName == "detectorapp" ||
                        columnName == "detectorref")
                    {
                        // This is the echo of the update made by StartRealtimeBuffer.
                        ProcessRealtimeChromStartData(dr);
                    }
                }
            }
        }


        /// <summary>
        /// Returns the last IPv4 address of the host as an int, or -1 when it has none.
        /// IPAddress.Address packs the four bytes into a long, and the cast keeps the low 32 bits,
        /// which can make the value negative.
        /// </summary>
        private static int GetLocalIPValue()
        {
            int res = -1;

            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                // "InterNetwork" is the AddressFamily name for IPv4, so IPv6 entries are skipped.
                // With several IPv4 addresses, the last one wins.
                if (ip.AddressFamily.ToString() == "InterNetwork")
                {
                    res = (int)ip.Address;
                }
            }

            return res;
        }


        /// <summary>
        /// Returns one above the largest id in the timer table, but never less than 20. For
        /// example, ids 3, 20 and 25 give 26, and an empty table gives 20.
        /// </summary>
        private int GetNextTimerId()
        {
            int res = _minTimerId;

            foreach (DataRow dr in _timer.Rows)
            {
                int n = int.Parse(dr["id"].ToString());

                if (n >= res)
                {
                    res = n + 1;
                }
            }

            return res;
        }
        /// <summary>
        /// Returns the next buffer_id slot: one above the largest existing buffer_id, or 5 if none
        /// reaches that. Unparseable values count as -1. Anything above 31 returns -1, because
        /// chrom_status keeps one bit per slot in an int. For example, ids 0..4 and 9 give 10, and
        /// an existing 31 gives -1.
        /// </summary>
        private int GetNextBufferId()
        {
            int res = _minBufferId;

            string cmd = "select buffer_id from realtime_buffer";
            DataTable dt = _connection.CreateStaticTable(cmd);

            foreach (DataRow dr in dt.Rows)
            {
                object o = dr["buffer_id"];

                int n = -1;
                if (o != null)
                {
                    try
                    {
                        n = int.Parse(o.ToString());
                    }
                    catch
                    { }
                }

                if (n >= res)
                {
                    res = n + 1;
                }
            }

            if (res > 31)
            {
                res = -1; // error
            }

            return res;
        }
        /// <summary>
        /// Returns one above the largest x_offset in realtime_buffer, and at least 1. Empty or
        /// unparseable values count as 0, so offsets 1, 3 and 10000 give 10001.
        /// </summary>
        private int GetNextRemoteClientId()
        {
            int res = _minRemoteClientId;

            string cmd = "select x_offset from realtime_buffer";
            DataTable dt = _connection.CreateStaticTable(cmd);

            foreach (DataRow dr in dt.Rows)
            {
                int val = 0;
                object o = dr["x_offset"];
                if (o != null)
                {
                    string s = o.ToString();
                    if (!string.IsNullOrEmpty(s))
                    {
                        try
                        {
                            val = int.Parse(s);
                        }
                        catch
                        { }
                    }
                }

                if (val >= res)
                {
                    res = val + 1;
                }
            }

            return res;
        }


        // realtime chrom

        private void StartRealtimeChrom()
        {
            // Nothing is subscribed or written when no slot is free or the row could not be made.
            if (PrepareRealtimeBuffer())
            {
                // turn on data event handling for _realtime_buffer
                _realtime_buffer.ColumnChanged += _realtime_buffer_ColumnChanged;

                // Because the handler is subscribed before this update, it can see the detector
                // columns that the update writes, which serve as the start signal.
                StartRealtimeBuffer();

                bool turnOnRealtimeChrom = true;
                // Sets bit _bufferId in this detector's chrom_status through the live app_detector
                // table.
                SetDetectorRealtimeChromStatus(_bufferId, _appId, _detId, turnOnRealtimeChrom);
            }
        }
        /// <summary>
        /// Allocates a slot and a primary key, inserts the row, then opens a live query on it.
        /// Returns false when no slot is free or the insert fails.
        /// </summary>
        private bool PrepareRealtimeBuffer()
        {
            bool res = false;

            string cmd = string.Empty;

            _bufferId = GetNextBufferId();
            // GetNextBufferId returns -1 when every slot up to 31 is taken; in that case nothing
            // is inserted.
            if (_bufferId > 0)
            {
                res = true;

                _realtimeBufferPK = GetNextTimerId();

                cmd = "insert into realtime_buffer (id, buffer_id, sample_interval) values (" +
                      _realtimeBufferPK.ToString() + ", " +
                      _bufferId.ToString() + ", " +
                      "10.0" +
                      ")";
            }

            if (res)
            {
                res = _connection.ExecuteNonQuery(cmd);
                if (!res)
                {
                    // Resetting both ids to -1 makes the handler and Stop treat this object as
                    // having no buffer.
                    _bufferId = -1;
                    _realtimeBufferPK = -1;
                }
            }

            if (res)
            {
                cmd = "select id, detectorapp, detectorref, " +
                      "buffer_id, points, " +
                      "sample_interval, in_ptr, x_full_scale, x_offset " +
                      "from realtime_buffer where id = " +
                      _realtimeBufferPK.ToString();

                _realtime_buffer = _connection.CreateActiveTable(cmd);
            }

            return res;
        }
        /// <summary>
        /// Claims the row for this detector and tags it with this host's IPv4 value (x_full_scale)
        /// and a new client id (x_offset). GetRealtimeBufferPKs later filters on these two columns.
        /// </summary>
        private void StartRealtimeBuffer()
        {
            string cmd = "update realtime_buffer set detectorapp = " + _appId.ToString() +
                         ", detectorref = " + _detId.ToString();

            _localIpValue = GetLocalIPValue();
            int remoteClientId = GetNextRemoteClientId();

            cmd += ", x_full_scale = " + _localIpValue.ToString() +
                   ", x_offset = " + remoteClientId.ToString();

            cmd += " where id = " + _realtimeBufferPK.ToString();

            _connection.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Selects the rows of one owner type, then stops and deletes each of them.
        /// </summary>
        private static void ClearRealtimeBuffers(RtrdbConnection connection, RealtimeBufferClientType type)
        {
            // retrieve list of primary keys
            List<int> listBufferPKs = GetRealtimeBufferPKs(connection, type);

            // and clear buffers associated with that primary key
            foreach (int bufferPK in listBufferPKs)
            {
                ClearRealtimeBuffer(connection, bufferPK);
            }
        }
        /// <summary>
        /// The status bit and detector columns are reset before the delete, because that reset
        /// reads buffer_id and the detector ids from the row.
        /// </summary>
        private static void ClearRealtimeBuffer(RtrdbConnection connection, int bufferPK)
        {
            // stop realtime chrom
            StopRealtimeChrom(connection, bufferPK);

            // delete dataware
            string cmd = "delete from realtime_buffer where id = " + bufferPK.ToString();

            connection.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Reads the row's slot and detector from the database, so a buffer owned by any client can
        /// be released. Database nulls arrive as DBNull, whose empty text makes int.Parse fail and
        /// keeps the -1 default.
        /// </summary>
        private static void StopRealtimeChrom(RtrdbConnection connection, int bufPK)
        {
            string cmd = "select id, buffer_id, detectorapp, detectorref " +
                         "from realtime_buffer where id = " + bufPK.ToString();

            DataTable dt = connection.CreateStaticTable(cmd);

            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];

                object objBuffId = dr["buffer_id"];
                object objAppId = dr["detectorapp"];
                object objDetId = dr["detectorref"];

                if (objBuffId != null && objAppId != null && objDetId != null)
                {
                    // set chrom status to 0

                    int bufId = -1;
                    try
                    {
                        bufId = int.Parse(objBuffId.ToString());
                    }
                    catch
                    { }

                    int appId = -1;
                    try
                    {
                        appId = int.Parse(objAppId.ToString());
                    }
                    catch
                    { }

                    int detId = -1;
                    try
                    {
                        detId = int.Parse(objDetId.ToString());
                    }
                    catch
                    { }

                    bool turnOnRealtimeChrom = false;
                    // A -1 slot from a failed parse makes the overload return without changes.
                    SetDetectorRealtimeChromStatus(connection, bufId, appId, detId, turnOnRealtimeChrom);

                    // stop realtime buffer
                    StopRealtimeBuffer(connection, bufPK);
                }
            }
        }

        /// <summary>
        /// Sets or clears bit bufId of one detector's chrom_status, reading the current value from
        /// the database. For example, bufId 5 gives mask 32, so status 1 becomes 33 when turning on
        /// and goes back to 1 when turning off. Bits of other slots are left as they are.
        /// </summary>
        private static void SetDetectorRealtimeChromStatus(RtrdbConnection connection, int bufId, int appId, int detId, bool turnOnRealtimeChrom)
        {
            // C# masks an int shift count to 5 bits, so buffer 32 would wrap to bit 0. That is why
            // ids of 32 and above, and negative ids, are refused.
            if (bufId < 0 || bufId >= 32)
            {
                // don't use buffer_id >= 32
                return;
            }

            string cmd = "select application_id, id, chrom_status " +
                         "from app_detector where application_id = " + appId.ToString() +
                         " and id = " + detId.ToString();

            DataTable dt = connection.CreateStaticTable(cmd);

            // No matching detector row means no update.
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];

                int mask = 1 << bufId;

                int chromStatus = int.Parse(dr["chrom_status"].ToString());

                if (turnOnRealtimeChrom)
                {
                    chromStatus |= mask;
                }
                else
                {
                    chromStatus &= ~mask;
                }

                cmd = "update app_detector set chrom_status = " + chromStatus.ToString() +
                      " where application_id = " + appId.ToString() +
                      " and id = " + detId.ToString();

                connection.ExecuteNonQuery(cmd);
            }
        }
        /// <summary>
        /// Does the same bit update as the static overload, but reads chrom_status from the live
        /// app_detector table. Returns early when that table is gone or the connection is down.
        /// </summary>
        private void SetDetectorRealtimeChromStatus(int bufId, int appId, int detId, bool turnOnRealtimeChrom)
        {
            if (_app_detector == null || !_connection.IsConnected)
            {
                return;
            }

            DataRowCollection rowCollection = _app_detector.Rows;

            // Find matches the two values against the table's primary key columns in order, so the
            // key must be application_id, then id.
            DataRow dr = rowCollection.Find(new object[] { appId, detId });

            if (dr != null && bufId < 32)
            {
                // don't use buffer_id >= 32

                int mask = 1 << bufId;

                int chromStatus = int.Parse(dr["chrom_status"].ToString());

                if (turnOnRealtimeChrom)
                {
                    chromStatus |= mask;
                }
                else
                {
                    chromStatus &= ~mask;
                }

                string cmd = "update app_detector set chrom_status = " + chromStatus.ToString() +
                             " where application_id = " + appId.ToString() +
                             " and id = " + detId.ToString();

                _connection.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Nulls the detector columns only if the row still exists. The row itself is left for the
        /// caller to delete.
        /// </summary>
        private static void StopRealtimeBuffer(RtrdbConnection connection, int bufPK)
        {
            string cmd = "select id from realtime_buffer where id = " + bufPK.ToString();

            DataTable dt = connection.CreateActiveTable(cmd);

            if (dt.Rows.Count > 0)
            {
                cmd = "update realtime_buffer set detectorapp = null, detectorref = null where id = " + bufPK.ToString();
                connection.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Lists the primary keys of non-native rows (buffer_id above 4) for the requested owner
        /// type. The EZChrom types need x_offset of at least 10000, the HMI types any positive
        /// x_offset, and the AllRemoteClients types accept any row. The FromThisComputer types also
        /// need x_full_scale to equal this host's IP value.
        /// </summary>
        private static List<int> GetRealtimeBufferPKs(RtrdbConnection connection, RealtimeBufferClientType type)
        {
            List<int> list = new List<int>();

            string cmd = "select id, buffer_id, x_full_scale, x_offset from realtime_buffer";

            DataTable dt = connection.CreateStaticTable(cmd);

            foreach (DataRow dr in dt.Rows)
            {
                object o = dr["buffer_id"];
                int bufId = -1;
                if (o != null)
                {
                    try
                    {
                        bufId = int.Parse(o.ToString());
                    }
                    catch
                    { }
                }

                if (bufId > 4) // skip all native buffers
                {
                    int id = int.Parse(dr["id"].ToString());

                    o = dr["x_offset"];
                    int remoteClientId = -1;
                    if (o != null)
                    {
                        try
                        {
                            remoteClientId = int.Parse(o.ToString());
                        }
                        catch
                        { }
                    }

                    // type checks for remote clients: HMI, EZ Chrom

                    switch (type)
                    {
                        case RealtimeBufferClientType.AllRemoteHMIFromThisComputer:
                        case RealtimeBufferClientType.AllRemoteEZChromFromThisComputer:
                        case RealtimeBufferClientType.AllRemoteClientsFromThisComputer:
                            o = dr["x_full_scale"];
                            int localIpValue = -1;
                            if (o != null)
                            {
                                try
                                {
                                    localIpValue = int.Parse(o.ToString());
                                }
                                catch
                                { }
                            }

                            int val = GetLocalIPValue();

                            if (localIpValue == val &&
                               (type == RealtimeBufferClientType.AllRemoteClientsFromThisComputer ||
                               (type == RealtimeBufferClientType.AllRemoteEZChromFromThisComputer && remoteClientId >= 10000) ||
                               (type == RealtimeBufferClientType.AllRemoteHMIFromThisComputer && remoteClientId > 0)))
                            {
                                list.Add(id);
                            }
                            break;

                        case RealtimeBufferClientType.AllRemoteHMIFromAllComputers:
                        case RealtimeBufferClientType.AllRemoteEZChromFromAllComputers:
                        case RealtimeBufferClientType.AllRemoteClientsFromAllComputers:
                            {
                                if (type == RealtimeBufferClientType.AllRemoteClientsFromAllComputers ||
                                   (type == RealtimeBufferClientType.AllRemoteEZChromFromAllComputers && remoteClientId >= 10000) ||
                                   (type == RealtimeBufferClientType.AllRemoteHMIFromAllComputers && remoteClientId > 0))
                                {
                                    list.Add(id);
                                }
                            }
                            break;
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Confirms the start. Only when the row's detector columns hold this object's application
        /// and detector ids does the handler switch to data mode and remember the row; other
        /// values, nulls included, leave it waiting.
        /// </summary>
        private void ProcessRealtimeChromStartData(DataRow dr)
        {
            object o = dr["detectorapp"];
            object o2 = dr["detectorref"];

            int appId = -1, detId = -1;
            if (o != null && o2 != null)
            {
                try
                {
                    appId = int.Parse(o.ToString());
                }
                catch
                { }

                try
                {
                    detId = int.Parse(o2.ToString());
                }
                catch
                { }
            }

            if (appId == _appId && detId == _detId)
            {
                // start realtime chrom
                _realtimeBufferStarted = true;
                _drRealtimeBuffer = dr;
            }
        }
        /// <summary>
        /// Decodes the bytes written since the last update. Points is treated as a circular buffer
        /// of little-endian 32-bit integers, and in_ptr as the byte offset where new data ends.
        /// </summary>
        private void ProcessRealtimeChromNewData(DataRow dr)
        {
            object o = dr["in_ptr"];
            int inPtr = -1;

            if (o != null && !string.IsNullOrEmpty(o.ToString()))
            {
                try
                {
                    inPtr = int.Parse(o.ToString());
                }
                catch
                { }
            }

            // The first update only records in_ptr. An unchanged or unreadable in_ptr adds
            // nothing.
            if (_oldPointsPos >= 0 && inPtr >= 0 && inPtr != _oldPointsPos)
            {
                _stopWatch.Reset();
                _stopWatch.Start();

                byte[] bytes = dr["points"] as byte[];

                _stopWatch.Stop();
                // Holds the stopwatch's elapsed ticks for reading the points column from the row.
                TimingMS = _stopWatch.ElapsedTicks;

                int arraySizeBytes = bytes.Length;

                int howManyBytesAdded = 0;
                if (inPtr > _oldPointsPos)
                {
                    howManyBytesAdded = inPtr - _oldPointsPos;
                }
                else
                {
                    // Wrap example: with 4000 bytes, old position 3960 and in_ptr 40, the 40 bytes
                    // at the end plus the 40 at the start make 80 bytes, which is 20 values.
                    howManyBytesAdded = arraySizeBytes - _oldPointsPos + inPtr;
                }

                // Example without a wrap: old position 400 and in_ptr 480 give 80 bytes, which is
                // 20 values.
                int howManyItemsAdded = howManyBytesAdded / 4; // 4 bytes in each int

                int n = _xData.Count;
                int max = MaxDisplayTimeS * _samplingRateHz; // wrap around in MaxDisplay sec

                float timeStep = 1f / _samplingRateHz;

                // Once an addition would pass max, x is left as it is, and the same number of
                // oldest y values is dropped before the new ones are appended. Y then scrolls
                // under a fixed x axis.
                if (n + howManyItemsAdded <= max)
                {
                    // add
                    float x = (n > 0) ? _xData[n - 1] + timeStep : 0;
                    for (int i = 0; i < howManyItemsAdded; i++)
                    {
                        _xData.Add(x);
                        x += timeStep;
                    }

                    OnPropertyChanged("XData");
                }
                else
                {
                    // remove
                    _yData.RemoveRange(0, howManyItemsAdded);
                }

                using (MemoryStream ms = new MemoryStream(bytes))
                {
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        if (inPtr > _oldPointsPos)
                        {
                            br.BaseStream.Position = _oldPointsPos;

                            for (int i = 0; i < howManyItemsAdded; i++)
                            {
                                // The stored integers are scaled by 1e-6; the simulation writes
                                // them with the inverse factor.
                                _yData.Add(br.ReadInt32() * 1e-6f);
                            }
                        }
                        else
                        {
                            // first from _oldPointsPos, upto the end of array, then from the beginning, upto inPtr

                            br.BaseStream.Position = _oldPointsPos;

                            for (int i = 0; i < (arraySizeBytes - _oldPointsPos) / 4; i++)
                            {
                                _yData.Add(br.ReadInt32() * 1e-6f);
                            }

                            br.BaseStream.Position = 0;

                            for (int i = 0; i < inPtr / 4; i++)
                            {
                                _yData.Add(br.ReadInt32() * 1e-6f);
                            }
                        }
                    }
                }

                OnPropertyChanged("YData");
            }
            // Stored even when in_ptr could not be read, so a -1 makes the next update only record
            // the position again.
            _oldPointsPos = inPtr;
        }


        // simulation

        public bool UseSimulation
        {
            get { return (_connection.IpAddress == "localhost" || _connection.IpAddress == "127.0.0.1"); }
            set
            {
                if (_useSimulation != value)
                {
                    _useSimulation = value;
                }
            }
        }

        /// <summary>
        /// The timer is created once and reused across restarts, and each start sends from second 1
        /// again. A Windows Forms timer raises Tick on the thread that runs the message loop.
        /// </summary>
        private void StartRealtimeChromSimulation()
        {
            if (_simulationTimer == null)
            {
                _simulatedYData = GetSimulatedYData();
                _simulationTimer = new Timer();
                _simulationTimer.Interval = 1000;
                _simulationTimer.Tick += this._simulationTimer_Tick;
            }

            _currRetetionTimeS = 0;
            _simulationTimer.Enabled = true;
        }
        private void StopRealtimeChromSimulation()
        {
            if (_simulationTimer != null)
            {
                _simulationTimer.Enabled = false;
                // Clearing the flag makes the handler ignore points changes until the first tick
                // after a restart.
                _simulationStarted = false;
            }
        }
        /// <summary>
        /// Each tick sends one second of data. Second 3 sends samples 20..29 of the simulated
        /// curve, and after MaxDisplayTimeS the count wraps back to second 1.
        /// </summary>
        private void _simulationTimer_Tick(object sender, EventArgs e)
        {
            _currRetetionTimeS++;

            if (_currRetetionTimeS > MaxDisplayTimeS)
            {
                _currRetetionTimeS = 1;
            }

            // every sec send 1 sec of intensity data
            int sampleBeg = (_currRetetionTimeS - 1) * 10; // _samplingRateHz = 10
            int sampleEnd = sampleBeg + 10;

            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    for (int i = sampleBeg; i < sampleEnd; i++)
                    {
                        // Values are scaled by 1e6 and rounded to int, the inverse of the 1e-6
                        // applied when reading.
                        bw.Write((int)Math.Round(_simulatedYData[i] * 1e6));
                    }

                    string strTableName = "realtime_buffer";
                    // ProcessSimulatedRealtimeChromNewData reads these bytes back when the row's
                    // points column changes.
                    _connection.Update(strTableName, "id", _realtimeBufferPK, "points", ms.ToArray());
                }
            }

            _simulationStarted = true;
        }
        private void ProcessSimulatedRealtimeChromNewData(DataRow dr)
        {
            if (!_simulationStarted)
            {
                return;
            }

            int n = MaxDisplayTimeS * _samplingRateHz; // wrap around in MaxDisplay sec

            float timeStep = 1f / _samplingRateHz;

            // One tick sends one second at 10 Hz, so every update carries ten values.
            int howManyItemsAdded = 10;

            if (_xData.Count < n)
            {
                // add
                float x = (_xData.Count > 0) ? _xData[_xData.Count - 1] + timeStep : 0;
                for (int i = 0; i < howManyItemsAdded; i++)
                {
                    _xData.Add(x);
                    x += timeStep;
                }

                OnPropertyChanged("XData");
            }
            else
            {
                // remove
                _yData.RemoveRange(0, howManyItemsAdded);
            }

            byte[] bytes = dr["points"] as byte[];
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    for (int i = 0; i < 10; i++)
                    {
                        _yData.Add(br.ReadInt32() * 1e-6f);
                    }
                }
            }

            OnPropertyChanged("YData");
        }
        /// <summary>
        /// Builds a two-peak curve over the whole window: peaks at 30% and 70% of it, with heights
        /// 2 and 1 and widths of 5%, plus noise with a standard deviation of 0.1. For a 60 s window
        /// the peaks sit at 18 s and 42 s, each 3 s wide.
        /// </summary>
        private List<float> GetSimulatedYData()
        {
            var chrom = new SimChrom
            {
                MinRetTime = 0,
                MaxRetTime = _maxDisplayTimeS,
                SamplingRate = _samplingRateHz,
                PeakRetTime = new float[] { _maxDisplayTimeS * 0.3f, _maxDisplayTimeS * 0.7f },
                PeakHeight = new float[] { 2.0f, 1.0f },
                PeakFWHM = new float[] { _maxDisplayTimeS * 0.05f, _maxDisplayTimeS * 0.05f },
                PeakAsymmetry = new float[] { 1.0f, 1.0f },
                NoiseStdDev = 0.1f,
                BaselineOffset = 0,
                BaselineSlope = 0
            };

            return chrom.YData;
        }


        // INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event is raised synchronously on whichever thread calls this, including the thread
        /// that runs the ColumnChanged handler.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        // dispose

        protected bool _isDisposed;
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Stop releases the tables, the status bit and the buffer row. SuppressFinalize runs only
        /// on an explicit Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                try
                {
                    if (disposing)
                    {
                        System.GC.SuppressFinalize(this);
                    }

                    Stop();
                }
                catch (Exception)
                {
                    _isDisposed = false;  //make sure that it will try to dispose items later
                    throw;
                }
            }

            // Reached after a successful Stop, or at once when the object is already disposed.
            _isDisposed = true;
        }
    };
}
