using System;
using System.Text;

using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

using HsType = Siemens.MelveTra.GC.PresentationLogic.UserControls.SystemHardwareIoTypeEnum;
using IoType = Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoType;

using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// The SystemHardwareIoData class is a data structure that contains the
    /// data of a System Hardware IO 
    /// </summary>
    public class SystemHardwareIoData
    {
        private string _hardwareId = "";
        private SystemHardwareIoTypeEnum _type;
        private string _moduleId = "";
        private int _remoteUnitId;
        private int _loop;
        private int _unit;
        private int _slot;
        private int _channel;

        /// <summary>
        /// A hostsettings IO type. See type definition for default value and allowed values.
        /// </summary>
        public SystemHardwareIoTypeEnum Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Owning entity's id OR the address (ID) of the object. See HostSettings model and Prof model
        /// </summary>
        public string HardwareId
        {
            get { return _hardwareId; }
            set { _hardwareId = value; }
        }

        /// <summary>
        /// Owning GC unit's unit_id.
        /// </summary>
        public int RemoteUnitId
        {
            get { return _remoteUnitId; }
            set { _remoteUnitId = value; }
        }

        /// <summary>
        /// Loop number: 1 or 2.
        /// </summary>
        public int Loop
        {
            get { return _loop; }
            set { _loop = value; }
        }

        /// <summary>
        /// Unit number: 1 .. 4.
        /// </summary>
        public int Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// Slot number: 1 .. number of slots.
        /// </summary>
        public int Slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        /// <summary>
        /// Channel number: 1 .. 8.
        /// </summary>
        public int Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        public string ModuleId
        {
            get { return _moduleId; }
            set { _moduleId = value; }
        }

        /// <summary>
        /// This function takes the data of the Host Setting Ios data entered by the user
        /// in the GUI and assigns it in a data structure having all the values that need to be saved in the
        /// Host Setting. The resulting data is an optimized form of the data entered  by the user.
        /// </summary>
        /// <param name="inData">This is the data of the Host Setting Ios data that was entered
        /// by the user in the UI.
        /// </param>
        /// <param name="returnData">This is the same data as mentioned above just having data
        /// in an optimized way</param>
        /// <param name="remAnalyzerList">List of Remote Analyzers.</param>
        public static void PrepareForSavingIoData(SystemHardwareIoData inData,
            SystemHardwareIoSpecialData returnData,
            GcRemoteAnalyzerList remAnalyzerList)
        {
            // Remote types are handled here before the main switch. The main switch does not touch
            // HardwareId for remote types, so the composite id built here is what gets saved. For
            // example, RemoteUnitId 3 and HardwareId "A7" give HardwareId "3-A7", and RemHwId
            // keeps "A7".
            switch (inData.Type)
            {
                // Remote
                case SystemHardwareIoTypeEnum.RemoteSne:
                case SystemHardwareIoTypeEnum.RemoteCan:
                case SystemHardwareIoTypeEnum.RemoteDummy:
                    returnData.RemHwId = inData.HardwareId;
                    returnData.HardwareId = string.Format("{0}-{1}", inData.RemoteUnitId.ToString(), inData.HardwareId);
                    // RemId is cleared first so that it stays null unless a remote analyzer with a
                    // matching Id is found below. remAnalyzerList must not be null for remote
                    // types, or the foreach throws.
                    returnData.RemId = null;
                    foreach (GcRemoteAnalyzer remAnl in remAnalyzerList)
                    {
                        if (remAnl.Id == inData.RemoteUnitId)
                        {
                            returnData.RemId = inData.RemoteUnitId;
                            break;
                        }
                    }
                    break;
            }
            // returnData is filled in place and is not reset. Any field that a case below leaves
            // out keeps whatever value returnData already had.
            switch (inData.Type)
            {
                // Only ADH carries the Loop, Unit, Slot and Channel addressing.
                case SystemHardwareIoTypeEnum.AdhOptichrom:
                    returnData.Type = IoType.AdhOptichrom;
                    returnData.HardwareId = inData.HardwareId;
                    returnData.Loop = inData.Loop;
                    returnData.Slot = inData.Slot;
                    returnData.Unit = inData.Unit;
                    returnData.Channel = inData.Channel;
                    break;

                // Only the type is set here. HardwareId and RemHwId come from the remote block
                // above.
                case SystemHardwareIoTypeEnum.RemoteCan:
                    returnData.Type = IoType.RemoteSneOrCan;
                    break;

                // Remote SNE keeps the composite HardwareId from above and adds the module and
                // channel. Loop, Unit and Slot are not copied.
                case SystemHardwareIoTypeEnum.RemoteSne:
                    returnData.Type = IoType.RemoteSneOrCan;
                    returnData.ModuleId = inData.ModuleId;
                    returnData.Channel = inData.Channel;
                    break;

                case SystemHardwareIoTypeEnum.LocalSne:
                    returnData.Type = IoType.LocalSne;
                    returnData.HardwareId = inData.HardwareId;
                    returnData.ModuleId = inData.ModuleId;
                    returnData.Channel = inData.Channel;
                    break;

                case SystemHardwareIoTypeEnum.LocalCan:
                    returnData.Type = IoType.LocalCan;
                    returnData.HardwareId = inData.HardwareId;
                    break;

                case SystemHardwareIoTypeEnum.LocalDummy:
                    returnData.Type = IoType.Dummy;
                    returnData.HardwareId = inData.HardwareId;
                    break;

                case SystemHardwareIoTypeEnum.RemoteDummy:
                    returnData.Type = IoType.Dummy;
                    break;
            }
        }

        /// <summary>
        /// Converts this object to a readable string.
        /// </summary>
        /// <returns>Readable string.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Any exception while formatting is swallowed. The text appended up to that point is
            // still returned.
            try
            {
                sb.AppendFormat("{0}: ", this.GetType().Name);
                sb.AppendFormat("Type='{0}', ", _type.ToString());
                sb.AppendFormat("HardwareId='{0}', ", _hardwareId.ToString());
                sb.AppendFormat("RemoteUnitId='{0}', ", _remoteUnitId.ToString());
                sb.AppendFormat("Loop='{0}', ", _loop.ToString());
                sb.AppendFormat("Unit='{0}', ", _unit.ToString());
                sb.AppendFormat("Slot='{0}', ", _slot.ToString());
                sb.AppendFormat("Channel='{0}', ", _channel.ToString());
            }
            catch { }
            return sb.ToString();
        }
    
    }

    /// <summary>
    /// The SystemHardwareIoSpecialData class is a data structure to contain the
    /// data of a System Hardware IO 
    /// </summary>
    public class SystemHardwareIoSpecialData
    {
        // class for special interpreted values. Used to carry paramters between datagrid and model.
        public IoType Type;
        public string HardwareId = String.Empty;
        public string ModuleId = String.Empty;
        public int RemoteUnitId;
        public int Loop;
        public int Unit;
        public int Slot;
        public int Channel;
        /// <summary>
        /// PrepareForSavingIoData never assigns this field, so it stays Undefined unless another
        /// caller sets it.
        /// </summary>
        public HardwareSubmoduleType SubmoduleType = HardwareSubmoduleType.Undefined;
        /// <summary>
        /// For remote types this holds the hardware id as the user entered it. HardwareId holds the
        /// "unit-hardware" composite.
        /// </summary>
        public string RemHwId = String.Empty;
        /// <summary>
        /// This is null unless the type is remote and the entered RemoteUnitId matches an analyzer
        /// in the remote analyzer list.
        /// </summary>
        public Nullable<int> RemId = null;
    }
}
