using System;
using System.Linq;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using System.Data;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
  /// <summary>
  /// Toggles the buffer for the realtime chromatogram ON or OFF.<br/>
  /// Steps are:<br/>
  /// 1. create buffer entry in realtime_buffer table<br/>
  /// 2. map realtime buffer to detector in realtime_buffer and app_detector table
  /// </summary>
  internal class CmdToggleRealtimeChromatogram : DBAccessBase, ICmdToggleRealtimeChromatogram
  {
    private Random _rnd = new Random();

    #region dao operations

    /// <summary>
    /// Would return the next free id for timer
    /// </summary>
    /// <returns></returns>
    private int getNextTimerId()
    {
      // Returns 0 when ids 1 to 127 are all taken, and callers do not check for it.
      int iRet = 0;
      // gloablTimerId is limited in range 1 - 127
      //
      string sql = "select id from timer";
      DataTable table = this.connection.CreateStaticTable(sql);

      // find the first free id
      for (int ix = 1; ix < 128; ++ix)
      {
        if (this.testIfIdIsUnique(table, "id", ix))
        {
          iRet = ix;
          break;
        }
      }
      return iRet;
    }

    /// <summary>
    /// Returns 0 when buffer ids 1 to 30 are all taken.
    /// </summary>
    private int getNextBufferId()
    {
      int iRet = 0;
      // bufferId is limited in range 1 - 30
      //
      string sql = "select buffer_id from realtime_buffer";
      DataTable table = this.connection.CreateStaticTable(sql);

      // find the first free id
      for (int ix = 1; ix < 31; ++ix)
      {
        if (this.testIfIdIsUnique(table, "buffer_id", ix))
        {
          iRet = ix;
          break;
        }
      }
      return iRet;
    }

    /// <summary>
    /// Helper method to test if an id is unique in the specified table
    /// </summary>
    /// <param name="table"></param>
    /// <param name="columnName"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool testIfIdIsUnique(DataTable table, string columnName, int id)
    {
      int iCount = 0;
      int xres;

      foreach (DataRow row in table.Rows)
      {
        // The cast assumes the column holds Int32 values that are never DBNull; anything else
        // throws.
        xres = (int)row[columnName];
        if (xres == id)
          ++iCount;
      }
      if (iCount == 0)
        return true;
      return false;
    }
    #endregion dao operations

    #region buffer modification

    /// <summary>
    /// The timer id becomes the realtime_buffer row key and is what callers get back; the buffer id
    /// is stored beside it with a fixed sample interval of 10.0.
    /// </summary>
    private int createRealtimeBuffer()
    {
      // 1. get a free timer id to process buffer
      //
      int timerId = this.getNextTimerId();

      // first we need to check if new id is free
      // 
      int bufferId = this.getNextBufferId();
      string sql = "insert into realtime_buffer (id, buffer_id, sample_interval) values (" +
        timerId.ToString() + ", " + bufferId.ToString() + ", 10.0)";
      this.connection.ExecuteNonQuery(sql);

      return timerId;
    }

    private void deleteRealtimeBuffer(int id)
    {
      string sql = "delete from realtime_buffer where id = " + id.ToString();
      this.connection.ExecuteNonQuery(sql);
    }

    /// <summary>
    /// Order matters: the row must be mapped to the detector before its buffer_id is read back and
    /// added to chrom_status.
    /// </summary>
    private void toggleBufferOn(int appId, int detId, int id)
    {
      // create map for this detector and archiver buffer
      //
      string sql = "update realtime_buffer set detectorapp = " + appId.ToString() +
          ", detectorref = " + detId.ToString();
      sql += " where id = " + id.ToString();
      this.connection.ExecuteNonQuery(sql);

      // retrieve current chrom_status
      //
      int chrom_status = 0;
      sql = "select chrom_status from app_detector";
      sql += " where application_id = " + appId.ToString() +
                " and id = " + detId.ToString();
      object value = this.connection.ExecuteScalar(sql);
      // Throws when no app_detector row matches, because value is then null.
      chrom_status = int.Parse(value.ToString());

      // retrieve buffer id
      //
      int buffer_id = 0;
      sql = "select buffer_id from realtime_buffer";
      sql += " where id = " + id.ToString();
      value = this.connection.ExecuteScalar(sql);
      buffer_id = int.Parse(value.ToString());

      // set buffer bit in mask
      int iValue = chrom_status;
      // Sets bit buffer_id, e.g. buffer_id 3 with chrom_status 0 gives 8.
      iValue |= (1 << buffer_id);

      // update chrom status for this detector
      //
      sql = "update app_detector set chrom_status = " + iValue.ToString();
      sql += " where application_id = " + appId.ToString() +
                " and id = " + detId.ToString();
      this.connection.ExecuteNonQuery(sql);
    }

    /// <summary>
    /// id is the realtime_buffer row id that toggleOn returned.
    /// </summary>
    private void toggleBufferOff(int appId, int detId, int id)
    {
      // retrieve current chrom_status
      //
      int chrom_status = 0;
      string sql = "select chrom_status from app_detector";
      sql += " where application_id = " + appId.ToString() +
                " and id = " + detId.ToString();
      object value = this.connection.ExecuteScalar(sql);
      chrom_status = int.Parse(value.ToString());

      // retrieve buffer id
      //
      SqlSelectBuilder select = new SqlSelectBuilder("realtime_buffer");
      select.AddSelectField("buffer_id");
      select.AddValueArgument("id", id);
      int buffer_id = int.Parse(this.connection.CreateStaticTable(select).Rows[0]["buffer_id"].ToString());

      // clear buffer bit in mask
      int chrom_id = (1 << buffer_id);
      // Clears only bit buffer_id; other bits are kept.
      chrom_status &= ~chrom_id;

      // update chrom status for this detector
      //
      sql = "update app_detector set chrom_status = " + chrom_status.ToString();
      sql += " where application_id = " + appId.ToString() +
                " and id = " + detId.ToString();
      this.connection.ExecuteNonQuery(sql);

      // remove map for archiver buffer
      //
      sql = "update realtime_buffer set detectorapp = null " +
          ", detectorref = null where id = " + id.ToString();
      this.connection.ExecuteNonQuery(sql);
    }

    #endregion buffer modification

    #region ICmdToggleRealtimeChromatogram Members

    public int ExecuteOn(IDtoGcDetector detector)
    {
      return this.toggleOn(detector.ApplicationId, detector.Id);
    }

    public int ExecuteOff(IDtoGcDetector detector, int bufferId)
    {
      return this.toggleOff(detector.ApplicationId, detector.Id, bufferId);
    }

    private int toggleOn(int appId, int detId)
    {
      int iRet = this.createRealtimeBuffer();
      this.toggleBufferOn(appId, detId, iRet);
      return iRet;
    }

    /// <summary>
    /// The bit is cleared and the mapping removed before the row is deleted, since toggleBufferOff
    /// still updates that row by id.
    /// </summary>
    private int toggleOff(int appId, int detId, int bufferId)
    {
      this.toggleBufferOff(appId, detId, bufferId);
      this.deleteRealtimeBuffer(bufferId);
      return 0;
    }

    #endregion

    #region connection

    public void SetConnection(object connection)
    {
      this.connection = connection as RtrdbConnection;
    }

    public object GetConnection()
    {
      return this.connection;
    }

    #endregion
  }
}
