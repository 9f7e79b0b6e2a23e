/*
 * Runs a stream-method command of a chosen type for one application, stream and method id through
 * the CSLA data portal. Execute copies the analyzer's connection and implementation and the three
 * ids from the GcStreamMethod into private fields. DataPortal.Execute then calls
 * DataPortal_Execute, which creates an ICmdStreamMethod for that implementation, hands it the
 * connection and passes it the ids and the command type.
 */
using System;

using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcStreamMethodCommand : CommandBase
    {
        #region Csla Properties and Types
        private object _connection;
        private string _implementation;
        private int _applicationId;
        private int _streamId;
        private int _methodId;
        private StreamMethodCommandType _type;
        #endregion

        #region Model Properties
        #endregion

        #region Administration & Management
        private GcStreamMethodCommand()
        {
        }
        #endregion

        #region Data Access
        public static bool Execute(GcAnalyzer analyzer, GcStreamMethod sm, StreamMethodCommandType commandType)
        {
            var cmd = new GcStreamMethodCommand();

            cmd._connection = analyzer.GetConnection();
            cmd._implementation = analyzer.Implementation;
            cmd._applicationId = sm.ApplicationId;
            cmd._streamId = sm.StreamId;
            cmd._methodId = sm.MethodId;
            cmd._type = commandType;
            // The class is Serializable, so these fields carry everything DataPortal_Execute
            // needs; true is returned once this call has come back.
            cmd = DataPortal.Execute(cmd);

            return true;
        }
        protected override void DataPortal_Execute()
        {
            // A null connection or a null result from the lookup skips the command without an
            // error, and Execute still returns true.
            if (this._connection != null)
            {
                var c = (ICmdStreamMethod)Lookup.CreateObject(typeof(ICmdStreamMethod), this._implementation);

                if (c != null)
                {
                    c.SetConnection(this._connection);
                    c.Execute(this._applicationId, this._streamId, this._methodId, this._type);
                }
            }
        }

        #endregion
    }
}
