/*
 * Runs a pre-delete step for one stream through the CSLA data portal. ExecutePreDeleteCommand
 * copies the parent analyzer's connection and implementation name, plus the application and stream
 * ids, into a new command. DataPortal_Execute then passes them to an ICmdStream accessor created
 * from that implementation name.
 */
namespace Siemens.MelveTra.GC.Model
{
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using System;
    using Csla;

    [Serializable]
    internal class GcStreamCommand : CommandBase
    {
        private object _connection;
        private string _implementation;
        private int _applicationId;
        private int _streamId;

        private GcStreamCommand()
        { 
            // prevent direct creation 
        }

        public static bool ExecutePreDeleteCommand(GcStream stream)
        {
            GcStreamCommand command = new GcStreamCommand();
            command._connection = stream.ParentAnalyzer.GetConnection();
            command._implementation = stream.ParentAnalyzer.Implementation;
            command._applicationId = stream.ParentApplication.Id;
            command._streamId = stream.Id;
            // Execute runs DataPortal_Execute and returns the command object. The method returns
            // true whenever this call completes without throwing, whether or not an accessor
            // actually ran.
            command = Csla.DataPortal.Execute<GcStreamCommand>(command);
            return true;
        }

        protected override void DataPortal_Execute()
        {
            // With no connection, or no accessor found for the implementation name, the command
            // does nothing and reports no error.
            if (_connection != null)
            { 
                ICmdStream accessor = (ICmdStream)CommonUtilities.Lookup.CreateObject(typeof(ICmdStream), _implementation);
                if (accessor != null)
                {
                    // The connection is handed over before Execute so that the accessor works
                    // against the analyzer's connection.
                    accessor.SetConnection(_connection);
                    accessor.Execute(_applicationId, _streamId, StreamCommandType.PreDeleteStream);
                }
            }
        }

    }
}
