/*
 * Opens a data-service connection to a Maxum device and exposes its tables and system settings
 * through dynamic objects. Connect probes the host with a ping and then the TCP ports 4179 and
 * 8001. It either connects directly or goes through a local service that maps the device to a
 * local port. Failures come back as a MaxumDB whose Error is set, not as exceptions. The
 * system_control row is read lazily on first use and cached until ReloadSystemControl runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;

using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

using Brimetia.PolyProvider;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
public class MaxumDB
{

  public MaxumDB()
  {
    // Both table accessors keep a back reference to this instance so they can reach its
    // connection.
    ActiveTables = new ActiveTables() { MDB = this };
    Tables = new Tables() { MDB = this };
  }

  /// <summary>
  /// Cached first row of system_control, filled by SystemControl or ReloadSystemControl.
  /// </summary>
  DataRow2 systemControl;

  public void Close()
  {
    try
    {
      if(PC!=null && PC.State==System.Data.ConnectionState.Open) {
        PC.Close();
      }
    }
    catch(Exception e)
    {
      OBJECT.CS3Trace(this).Warn(Msg => e.Message);
    }
  }
  public dynamic Tables { get; set; }
  public dynamic ActiveTables { get; set; }

  public string Error { get; set; }
  public string IpAddress { get; set; }
  public PolyConnection PC { get; set; }

  public int? LID { get { return SystemControl.lid; } }
  public string Version { get { return SystemControl.version; } }
  public string Revision { get { return SystemControl.revision; } }
  public string SerialNumber { get { return SystemControl.serial_number; } }
  public string Name { get { return SystemControl.name; } }
  public DateTime BootTime { get { return SystemControl.boot_date; } }
  public DateTime SaveTime { get { return SystemControl.db_last_save; } }
  public bool? NeedsSave { get { return SystemControl.db_needs_save; } }

  public string ModbusSettings { get { return SystemControl.modbus_setting; } }
  public void ReloadSystemControl()
  {
    try
    {
    // If the read fails, the previous cached row stays in place and only a warning is traced.
    systemControl = ((Table)Tables.system_control).Rows[0].DO();
    }
    catch(Exception e)
    {
      OBJECT.CS3Trace(this).Warn(Msg => e.Message);
    }
  }
  public dynamic SystemControl
  {
    get
    {
      // The first access runs the query, so any of the properties above can throw when the device
      // does not answer.
      if(systemControl==null)
      {
        systemControl = ((Table)Tables.system_control).Rows[0].DO();
      }
      return systemControl;
    }
  }

  public static bool CanConnect(string ip, int port)
  {
    var s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
    try
    {
      IAsyncResult result = s.BeginConnect(ip, port, null, null);
      // Waits at most 2000 ms, and the result depends only on whether the socket ended up
      // connected.
      result.AsyncWaitHandle.WaitOne(2000, true);
      return s.Connected;
    }
    finally
    {
      // The probe socket is closed whether or not the connect succeeded.
      s.Close();
    }
  }

  public static MaxumDB Connect(String ip, bool IsNewMaxumDB)
  {
    // Port 4179 is reached directly, while the older service goes through localhost on a port that
    // PBPort assigns for this device.
    string host = IsNewMaxumDB ? ip : "localhost";
    int port    = IsNewMaxumDB ? 4179 : PBPort(ip);

    var PC = new PolyConnection
    {
      ConnectionString = $"data service={host}:{port};Connect Timeout={10000};env=GCP-{FileHelper.GetVersionInfo()}"
    };
    PC.Open();

    return new MaxumDB
    {
      PC = PC,
      IpAddress = ip
    };
  }

  public static MaxumDB ConnectWithPort(string ip_and_port)
  {
    // The input "a:5000" gives the host "a" and the port "5000".
    var ss = ip_and_port.Split(':');
    var ip = ss[0];
    var port = ss[1];

    var PC = new PolyConnection
    {
      ConnectionString = $"data service={ip}:{port};Connect Timeout={10000};env=GCP-{FileHelper.GetVersionInfo()}"
    };
    PC.Open();

    return new MaxumDB
    {
      PC = PC,
      IpAddress = ip
    };
  }

  public static MaxumDB Connect(String ip)
  {
    try
    {
      // A host with an explicit port skips the ping and the port probing.
      if(ip.Contains(':'))
      {
        return ConnectWithPort(ip);
      }

      // A 50 ms ping timeout, so slow hosts are reported as unreachable.
      var pingReply = new Ping().Send(ip, 50);
      if(pingReply.Status != IPStatus.Success)
      {
        return new MaxumDB { Error = "Host Unreachable" };
      }

      bool IsNewMaxumDB = false;

      // Port 4179 is preferred, and 8001 is tried only when 4179 is closed.
      if(CanConnect(ip, 4179))
      {
        IsNewMaxumDB = true;
      }
      if(!IsNewMaxumDB && !CanConnect(ip, 8001))
      {
        return new MaxumDB { Error = "No MaxumDB Service found" };
      }
      return Connect(ip, IsNewMaxumDB);
    }
    catch(Exception e)
    {
      return new MaxumDB { Error = e.Message };
    }
  }

  public static MaxumDB ConnectAndAccess(string ip)
  {
    var MDB = Connect(ip);
    if(MDB.Error != null)
      return MDB;

    try
    {
      // Reading SerialNumber forces the system_control query, which shows whether the service
      // really responds.
      var noVal = MDB.SerialNumber;
      return MDB;
    }
    catch(Exception)
    {
      return new MaxumDB { Error = "Maxum with open port but not answering" };
    }

  }

  public static int PBPort(string ip)
  {
    var pb = new PbConnection("localhost");
    pb.Connect("localhost");
    // A negative result means no local port is mapped for this device yet, so one is added.
    int port = pb.GetPbPort(ip, 8001);
    if(port < 0)
    {
      port = pb.AddIpAdressToPb(ip, 8001);
    }
    pb.Close();
    return port;
  }

}

public static class MyExtensions
{
  /// <summary>
  /// made this it's own class because the extension methods were causing problems when we tried to apply them to the Maxum.ActiveTables
  /// </summary>
  public static List<dynamic> Rows2(this ActiveDataTable2 adt)
  {
    // Each row is wrapped so its columns can be read as dynamic members.
    return (from DataRow r in adt.AsEnumerable() select (dynamic)r.DO()).ToList();
  }
  public static DataRow2 DO(this DataRow dr)
  {
    return new DataRow2 { Row = dr };
  }

  public static string ToString2(this ExpandoObject eo)
  {
    // Writes one line per entry in the form "TypeName key=value".
    var kvs = (from kv in eo select $"{kv.Value.GetType().Name} {kv.Key}={kv.Value}").ToArray();
    var s = string.Join("\n  ", kvs);
    return $"<ExpandoObject\n  {s}\n>";

  }

}

public class DataRow2 : DynamicObject
{
  public DataRow Row { get; set; }

  public override bool TryGetMember(GetMemberBinder binder, out object result)
  {
    result = Row[binder.Name];
    // DBNull becomes null, which is why several MaxumDB properties use nullable types, and an
    // unknown column name makes the DataRow indexer throw.
    if(result is DBNull) result = null;
    return true;
  }

  public override bool TrySetMember(SetMemberBinder binder, object value)
  {
    Row.SetField(binder.Name, value);
    return true;
  }

  public override bool TryConvert(ConvertBinder cb, out object result)
  {
    result = Row;
    // The conversion succeeds only for a cast to DataRow, which gives back the wrapped row.
    return cb.ReturnType == typeof(DataRow);
  }
}
}
