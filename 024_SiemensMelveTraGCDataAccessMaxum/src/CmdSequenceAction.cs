/*
 * Drives analyzer sequence control through one RtrdbConnection. Each public method builds an
 * UPDATE through SqlUpdateBuilder, a plain SQL UPDATE or a 'send' message to a table row, and runs
 * it on _con. Rows are addressed by application id and, for sequence entries, also by sequence id
 * and sqid index. SetConnection must be called first. Every ExecuteNonQuery failure is passed to
 * the trace's LogException and swallowed, so callers get no error signal. ExecuteStreamStep and
 * ExecuteSetActive share DoStreamStep to advance to the next stream.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;
using System.Globalization;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class CmdSequenceAction : ICmdSequenceAction
    {
        [NonSerialized]
        Siemens.MelveTra.GC.DbAccess.RtrdbConnection _con;

        #region ICmdSequenceAction Members
        public void ExecuteStreamStep (int applicationId)
        {
            DoStreamStep (applicationId);
        }

        /// <summary>
        /// Marks sequenceId as the application's active sequence, keyed on application_id; for a
        /// calibration run it also sets manualcalrun and then steps to the next stream.
        /// </summary>
        public void ExecuteSetActive (int applicationId, int sequenceId, bool isCalibrate)
        {
            CS3Trace t = OBJECT.CS3Trace(this);
            SqlUpdateBuilder updateBuilder = new SqlUpdateBuilder("application");
            updateBuilder.AddValueField("application_id", applicationId, true);
            updateBuilder.AddValueField("active_sequence", sequenceId, false);
            updateBuilder.AddValueField("active_app", applicationId, false);
            if (isCalibrate == true)
                updateBuilder.AddValueField("manualcalrun", true, false);

            try
            {
                _con.ExecuteNonQuery(updateBuilder);

            }
            catch (Exception ex)
            {
                t.LogException(ex);
            }

            // The stream step runs after the update attempt whatever its outcome, because any
            // exception was already swallowed above.
            if (isCalibrate == true)
                DoStreamStep (applicationId);
        }

        /// <summary>
        /// The AddValueField calls that pass true name the row (application_id, id, sqid), and only
        /// enable is written.
        /// </summary>
        public void ExecuteToggleEnable (int applicationId, int sequenceId, int index, bool newValue)
        {
            CS3Trace t = OBJECT.CS3Trace(this);

            SqlUpdateBuilder updateBuilder = new SqlUpdateBuilder("sequence_entry");
            updateBuilder.AddValueField("application_id", applicationId, true);
            updateBuilder.AddValueField("id", sequenceId, true);
            updateBuilder.AddValueField("sqid", index, true);
            updateBuilder.AddValueField("enable", newValue, false);

            try
            {
                _con.ExecuteNonQuery(updateBuilder);

            }
            catch (Exception ex)
            {
                t.LogException(ex);
            }
        }

        public void ExecuteSetAlways (int applicationId, int sequenceId, int index)
        {
            CS3Trace t = OBJECT.CS3Trace(this);
            // Values are formatted with the invariant culture so the numbers in the message do not
            // depend on the current culture.
            String sqlStr = String.Format(CultureInfo.InvariantCulture, "send 'setalways' to sequence_entry where application_id = {0} and id= {1} and sqid= {2}",
                                                        applicationId,
                                                        sequenceId,
                                                        index);
            try
            {
                _con.ExecuteNonQuery(sqlStr);
            }
            catch (Exception ex)
            {
                t.LogException(ex);
            }
        }

        public void ExecuteResume (int applicationId, int sequenceId, int index)
        {
            CS3Trace t = OBJECT.CS3Trace(this);
            String sqlStr = String.Format(CultureInfo.InvariantCulture, "send 'resume' to sequence_entry where application_id = {0} and id= {1} and sqid= {2}",
                                                        applicationId,
                                                        sequenceId,
                                                        index);
            try
            {
                _con.ExecuteNonQuery(sqlStr);
            }
            catch (Exception ex)
            {
                t.LogException(ex);
            }
        }

        /// <summary>
        /// Moves a sequence entry from sqid index to newIndex; for example, arguments 1, 3, 4 and 7
        /// give UPDATE sequence_entry SET sqid = 7 WHERE application_id = 1 AND id = 3 AND sqid =
        /// 4, because placeholder {3} is the new value and {2} the old one.
        /// </summary>
        public void ExecuteNewIndex(int applicationId, int sequenceId, int index, int newIndex)
        {
            CS3Trace t = OBJECT.CS3Trace(this);

            String sqlStr = String.Format(CultureInfo.InvariantCulture, "UPDATE sequence_entry SET sqid = {3} WHERE application_id = {0} AND id = {1} AND sqid = {2}",
                                            applicationId,
                                            sequenceId,
                                            index,
                                            newIndex);

            try
            {
                _con.ExecuteNonQuery(sqlStr);
            }
            catch (Exception ex)
            {
                t.LogException(ex);
            }
        }

        #endregion

        /// <summary>
        /// Sends 'next_stream' to the application row; it is shared by ExecuteStreamStep and the
        /// calibration path of ExecuteSetActive.
        /// </summary>
        private void DoStreamStep(int applicationId)
        {
            CS3Trace t = OBJECT.CS3Trace(this);
            String sqlStr = String.Format(CultureInfo.InvariantCulture, "send 'next_stream' to application where application_id = {0}", applicationId);
            try
            {
                _con.ExecuteNonQuery(sqlStr);
            }
            catch (Exception ex)
            {
                t.LogException(ex);
            }
        }

        #region ICommand Members

        public void SetConnection (object connection)
        {
            _con = connection as RtrdbConnection;
        }

        public object GetConnection ()
        {
            return _con;
        }

        #endregion
    }
}
