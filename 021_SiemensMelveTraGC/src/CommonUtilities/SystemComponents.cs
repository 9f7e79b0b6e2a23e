/*
 * Enumerations that name hardware for the analyzer: module positions, module types, submodule
 * types, I/O-extender and MicroSAM slots, and channel types. They hold no logic. Some enums give
 * every member an explicit number, while others (HardwareModule, and most of
 * HardwareModuleIoExtender and HardwareModuleMicroSam) number by declaration order. Inserting or
 * reordering members in the order-numbered enums changes the values of every member after that
 * point.
 */
using System;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public enum HardwareModule
    {
        /// <summary>
        /// Members are numbered implicitly from Nothing = 0 upward, so LeftOven and RightOven take
        /// the two highest values and a member inserted before them renumbers them.
        /// </summary>
        Nothing,
        LeftDetector,
        CenterDetector,
        RightDetector,
        EPC1,
        EPC2,
        EPC3,
        EPC4,
        LeftSVCM,
        RightSVCM,
        UpperRightSVCM,
        CanConnector,
        CardInSlot1,
        CardInSlot3,
        CardInSlot4,
        PecmPco,
        BaseHardware,
        BaseHardwareMicroSAM,
        BaseHardwareNAU,
        IOCage,
        // The ovens of a standalone modular oven, drawn on its own layer picture.
        LeftOven,
        RightOven
    }

    public enum HardwareModuleType
    {
        /// <summary>
        /// Values are explicit and not contiguous, so no arithmetic over the range is valid.
        /// </summary>
        Undefined = -1,
        Host_CAN = 0,
        SVCM = 1,
        EPC = 2,
        PECM_PCO = 3,
        DPM = 4,
        SNE = 5,
        SIB = 6,
        CIM = 7,
        MAC_IOC = 63,
        SAM = 64,
        Advance = 96,
        Advance_IO = 128,
        Quantra = 192
    }

    public enum HardwareSubmoduleType
    {
        /// <summary>
        /// Values are explicit, including negative ones such as Dummy = -20 and CAN = -10, and are
        /// listed out of numeric order; lookups must go by value.
        /// </summary>
        Undefined = -1,
        Generic = 0,
        Dummy = -20,
        SolenoidController = 1001,
        PressureController = 2002,
        PowerEntryController = 3003,
        TemperatureController = 4004,
        FID = 4005,
        TCD = 4006,
        FIL = 4009,
        FPD = 4010,
        UNIVController = 4011,
        I2CCanBridge = 6001,
        MicroSam_HMI_LED_DO = -30,
        CAN = -10,

        //Advance
        Unassigned56 = 56000,
        Unassigned57 = 57000,
        Unassigned58 = 58000,
        Unassigned59 = 59000,
        Unassigned60 = 60000,
        SwagelokPressure = 61002,
        SwagelokVCM = 61001,
        CircorDMTFlow = 62001,

        //Advance IO

        SiemensADIO = 63001,
        SiemensAIO = 63002,
        SiemensDIO = 63003,
        SiemensIOExtender = 63000,

        Presscontroller = 64066,
        SAMDigitalIO = 64068,
        SAMTCDController = 64065,
        SAMTempController = 64064,
        Valvecontroller = 64067,

        MMIController = 64069,
        CIM_IO = -40,
        MonitorIO = 5008,

        On_BoardIO = 5007,

        FIDCard = 128147,
        DICard = 128149,
        DOCard = 128146,
        AOCard = 128129,
        IsolatedAOCard = 128148,
        AICard = 128151,
        DetectorInterfaceBoard = 128150,

        Configured = 128255,

        AdvAdTempController = 128033,
        Adapter = 128160,
        TC3 = 128155,
        TC4 = 128156,

        /// <summary>
        /// Members after this one have no explicit value and count up from it, so AnalogInput is
        /// 192193 and BarcodeScanner is 192203. Any explicit member added after HardwareStatus
        /// would change them.
        /// </summary>
        HardwareStatus = 192192,

        // Named by 028's controller-related set; their codes are not known here, so no hardware id
        // decodes to them.
        AnalogInput, DigitalInput, DigitalOutput, DigitalNegInput, DigitalNegOutput, AnalogProbeMulti,
        SerialPortDevice, SerialPortInput, SerialPortOutput, SampleSystem, BarcodeScanner
    }

    public enum HardwareModuleIoExtender
    {
        /// <summary>
        /// Only Nothing is explicit; the rest count up from it, 1 through 16, in declaration order.
        /// </summary>
        Nothing = 0 ,
        AI1_1_17 ,
        AI2_1_18 ,
        AI1_1_19 ,
        AI2_1_20 ,
        AO1_2_17 ,
        AO2_2_18 ,
        AO3_2_19 ,
        AO4_2_20 ,
        DI1_3_1 ,
        DI2_3_2 ,
        DI3_3_3 ,
        DI4_3_4 ,
        DO1_4_1 ,
        DO2_4_2 ,
        DO3_4_3 ,
        DO4_4_4 ,
    }

    public enum HardwareModuleMicroSam
    {
        /// <summary>
        /// Only Nothing is explicit; the rest count up from it, 1 through 13, in declaration order.
        /// </summary>
        Nothing = 0 ,
        DetectorTcd1,
        DetectorTcd2,
        DetectorTcd3,
        DetectorTcd4,
        PressureControllerEpc1,
        PressureControllerEpc2,
        PressureControllerEpc3,
        PressureControllerEpc4,
        ValveMv1,
        ValveMv2,
        ValveMv3,
        ValveMv4,
        ValveMv5,
    }

    public enum HardwareChannelType
    {
        /// <summary>
        /// Values are explicit. AIx to DOx, 33 to 36, follow the same order as AI to DO, 1 to 4.
        /// </summary>
        Undefined = -1,
        undefined_0 = 0,
        AI = 1,
        AO = 2,
        DI = 3,
        DO = 4,
        EEPROM = 5,
        TemperatureChannel = 6,
        Detector = 7,
        PressureController = 8,
        undefined_32 = 32,
        AIx = 33,
        AOx = 34,
        DIx = 35,
        DOx = 36
    }
}
