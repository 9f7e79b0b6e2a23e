/*
 * Sends a single I/O write to the analyzer through the CSLA data portal. Each Execute overload
 * copies the connection, the implementation key, the application id and the element id from an
 * analyzer and one kind of I/O element into a new command. It then tags the command with the I/O
 * type and element and runs it. DataPortal_Execute creates the ICmdIo for that implementation and
 * forwards the values. The digital overloads always write the Value element; the analog input and
 * detector overloads take the element from the caller.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    internal class GcIoCommand : CommandBase
    {
        /// <summary>
        /// Taken from the analyzer; when it is null, DataPortal_Execute does nothing.
        /// </summary>
        private object _connection;
        /// <summary>
        /// Key that Lookup uses to choose the ICmdIo implementation.
        /// </summary>
        private string _implementation;
        private int _applicationId;
        private int _deviceId;
        private IoCommandIoType _ioType;
        private IoElement _ioElement;
        private Boolean _newValue;

        /// <summary>
        /// Private, so commands are created only through the static Execute overloads.
        /// </summary>
        private GcIoCommand()
        { }

        public static Boolean Execute(GcAnalyzer analyzer, GcDigitalInput digitalInput, Boolean newValue)
        {
            var cmd = new GcIoCommand();
            cmd._connection = analyzer.GetConnection();
            cmd._implementation = analyzer.Implementation;
            cmd._applicationId = digitalInput.ParentApplication.Id;
            cmd._deviceId = digitalInput.Id;
            cmd._ioType = IoCommandIoType.DigitalInput;
            cmd._ioElement = IoElement.Value;
            cmd._newValue = newValue;
            // Returns true once the data portal call returns; there is no try/catch here, so any
            // exception it throws reaches the caller.
            cmd = DataPortal.Execute<GcIoCommand>(cmd);
            return true;
        }

        public static Boolean Execute(GcAnalyzer analyzer, GcDigitalOutput digitalOutput, Boolean newValue)
        {
            var cmd = new GcIoCommand();
            cmd._connection = analyzer.GetConnection();
            cmd._implementation = analyzer.Implementation;
            cmd._applicationId = digitalOutput.ParentApplication.Id;
            cmd._deviceId = digitalOutput.Id;
            cmd._ioType = IoCommandIoType.DigitalOutput;
            cmd._ioElement = IoElement.Value;
            cmd._newValue = newValue;
            // Same flow as the digital input overload, differing only in the I/O type.
            cmd = DataPortal.Execute<GcIoCommand>(cmd);
            return true;
        }

        public static Boolean Execute(GcAnalyzer analyzer, GcAnalogInput analogInput, Boolean newValue, IoElement ioElement)
        {
            var cmd = new GcIoCommand();
            cmd._connection = analyzer.GetConnection();
            cmd._implementation = analyzer.Implementation;
            cmd._applicationId = analogInput.ParentApplication.Id;
            cmd._deviceId = analogInput.Id;
            cmd._ioType = IoCommandIoType.AnalogInput;
            cmd._ioElement = ioElement;
            cmd._newValue = newValue;
            // The caller chooses which element of the analog input the new value applies to.
            cmd = DataPortal.Execute<GcIoCommand>(cmd);
            return true;
        }

        public static Boolean Execute(GcAnalyzer analyzer, GcDetector detector, Boolean newValue, IoElement ioElement)
        {
            var cmd = new GcIoCommand();
            cmd._connection = analyzer.GetConnection();
            cmd._implementation = analyzer.Implementation;
            cmd._applicationId = detector.ParentApplication.Id;
            cmd._deviceId = detector.Id;
            cmd._ioType = IoCommandIoType.Detector;
            cmd._ioElement = ioElement;
            cmd._newValue = newValue;
            // The detector id and the caller's element are passed through unchanged.
            cmd = DataPortal.Execute<GcIoCommand>(cmd);
            return true;
        }


        protected override void DataPortal_Execute()
        {
            // With no connection the command is a no-op, and Execute still returns true.
            if (_connection != null)
            {
                ICmdIo icmd = (ICmdIo)Lookup.CreateObject(typeof(ICmdIo), _implementation);
                // A null lookup result also skips the call without an error.
                if (icmd != null)
                {
                    icmd.SetConnection(_connection);
                    // The argument order here is application, I/O type, element, device id and
                    // then the value.
                    icmd.Execute(_applicationId, _ioType, _ioElement, _deviceId, _newValue);
                }
            }
        }
    }
}
