using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Interfaces defines the commands to change a sequence
    /// </summary>
    public interface ICmdSequenceAction
    {
        /// <summary>
        /// Step forward in the sequence
        /// </summary>
        void ExecuteStreamStep(int applicationId);

        /// <summary>
        /// Activate the sequence
        /// </summary>
        void ExecuteSetActive(int applicationId, int sequenceId, bool isCalibrate);

        /// <summary>
        /// Toggles the execution state of a sequence entry
        /// </summary>
        void ExecuteToggleEnable(int applicationId, int sequenceId, int index, bool newValue);

        /// <summary>
        /// Executes the set always.
        /// </summary>
        /// <param name="_index">The index.</param>
        void ExecuteSetAlways(int _applicationId, int _sequenceId, int _index);

        /// <summary>
        /// Executes the resume.
        /// </summary>
        /// <param name="_index">The index.</param>
        void ExecuteResume(int _applicationId, int _sequenceId, int _index);

        /// <summary>
        /// Executes the new index of a sequence element.
        /// </summary>
        /// <param name="_index">The index.</param>
        /// <param name="_newIndex">The new index.</param>
        void ExecuteNewIndex(int _applicationId, int _sequenceId, int _index, int _newIndex);

        /// <summary>
        /// The connection object is untyped, so implementations cast it to their own connection
        /// type.
        /// </summary>
        void SetConnection(object connection);
        object GetConnection();
    }
}
