/*
 * Sends one application command to the analyzer through the CSLA data portal and reports whether
 * it succeeded. Each public static entry point picks a command type and value. Execute then copies
 * the analyzer's connection, implementation name and application id into a fresh command object
 * before the portal runs it. DataPortal_Execute looks up the ICmdApplication for that
 * implementation and stores the accessor's answer in _result, which Execute reads back from the
 * returned command.
 */
namespace Siemens.MelveTra.GC.Model
{
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using System;
    using Csla;

    /// <summary>
    /// Command that sets an application's run mode, enabled or in-service flag on the analyzer, or
    /// clears its run state before the application is deleted.
    /// </summary>
    [Serializable]
    internal class GcApplicationCommand : CommandBase
    {
        /// <summary>
        /// These fields travel with the serialized command, so they must hold everything
        /// DataPortal_Execute needs; _result stays false unless an accessor runs.
        /// </summary>
        private object _connection;
        private string _implementation;
        private int _applicationId;
        private ApplicationCommandType _commandType;
        private object _newValue;
        private bool _result;

        private GcApplicationCommand()
        {
            // prevent direct creation
        }

        public static bool ExecuteSetRunHoldCommand(GcAnalyzer analyzer, GcApplication application, GcSetRunMode value)
        {
            return Execute(analyzer, application, ApplicationCommandType.RunHold, value);
        }

        public static bool ExecuteSetEnableCommand(GcAnalyzer analyzer, GcApplication application, bool value)
        {
            return Execute(analyzer, application, ApplicationCommandType.Enable, value);
        }

        public static bool ExecuteSetInServiceCommand(GcAnalyzer analyzer, GcApplication application, bool value)
        {
            return Execute(analyzer, application, ApplicationCommandType.InService, value);
        }

        public static bool ExecutePrepareDeleteCommand(GcAnalyzer analyzer, GcApplication application)
        {
            // PrepareDelete carries no value, so newValue is null.
            return Execute(analyzer, application, ApplicationCommandType.PrepareDelete, null);
        }

        private static bool Execute(GcAnalyzer analyzer, GcApplication application, ApplicationCommandType commandType, object newValue)
        {
            GcApplicationCommand command = new GcApplicationCommand();
            command._connection = analyzer.GetConnection();
            command._implementation = analyzer.Implementation;
            command._applicationId = application.Id;
            command._commandType = commandType;
            command._newValue = newValue;
            // The portal returns the executed command, which may be a different instance, so the
            // result is read from the returned object and not from the one built here.
            command = Csla.DataPortal.Execute<GcApplicationCommand>(command);
            return command._result;
        }

        protected override void DataPortal_Execute()
        {
            // With no connection or no accessor for the implementation, nothing is sent.
            if (_connection != null)
            {
                ICmdApplication accessor = (ICmdApplication)CommonUtilities.Lookup.CreateObject(typeof(ICmdApplication), _implementation);
                if (accessor != null)
                {
                    accessor.SetConnection(_connection);
                    _result = accessor.Execute(_applicationId, _commandType, _newValue);
                }
            }
        }
    }
}
