/*
 * Declares four enumerations: numbered error codes, a combinable flag set of file kinds, device
 * variants and connection kinds. Each enum has a member with value zero meaning no error, nothing
 * selected or none, so a default-initialized variable reads as that state.
 */
using System;
using System.IO.Ports;

namespace Siemens.MelveTra.GC.Upgrade
{
    /// <summary>
    /// Members after eErrNoError take consecutive values from 1 upward, so inserting one in the
    /// middle renumbers every later code, eErrUnknown included.
    /// </summary>
    enum eErrMsg
    {
        eErrNoError = 0,
        eErrConnectFailed,
        eErrLogonFailed,
        eErrLogonBackupFailed,
        eErrDbConversionOrRead,
        eErrDbRestoreFailed,
        eErrRestoreProcedureFailed,
        eErrDbSaveToFlash,
        eErrDbBackupFailed,
        eErrDbValidationFailed,
        eErrDbOpenFailed,
        eErrBackupProcedureFailed,
        eErrPrepareTransferFailed,
        eErrTransferFailed,
        eErrUpdateRegFailed,
        eErrSoftwareProcedureFailed,
        eErrSoftwareUpgradeTimeout,
        eErrUnknownDeviceorNotSupported,
        eErrWaitForDatabaseFailed,
        eErrHandleDbBackupFailed,
        eErrHandleDbTransferFailed,
        eErrHandleOSTransferFailed,
        eErrHandleSNETransferFailed,
        eErrHandleCIMOSTransferFailed,
        eErrHandleSNEUpgradeIsNotinSameSubnet,
        eErrHandleSNEUpgradeStartTFTPServerFailed,
        eErrHandleSNEUpgradeRouteFailed,
        eErrFtpActiveModeFails,
        eErrReadSystemInfoXmlCorrupted,
        eErrUnknown
    };

    /// <summary>
    /// Each member is a single bit, so selections combine with bitwise OR, for example fDbBcl |
    /// fDbDat equals 6, and are tested with a bitwise AND.
    /// </summary>
    [Flags]
    internal enum fFileSelection
    {
        fNoFileSelection = 0,
        fDbComponents = 1,
        fDbBcl = 2,
        fDbDat = 4,
        fOSComponents = 8,
        fSysBtld = 16,
        fSysOS = 32,
        fSNEComponents = 64,  
        fSNEOS = 128,
        fSNEApp = 256,
        fDmDat = 512,
        fPolyCfg = 1024,
        fBmpPbm = 2048,
        fSamApp = 4096,
        fCIMDbComponents = 8192,
        fCIMDbDat = 16384,
        fCIMDbBcl = 32768,
        fCIMOSComponents = 65536,
        fCIMSysBtld = 131072,
        fCIMSysOS = 524288,
        fSRAMDb = 1048576
    };

    /// <summary>
    /// Every value is written out, so reordering these members leaves each number unchanged.
    /// </summary>
    enum eDeviceType
    {
        eNoDevice = 0,
        eMaxumCompact = 1,
        eMaxumSRAM = 2,
        eMaxumCACSIB = 3,
        eSam = 4,
        eSam3 = 5,
        eMaxumCIMFull = 6,
        eMaxumEmSNECIM = 7,
        eMaxumCACSIBCIM = 8,
        eMaxumCompactCIM = 9,
        eMaxumSRAMCIM = 10,
        eMaxumSIB3 = 11,
        eMaxumEmSNESIB3 = 12,
        eMaxumSIB3CIM = 13,
        eMaxumEmSNESIB3CIM = 14
    };

    enum eConnectionType
    {
        eNoConnectionType = 0,
        eFtp = 1,
        eMaxup = 2
    };
}
