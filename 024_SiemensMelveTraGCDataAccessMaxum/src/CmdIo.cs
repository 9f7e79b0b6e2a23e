/*
 * Turns one I/O command into a single SQL update through the connection given to SetConnection.
 * The command type picks the table. For detectors and analog inputs, the element also picks the
 * column. Each update adds application_id and id with the flag true, and the written column, set
 * to newValue, with false. Execute returns true once the update has been issued, and false when
 * the combination matches no case. It has no try block, so a null connection or a failing update
 * throws to the caller instead of giving false.
 */
using System;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    class CmdIo : ICmdIo
    {
        /// <summary>
        /// NonSerialized leaves the connection out of a serialized copy. The field stays null until
        /// SetConnection is called.
        /// </summary>
        [NonSerialized]
        private RtrdbConnection _con = null;

        #region ICmdIo Members

        public bool Execute(int applicationId, IoCommandIoType type, IoElement ioElement, int ioId, bool newValue)
        {
            CS3Trace trace = this.CS3Trace();
            // Digital outputs and inputs write the value column of appdo or appdi, and ioElement
            // is not read for them.
            if (type == IoCommandIoType.DigitalOutput)
            {
                SqlUpdateBuilder builder = new SqlUpdateBuilder("appdo");
                builder.AddValueField("application_id", applicationId, true);
                builder.AddValueField("id", ioId, true);
                builder.AddValueField("value", newValue, false);
                _con.ExecuteNonQuery(builder);
                trace.Info(x => "[Toggle] for GcDigitalOutput in CmdIo.cs, command executed: " + builder.ToString());
                return true;
            }
            else if (type == IoCommandIoType.DigitalInput)
            {
                SqlUpdateBuilder builder = new SqlUpdateBuilder("appdi");
                builder.AddValueField("application_id", applicationId, true);
                builder.AddValueField("id", ioId, true);
                builder.AddValueField("value", newValue, false);
                _con.ExecuteNonQuery(builder);
                trace.Info(x => "[Toggle] for GcDigitalInput in CmdIo.cs, command executed: " + builder.ToString());
                return true;
            }
            else if (type == IoCommandIoType.Detector)
            {
                // Detector elements map to columns of app_detector: force balance to dobalance,
                // ignite to manigwrite and bridge toggle to bridge_enable_write. Any other element
                // falls through to return false.
                if (ioElement == IoElement.DetectorForceBalance)
                {
                    SqlUpdateBuilder builder = new SqlUpdateBuilder("app_detector");
                    builder.AddValueField("application_id", applicationId, true);
                    builder.AddValueField("id", ioId, true);
                    builder.AddValueField("dobalance", newValue, false);
                    _con.ExecuteNonQuery(builder);
                    trace.Info(x => "[DetectorForceBalance] in CmdIo.cs, command executed: " + builder.ToString());
                    return true;
                }
                else if (ioElement == IoElement.DetectorIgnite)
                {
                    SqlUpdateBuilder builder = new SqlUpdateBuilder("app_detector");
                    builder.AddValueField("application_id", applicationId, true);
                    builder.AddValueField("id", ioId, true);
                    builder.AddValueField("manigwrite", newValue, false);
                    _con.ExecuteNonQuery(builder);
                    trace.Info(x => "[DetectorFlameIgnite] in CmdIo.cs, command executed: " + builder.ToString());
                    return true;
                }
                else if (ioElement == IoElement.DetectorBridgeToggle)
                {
                    SqlUpdateBuilder builder = new SqlUpdateBuilder("app_detector");
                    builder.AddValueField("application_id", applicationId, true);
                    builder.AddValueField("id", ioId, true);
                    builder.AddValueField("bridge_enable_write", newValue, false);
                    _con.ExecuteNonQuery(builder);
                    trace.Info(x => "[DetectorBridgeToggle] in CmdIo.cs, command executed: " + builder.ToString());
                    return true;
                }
            }
            else if (type == IoCommandIoType.AnalogInput)
            {
                // For analog inputs only RunManualAveraging is handled, and it writes the average
                // column of appai.
                if (ioElement == IoElement.RunManualAveraging)
                {
                    SqlUpdateBuilder builder = new SqlUpdateBuilder("appai");
                    builder.AddValueField("application_id", applicationId, true);
                    builder.AddValueField("id", ioId, true);
                    builder.AddValueField("average", newValue, false);
                    _con.ExecuteNonQuery(builder);
                    trace.Info(x => "[AppAiRunManualAveraging] in CmdIo.cs, command executed: " + builder.ToString());
                    return true;
                }
            }
            // This is reached for any type or element not matched above, and then nothing is sent
            // to the database.
            return false;
        }

        public void SetConnection(object connection)
        {
            // The as cast leaves _con null for any other type, and Execute then throws.
            _con = connection as RtrdbConnection;
        }

        public object GetConnection()
        {
            return _con;
        }

        #endregion
    }
}
