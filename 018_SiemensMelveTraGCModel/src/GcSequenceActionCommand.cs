/*
 * Carries one sequence action from the client to the server and runs it there through a
 * data-access command. Each static Execute method fills a new command with the action kind, the
 * analyzer's connection and implementation name, and the ids that action needs. It then passes the
 * command to DataPortal.Execute, which runs DataPortal_Execute. That method resolves an
 * ICmdSequenceAction for the implementation name and dispatches on the action kind. The CanExecute
 * methods let callers check an entry's state first; ExecuteSetAlways and ExecuteResume call them
 * themselves and return without sending when the check fails.
 */
using System;
using System.Collections.Generic;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// A command object to perform all GC sequence actions requested by the client.
    /// </summary>
    /// <remarks>
    /// Because sequence actions are executed by the server, a client has to pass all relevant information.
    /// </remarks>
    [Serializable()]
    internal class GcSequenceActionCommand : CommandBase
    {
        #region Command Type

        /// <summary>
        /// Selects which accessor method DataPortal_Execute calls; each factory sets exactly one of
        /// these values.
        /// </summary>
        private enum SequenceActionCommandType
        {
            SetActive,
            ToggleEnable,
            StreamStep,
            SetAlways,
            Resume,
            NewIndex
        }

        #endregion

        #region Members

        /// <summary>
        /// Connection object and implementation name taken from the analyzer. The connection is
        /// handed to the accessor, and the name picks which accessor type is created.
        /// </summary>
        private object _connection;
        private string _implementation;

        /// <summary>
        /// Ids and values copied from the client objects. Each action reads only the ones its
        /// factory fills; the rest keep their default of zero or false.
        /// </summary>
        private Int32 _applicationId;
        private Int32 _sequenceId;
        private Int32 _index;
        private Boolean _isCalibrate;
        private Boolean _newValue;
        private Int32 _newIndex;

        private SequenceActionCommandType _commandType;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GcSequenceActionCommand"/> class.
        /// </summary>
        /// <remarks>
        /// Called by static methods only.
        /// </remarks>
        private GcSequenceActionCommand()
        {
            /* Force use of factory methods. */
        }

        #endregion

        #region Static Factory Methods

        /// <summary>
        /// Needs only the application id; the sequence id and index stay zero.
        /// </summary>
        public static void ExecuteStreamStep(GcApplication application)
        {
            GcSequenceActionCommand cmd = new GcSequenceActionCommand();
            cmd._commandType = SequenceActionCommandType.StreamStep;
            cmd._connection = application.ParentAnalyzer.GetConnection();
            cmd._implementation = application.ParentAnalyzer.Implementation;
            cmd._applicationId = application.Id;

            cmd = DataPortal.Execute(cmd);
        }

        public static void ExecuteSetActive(GcSequence sequence)
        {
            GcSequenceActionCommand cmd = new GcSequenceActionCommand();
            cmd._commandType = SequenceActionCommandType.SetActive;
            cmd._connection = sequence.ParentAnalyzer.GetConnection();
            cmd._implementation = sequence.ParentAnalyzer.Implementation;
            cmd._applicationId = sequence.ParentApplication.Id;
            cmd._sequenceId = sequence.Id;
            // Calibration sequences set the extra flag passed to ExecuteSetActive; every other
            // sequence type sends false.
            if (sequence.Type == SequenceType.CalibrationSequence)  // Special command for calibrations
                cmd._isCalibrate = true;
            
            cmd = DataPortal.Execute(cmd);
        }

        public static Boolean CanExecuteSetAlways(GcSequenceEntry entry)
        {
            // Returns false when the state or its Enable value is missing, and otherwise returns
            // the Enable value itself, so only an enabled entry qualifies.
            if (entry.State == null)
                return false;

            if (entry.State.Enable == null)
                return false;

            return entry.State.Enable.GetValueOrDefault();
        }

        public static void ExecuteSetAlways(GcSequenceEntry entry)
        {
            GcSequenceActionCommand cmd = new GcSequenceActionCommand();
            // Nothing is sent when the entry cannot take this action, so calling it on a disabled
            // entry does nothing.
            if (!CanExecuteSetAlways(entry))
                return;

            cmd._commandType = SequenceActionCommandType.SetAlways;
            cmd._connection = entry.ParentAnalyzer.GetConnection();
            cmd._implementation = entry.ParentAnalyzer.Implementation;
            cmd._applicationId = entry.ParentApplication.Id;
            cmd._sequenceId = entry.SequenceId;
            cmd._index = entry.Index;

            cmd = DataPortal.Execute(cmd);
        }

        public static Boolean CanExecuteResume(GcSequenceEntry entry)
        {
            // True only when Interrupt has a value above zero; for example, Interrupt 0 gives
            // false and Interrupt 2 gives true.
            if (entry.State == null)
                return false;

            if (entry.State.Interrupt != null)
                return entry.State.Interrupt > 0;

            return false;
        }

        public static void ExecuteResume(GcSequenceEntry entry)
        {
            GcSequenceActionCommand cmd = new GcSequenceActionCommand();
            if (!CanExecuteResume(entry))
                return;

            cmd._commandType = SequenceActionCommandType.Resume;
            cmd._connection = entry.ParentAnalyzer.GetConnection();
            cmd._implementation = entry.ParentAnalyzer.Implementation;
            cmd._applicationId = entry.ParentApplication.Id;
            cmd._sequenceId = entry.SequenceId;
            cmd._index = entry.Index;

            cmd = DataPortal.Execute(cmd);
        }

        public static void ExecuteToggleEnable(GcSequenceEntryState entryState)
        {
            GcSequenceActionCommand cmd = new GcSequenceActionCommand();
            // The command works on the entry that owns this state object and reads its ids from
            // that entry.
            GcSequenceEntry entry = entryState.Parent;
            cmd._commandType = SequenceActionCommandType.ToggleEnable;
            cmd._connection = entry.ParentAnalyzer.GetConnection();
            cmd._implementation = entry.ParentAnalyzer.Implementation;
            cmd._applicationId = entry.ParentApplication.Id;
            cmd._sequenceId = entry.SequenceId;
            cmd._index = entry.Index;
            // Sends the opposite of the current Enable value and treats a missing value as false,
            // so an entry whose Enable is null or false is sent true.
            cmd._newValue = !entry.State.Enable.GetValueOrDefault();

            cmd = DataPortal.Execute(cmd);
        }

        /// <summary>
        /// origIndex is the entry's position before the move, while entry.Index already holds the
        /// new one; a move from 2 to 5 sends index 2 and new index 5.
        /// </summary>
        public static void ExecuteNewIndex(GcSequenceEntry entry, int origIndex)
        {
            GcSequenceActionCommand cmd = new GcSequenceActionCommand();
            cmd._commandType = SequenceActionCommandType.NewIndex;
            cmd._connection = entry.ParentAnalyzer.GetConnection();
            cmd._implementation = entry.ParentAnalyzer.Implementation;
            cmd._applicationId = entry.ParentApplication.Id;
            cmd._sequenceId = entry.SequenceId;
            cmd._index = origIndex;
            cmd._newIndex = entry.Index;

            cmd = DataPortal.Execute(cmd);
        }
        #endregion

        #region Server-side Execution

        /// <summary>
        /// Called by the server-side DataPortal to execute command.
        /// </summary>
        /// <remarks>
        /// Work is delegated to a Command class in the DA layer.
        /// </remarks>
        protected override void DataPortal_Execute()
        {
            // Runs on the server side of the data portal. With no connection, or when no accessor
            // can be created for the implementation name, the method returns without doing
            // anything.
            if (_connection != null)
            {
                ICmdSequenceAction accessor =
                    (ICmdSequenceAction)
                    Lookup.CreateObject(typeof(ICmdSequenceAction), _implementation);
                if (accessor != null)
                {
                    // The accessor receives the client's connection before any action runs on it.
                    accessor.SetConnection(_connection);

                    switch (_commandType)
                    {
                        case SequenceActionCommandType.SetActive:
                            accessor.ExecuteSetActive(_applicationId, _sequenceId, _isCalibrate);
                            break;
                        case SequenceActionCommandType.ToggleEnable:
                            accessor.ExecuteToggleEnable(_applicationId, _sequenceId, _index, _newValue);
                            break;
                        case SequenceActionCommandType.SetAlways:
                            accessor.ExecuteSetAlways(_applicationId, _sequenceId, _index);
                            break;
                        case SequenceActionCommandType.Resume:
                            accessor.ExecuteResume(_applicationId, _sequenceId, _index);
                            break;
                        case SequenceActionCommandType.StreamStep:
                            accessor.ExecuteStreamStep(_applicationId);
                            break;
                        case SequenceActionCommandType.NewIndex:
                            accessor.ExecuteNewIndex(_applicationId, _sequenceId, _index, _newIndex);
                            break;
                        // Any action value outside the six handled cases throws
                        // NotSupportedException back through the data portal.
                        default:
                            throw new NotSupportedException();
                    }
                }
            }
        }

        #endregion
    }
}
