using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using System.IO;
using System.Windows;
using System.Text.RegularExpressions;

namespace Siemens.MelveTra.GC.Upgrade
{
    /// <summary>
    /// handles all file- and path-operations in run-folder
    /// </summary>
    class FolderManager            
    {
        #region Filenames & collections
        // file constants
        private const string   Filedbadat = "dba.dat";
        private const string   Filedbdat = "db.dat";
        private const string   Filedbabcl = "dba.bcl";
        private const string   Filedbbcl = "db.bcl";
        private const string   Filepolyacfg = "polya.cfg";
        private const string   Filepolycfg = "poly.cfg";
        private const string   Filesamapp = "SamApplications.cfg";
        private const string   Fileadhmax = "ADHMaxumD.dll";
        private const string   Filealgce = "AlgCE.dll";
        private const string   Filealgserver = "AlgServer.dll";
        private const string   Filealgserverps = "AlgServerPS.dll";
        private const string   Fileezchrom = "EZChromBin.dll";
        private const string   Filesmooth = "Smooth.dll";
        private const string   Filedbpoly = "DbPolyhedra.dll";
        private const string   Filembrun = "MBRun.exe";
        private const string   Filembstop = "MBStop.exe";
        private const string   Filembinter = "MBInterp.dll";
        private const string   Filembserver = "MBServer.dll";
        private const string   Filembserverps = "MBServerPS.dll";
        private const string   Filemblaunch = "MBLaunch.exe";
        private const string   Filepolysh4 = "polysh4.cfg";
        private const string   Filepolysh4sib = "polysh4_SIB.cfg";
        private const string   Filepolysh4cim = "polysh4_CIM.cfg";
        private const string   Filepolysh4cimui = "polysh4_CIMUI.cfg";
        private const string   Filecacsh4bin = "cacsh4.bin";
        private const string   Filebootloader = "Bootloader.s3";
        private const string   Filearbitrator = "Arbitrator.s3";
        private const string   Filecacfpga = "CAC_FPGA.s3";
        private const string   Filebootloaderbmp = "BootloaderWithBitmap.s3";
        private const string   Filecimfpga = "CIM_FPGA.s3";
        private const string   Filebootloaderqs = "bootload.qs";
        private const string   Fileappqs = "app.qs";
        private const string   Filedmdat = "dm.dat";
        private const string   Filestipplepbm = "stipple.pbm";
        private const string   Filezoompbm = "zoom.pbm";
        private const string   Filelogopbm = "logo.pbm";
        private const string   Filepshabs = "psh.abs";
        private const string   Fileglobalabs = "global.abs";
        private const string   Fileosabs = "os.abs";
        private const string   Filertrdbabs = "rtrdb.abs";
        private const string   Filedmabs = "dm.abs";
        private const string   Filevbabs = "vb.abs";
        private const string   Filebiosabs = "bios.abs";
        private const string   Filepolycfcfg = "polycf.cfg";
        private const string   Filesysostar = "sysos.tar";
        private const string   Filepolycfcimcfg = "polycf_CIMUI.cfg";
        private const string   Filepolycimcfg = "poly_CIMUI.cfg";
        
        // System
        private string       _installpath;        // installation path
        private string       _upgradefolder;      // selected Upgrade directory (path from UI is ignored)
        private string       _upgradepath;        // /upgrade sub-directory
        private string       _upgradepathmanual;  // upgrade folder selected via manual ftp

        // lists of pathnames
        public List<string> AllUpgradePaths;
        public List<string> AllUpgradeFolders;
        private List<FtpFileListItem> FtpFileList = new List<FtpFileListItem>();
        public string UpgradePathCIMUI = string.Empty;

        // output for Versions
        public string VerInfoLabel;
        public string VerInfoSchema;
        public string VerInfoScript;
        public string VerInfoScriptSAM;
        public string VerInfoDisplay;
        public string VerInfoDbText;
        public string VerInfoSNEOS;
        public string VerInfoSNEApp;
        public string VerInfoSysconOS;
        public string VerInfoSysconBios;
        public string VerInfoCacSh4OS;
        public string VerInfoCacSh4Arb;
        public string VerInfoCacSh4Btld;
        public string VerInfoCacSh4Fpga;
        public string VerInfoSRAMFormat;
        public string VerInfoOthersText;
        public string VerInfoAppSAM;

        // handling collections
        public List<string> SamXFileList;
        public List<string> SamFileList;
        public List<string> Sam3FileList;
        public List<string> MaxumCacSibDBFileList;
        public List<string> MaxumCacSibOSFileList;
        public List<string> MaxumCacSibSNEFileList;
        public List<string> MaxumCIMFullDBFileList;
        public List<string> MaxumCIMFullOSFileList;
        public List<string> MaxumCIMUIDBFileList;
        public List<string> MaxumCIMUIOSFileList;
        public List<string> MaxumCIMUISNEFileList;
        public List<string> MaxumEmSNESIB3DBFileList;
        public List<string> MaxumEmSNESIB3OSFileList;
        public List<string> MaxumSRAMDBFileList;
        public List<string> MaxumSRAMOSFileList;
        public List<string> MaxumSRAMSNEFileList;
        public List<string> MaxumCompactDBFileList;
        public List<string> MaxumCompactOSFileList;
        public List<string> MaxumCompactSNEFileList;
        public List<string> MaxumCompactFlashFileList;
        public List<string> MaxumCompactCIMDBFileList;
        public List<string> MaxumSRAMCIMDBFileList;
        #endregion Filenames & collections

        public List<FtpFileListItem> FtpList { get { return FtpFileList; } }
        public string Installpath { get { return _installpath; } }
        public string Upgradefolder { get { return _upgradefolder; } }
        public string Upgradepath { get { return _upgradepath; } }
        public string Upgradepathmanual { get { return _upgradepathmanual; } set { _upgradepathmanual = value; } }
        
        public FolderManager()
            // all methods related to file names and lists used for passive files to transfer
        {
            // Setup local lists for files belonging together according to device type to handle
            SetupMaxumCacSibLocalFileList();
            SetupMaxumCacSibOSLocalFileList();
            SetupMaxumCacSibSNELocalFileList();
            SetupMaxumCIMFullLocalFileList();
            SetupMaxumCIMFullOSLocalFileList();
            SetupMaxumCIMUILocalFileList();
            SetupMaxumCIMUIOSLocalFileList();
            SetupMaxumCIMUISNELocalFileList();
            SetupMaxumCompactLocalFileList();
            SetupMaxumCompactOSLocalFileList();
            SetupMaxumCompactSNEFileList();
            SetupMaxumCompactFlashFileList();
            SetupMaxumCompactCIMLocalFileList();
            SetupMaxumSRAMLocalFileList();
            SetupMaxumSRAMOSLocalFileList();
            SetupMaxumSRAMSNELocalFileList();
            SetupMaxumSRAMCIMLocalFileList();
            SetupSamXDbLocalFileList();
            SetupSamLocalFileList();
            SetupSam3LocalFileList();
            SetupMaxumEmSNESIB3LocalFileList();
            SetupMaxumEmSNESIB3OSLocalFileList();
            
            // The scan also sets _installpath, which the Installpath property returns.
            GetUpgradeDirectoriesList();
        }
        
        /// <summary>
        /// prepares list for additional SamX files for SAM's
        /// </summary>
        public void SetupSamXDbLocalFileList()
        {
            // list filenames on SAM flash-RAID without database (db.dat) wich is only used once,
            // has to be generated by T27 before upgrade from old FW to Windows-FW
            SamXFileList = new List<string>();
            // The order is relied on: SetupFtpFileList sends entries 0 to 2 under renamed targets
            // and copies only index 3 onward as they are.
            SamXFileList.Add(Filedbadat);
            SamXFileList.Add(Filedbabcl);
            SamXFileList.Add(Filepolyacfg);
        }

        /// <summary>
        /// prepares list for SAM
        /// </summary>
        public void SetupSamLocalFileList()
        {       // list filenames in Upgrade-Folder for Sam upgrade
            SamFileList = new List<string>();
            SamFileList.Add(Filesamapp);         // application list for processing
            SamFileList.Add(Filealgce);          // files
            SamFileList.Add(Filealgserver);
            SamFileList.Add(Filealgserverps);
            SamFileList.Add(Filedbpoly);
            SamFileList.Add(Filembrun);
            SamFileList.Add(Filembstop);
            SamFileList.Add(Filembinter);
            SamFileList.Add(Filembserver);
            SamFileList.Add(Filembserverps);
            SamFileList.Add(Filemblaunch);
        }

        /// <summary>
        /// prepares list for SAM3
        /// </summary>
        public void SetupSam3LocalFileList()
        {       // list filenames in Upgrade-Folder for Sam upgrade
            Sam3FileList = new List<string>();
            Sam3FileList.Add(Filesamapp);         // application list for processing
            Sam3FileList.Add(Fileadhmax);          // files
            Sam3FileList.Add(Filealgce);
            Sam3FileList.Add(Filealgserver);
            Sam3FileList.Add(Filealgserverps);
            Sam3FileList.Add(Fileezchrom);
            Sam3FileList.Add(Filesmooth);
            Sam3FileList.Add(Filedbpoly);
            Sam3FileList.Add(Filembrun);
            Sam3FileList.Add(Filembstop);
            Sam3FileList.Add(Filembinter);
            Sam3FileList.Add(Filembserver);
            Sam3FileList.Add(Filembserverps);
            Sam3FileList.Add(Filemblaunch);
        }

        /// <summary>
        /// prepares local collections for MaxumCAcSIB
        /// </summary>
        public void SetupMaxumCacSibLocalFileList()
        {
            MaxumCacSibDBFileList = new List<string>();
            // Order matters: index 0 is db.dat, 1 is db.bcl, and 2 is the poly file, which
            // CheckLocalUpdateFolder may replace and SetupFtpFileList reads by index.
            MaxumCacSibDBFileList.Add(Filedbdat);
            MaxumCacSibDBFileList.Add(Filedbbcl);
            MaxumCacSibDBFileList.Add(Filepolysh4);        
        }
    
        /// <summary>
        /// prepares local collections for MaxumCAcSIB
        /// </summary>
        public void SetupMaxumCacSibOSLocalFileList()
        {
            MaxumCacSibOSFileList = new List<string>();
            MaxumCacSibOSFileList.Add(Filecacsh4bin);
            MaxumCacSibOSFileList.Add(Filebootloader);
            MaxumCacSibOSFileList.Add(Filearbitrator);
            MaxumCacSibOSFileList.Add(Filecacfpga);       
        }

        /// <summary>
        /// prepares local collections for MaxumCAcSIB
        /// </summary>
        public void SetupMaxumCacSibSNELocalFileList()
        {
            MaxumCacSibSNEFileList = new List<string>();
            MaxumCacSibSNEFileList.Add(Filebootloaderqs);
            MaxumCacSibSNEFileList.Add(Fileappqs);      
        }

        /// <summary>
        /// prepares local collections for eMaxumCIMFull
        /// </summary>
        public void SetupMaxumCIMFullLocalFileList()
        {
            MaxumCIMFullDBFileList = new List<string>();
            MaxumCIMFullDBFileList.Add(Filedbdat);
            MaxumCIMFullDBFileList.Add(Filedbbcl);
            MaxumCIMFullDBFileList.Add(Filepolysh4cim);
        }

        /// <summary>
        /// prepares local collections for eMaxumCIMFull
        /// </summary>
        public void SetupMaxumCIMFullOSLocalFileList()
        {
            MaxumCIMFullOSFileList = new List<string>();
            MaxumCIMFullOSFileList.Add(Filecacsh4bin);
            MaxumCIMFullOSFileList.Add(Filebootloaderbmp);
            MaxumCIMFullOSFileList.Add(Filearbitrator);
            MaxumCIMFullOSFileList.Add(Filecimfpga);
        }

        /// <summary>
        /// prepares local collections for eMaxumCIMUI
        /// </summary>
        public void SetupMaxumCIMUILocalFileList()
        {
            MaxumCIMUIDBFileList = new List<string>();
            MaxumCIMUIDBFileList.Add(Filedbdat);
            MaxumCIMUIDBFileList.Add(Filedbbcl);
            MaxumCIMUIDBFileList.Add(Filepolysh4cimui);
        }

        /// <summary>
        /// prepares local collections for eMaxumCIMUI
        /// </summary>
        public void SetupMaxumCIMUIOSLocalFileList()
        {
            MaxumCIMUIOSFileList = new List<string>();
            MaxumCIMUIOSFileList.Add(Filecacsh4bin);
            MaxumCIMUIOSFileList.Add(Filebootloaderbmp);
            MaxumCIMUIOSFileList.Add(Filearbitrator);
            MaxumCIMUIOSFileList.Add(Filecimfpga);
        }

        /// <summary>
        /// prepares local collections for eMaxumCIMUI
        /// </summary>
        public void SetupMaxumCIMUISNELocalFileList()
        {
            MaxumCIMUISNEFileList = new List<string>();
            MaxumCIMUISNEFileList.Add(Filebootloaderqs);
            MaxumCIMUISNEFileList.Add(Fileappqs);
        }
        
        /// <summary>
        /// prepares local collections for eMaxumEmSNE + eVision
        /// </summary>
        public void SetupMaxumEmSNESIB3LocalFileList()
        {
            MaxumEmSNESIB3DBFileList = new List<string>();
            MaxumEmSNESIB3DBFileList.Add(Filedbdat);
            MaxumEmSNESIB3DBFileList.Add(Filedbbcl);
            MaxumEmSNESIB3DBFileList.Add(Filepolysh4sib);
        }

        /// <summary>
        /// prepares local collections for eMaxumEmSNE
        /// </summary>
        public void SetupMaxumEmSNESIB3OSLocalFileList()
        {
            MaxumEmSNESIB3OSFileList = new List<string>();
            MaxumEmSNESIB3OSFileList.Add(Filecacsh4bin);
            MaxumEmSNESIB3OSFileList.Add(Filebootloader);
            MaxumEmSNESIB3OSFileList.Add(Filearbitrator);
            MaxumEmSNESIB3OSFileList.Add(Filecacfpga);
        }

        /// <summary>
        /// prepares local collections for eMaxumSRAM
        /// </summary>
        public void SetupMaxumSRAMLocalFileList()
        {
            MaxumSRAMDBFileList = new List<string>();

            // The order matters to the consumer of this list: the "0" entries keep later files at
            // fixed positions. CheckLocalUpdateFolder does not require them to exist.
            MaxumSRAMDBFileList.Add(Filepolycfg);
            MaxumSRAMDBFileList.Add(Filestipplepbm);
            MaxumSRAMDBFileList.Add(Filezoompbm);
            MaxumSRAMDBFileList.Add(Filelogopbm);
            // The dummy entry "0" keeps the slot without naming a real file.
            MaxumSRAMDBFileList.Add("0");           // dummy
            MaxumSRAMDBFileList.Add("0");           // dummy
            MaxumSRAMDBFileList.Add(Filedbbcl);
            MaxumSRAMDBFileList.Add(Filedmdat);
            MaxumSRAMDBFileList.Add(Filedbdat);
        }
    
        /// <summary>
        /// prepares local collections for eMaxumSRAMCIM
        /// </summary>
        public void SetupMaxumSRAMCIMLocalFileList()
        {
            MaxumSRAMCIMDBFileList = new List<string>();

            MaxumSRAMCIMDBFileList.Add(Filepolycimcfg);
            MaxumSRAMCIMDBFileList.Add(Filestipplepbm);
            MaxumSRAMCIMDBFileList.Add(Filezoompbm);
            MaxumSRAMCIMDBFileList.Add(Filelogopbm);
            MaxumSRAMCIMDBFileList.Add("0");           // dummy
            MaxumSRAMCIMDBFileList.Add("0");           // dummy
            // These names match the non-CIM SRAM list; only the poly file differs.
            MaxumSRAMCIMDBFileList.Add(Filedbbcl);     // same file name
            MaxumSRAMCIMDBFileList.Add(Filedmdat);     // same file name
            MaxumSRAMCIMDBFileList.Add(Filedbdat);     // same file name
        }

        /// <summary>
        /// prepares local collections for eMaxumSRAM
        /// </summary>
        public void SetupMaxumSRAMOSLocalFileList()
        {
            MaxumSRAMOSFileList = new List<string>();

            MaxumSRAMOSFileList.Add(Filebiosabs);
            MaxumSRAMOSFileList.Add(Filepshabs);
            MaxumSRAMOSFileList.Add(Fileglobalabs);
            MaxumSRAMOSFileList.Add(Fileosabs);
            MaxumSRAMOSFileList.Add(Filertrdbabs);
            MaxumSRAMOSFileList.Add(Filedmabs);
            MaxumSRAMOSFileList.Add(Filevbabs);
        }

        /// <summary>
        /// prepares local collections for eMaxumSRAM
        /// </summary>
        public void SetupMaxumSRAMSNELocalFileList()
        {
            MaxumSRAMSNEFileList = new List<string>();

            MaxumSRAMSNEFileList.Add(Filebootloaderqs);
            MaxumSRAMSNEFileList.Add(Fileappqs);
        }

        /// <summary>
        /// prepares local collections for eMaxumCompact
        /// </summary>
        public void SetupMaxumCompactLocalFileList()
        {
            MaxumCompactDBFileList = new List<string>();

            MaxumCompactDBFileList.Add(Filepolycfcfg);
            MaxumCompactDBFileList.Add(Filestipplepbm);
            MaxumCompactDBFileList.Add(Filezoompbm);
            MaxumCompactDBFileList.Add(Filelogopbm);
            MaxumCompactDBFileList.Add("0");           // dummy
            // db.dat appears twice in this list, at positions 5 and 8. The existence check simply
            // tests it twice.
            MaxumCompactDBFileList.Add(Filedbdat);
            MaxumCompactDBFileList.Add(Filedbbcl);
            MaxumCompactDBFileList.Add(Filedmdat);
            MaxumCompactDBFileList.Add(Filedbdat);
        }

        /// <summary>
        /// prepares local collections for eMaxumCompactFlash
        /// </summary>
        public void SetupMaxumCompactFlashFileList()
        {
            MaxumCompactFlashFileList = new List<string>();

            MaxumCompactFlashFileList.Add(Filedbdat);
            MaxumCompactFlashFileList.Add(Filedbbcl);
            MaxumCompactFlashFileList.Add(Filedmdat);
            MaxumCompactFlashFileList.Add(Filepolycfcfg);
            MaxumCompactFlashFileList.Add(Filestipplepbm);
            MaxumCompactFlashFileList.Add(Filezoompbm);
            MaxumCompactFlashFileList.Add(Filelogopbm);
            MaxumCompactFlashFileList.Add(Filesysostar);
        }

        /// <summary>
        /// prepares local collections for eMaxumCompactCIM
        /// </summary>
        public void SetupMaxumCompactCIMLocalFileList()
        {
            MaxumCompactCIMDBFileList = new List<string>();

            MaxumCompactCIMDBFileList.Add(Filepolycfcimcfg);
            MaxumCompactCIMDBFileList.Add(Filestipplepbm);
            MaxumCompactCIMDBFileList.Add(Filezoompbm);
            MaxumCompactCIMDBFileList.Add(Filelogopbm);
            MaxumCompactCIMDBFileList.Add("0");           // dummy
            MaxumCompactCIMDBFileList.Add(Filedbdat);
            MaxumCompactCIMDBFileList.Add(Filedbbcl);
            MaxumCompactCIMDBFileList.Add(Filedmdat);
            MaxumCompactCIMDBFileList.Add(Filedbdat);
        }
    
        /// <summary>
        /// prepares collections for eMaxumCompact/Compact CIM typ
        /// </summary>
        public void SetupMaxumCompactOSLocalFileList()
        {
            MaxumCompactOSFileList = new List<string>();

            MaxumCompactOSFileList.Add(Filebiosabs);
            MaxumCompactOSFileList.Add(Filesysostar);
        }

        /// <summary>
        /// prepares collections for for eMaxumCompact/Compact CIM typ
        /// </summary>
        public void SetupMaxumCompactSNEFileList()
        {
            MaxumCompactSNEFileList = new List<string>();
            MaxumCompactSNEFileList.Add(Filebootloaderqs);
            MaxumCompactSNEFileList.Add(Fileappqs);
        }

        /// <summary>
        /// Sets the Upgrade-Path according to the DB-Versions used
        /// </summary>
        /// <param name="FromDbVersion"></param>        
        /// <param name="ToDbVersion"></param>
        /// <returns>returns true if subfolder wasnt empty</returns>
        public bool SetUpgradeFolder(string FromDbVersion, string ToDbVersion)
        {
            // retrieve selected Upgrade folder from Upgrade, constructs to string
            // initialize path to use from passed db-version strings

            // info: stays at this folder throughout the update process
            //       and is used for all transfers 
            //       to have a snapshot if the update-process is interrupted

            bool IsUpgradeFolderEmpty = false;

            // if the database-upgrade is downwards (as requested by helpdesk)
            // we need an older FW SamX file, select the appropriate Upgrade folder

            string TempDbVersion = ToDbVersion.Substring(0, 4);
            // Substring(0, 4) throws if ToDbVersion is shorter than four characters. Callers must
            // pass the full "x.xxx" form.
            int x, i;

            // A non-null manual path takes precedence over the version-based lookup. Set
            // Upgradepathmanual back to null to return to automatic selection.
            if (_upgradepathmanual == null)
            {
                // normal Upgrade, use folder according to toversion
	            for (x = 0; x < AllUpgradeFolders.Count(); x++)
	            {
                    // Folder names have the form "UpgradeN.NN". Substring(7) drops the seven
                    // letters of "Upgrade", so "Upgrade5.20" gives "5.20". That is compared with
                    // the first four characters of ToDbVersion, so "5.200" selects it. A two-digit
                    // major such as "Upgrade10.00" yields five characters and never matches.
                    if (TempDbVersion == AllUpgradeFolders.ElementAt(x).Substring(7))
                    {
                        // The loop does not stop at the first hit, so if two folders match, the
                        // last one enumerated wins.
                        _upgradefolder = AllUpgradeFolders.ElementAt(x);
                        // folder is ok
                        if (AllUpgradePaths.ElementAt(x).Contains(_upgradefolder))
                        {  _upgradepath = AllUpgradePaths.ElementAt(x); }                    	
                    }
                }

            }
            else
            {
                // alt. Upgrade: select Upgrade folder manually
                _upgradepath = _upgradepathmanual;
                // The folder name is the part after the last backslash. If the manual path ends
                // with a backslash, nothing follows it and _upgradefolder keeps its previous
                // value.
                i = _upgradepathmanual.LastIndexOf("\\");
                if ((_upgradepathmanual.Length - i - 1) > 0)
                    _upgradefolder = _upgradepathmanual.Substring(i + 1, _upgradepathmanual.Length - i - 1);
            }

            // Check for fileset if wrong version-combination of DB-Versions is used
            // if SNE is to update or downgrade in a multi-project SIB please check this first
            // only implemented upgrade from version 0.000, downgrade via helpdesk
            switch (FromDbVersion)
            {
                // Every listed source version, and the default branch, ends with true. Within a
                // major version, any target containing "4." (or "5.") is accepted, which already
                // covers the explicit comparisons.
                case "0.000":   // from virgin-SNE
                    {
                        IsUpgradeFolderEmpty = true;
                        break;
                    }

                // The explicit targets are all subsumed by the Contains("4.") test. A target such
                // as "5.000" from a 4.x source leaves the result false.
                case "4.000":   // from 4.000 
                    {
                        if ((ToDbVersion == "4.000")
                            || (ToDbVersion == "4.100")
                            || (ToDbVersion == "4.200")
                            || (ToDbVersion == "4.300")
                            || (ToDbVersion == "4.310")
                            || ToDbVersion.Contains("4."))
                            { IsUpgradeFolderEmpty = true; }
                        break;
                    }

                case "4.100":   // from 4.100
                    {
                        if ((ToDbVersion == "4.000")
                            || (ToDbVersion == "4.100")
                            || (ToDbVersion == "4.200")
                            || (ToDbVersion == "4.300")
                            || (ToDbVersion == "4.310")
                            || ToDbVersion.Contains("4."))
                            { IsUpgradeFolderEmpty = true; }
                        break;
                    }

                case "4.200":   // from 4.200
                    {
                        if ((ToDbVersion == "4.000")
                            || (ToDbVersion == "4.100")
                            || (ToDbVersion == "4.200")
                            || (ToDbVersion == "4.300")
                            || (ToDbVersion == "4.310")
                            || ToDbVersion.Contains("4."))
                            { IsUpgradeFolderEmpty = true; }
                        break;
                    }

                case "4.300": // from 4.300
                    {
                        if ((ToDbVersion == "4.000")
                            || (ToDbVersion == "4.100")
                            || (ToDbVersion == "4.200")
                            || (ToDbVersion == "4.300")
                            || (ToDbVersion == "4.310")
                            || ToDbVersion.Contains("4."))
                            { IsUpgradeFolderEmpty = true; }
                        break;
                    }

                case "4.400": // from 4.400
                    {
                        if ((ToDbVersion == "4.000")
                            || (ToDbVersion == "4.100")
                            || (ToDbVersion == "4.200")
                            || (ToDbVersion == "4.300")
                            || (ToDbVersion == "4.310")
                            || ToDbVersion.Contains("4."))
                            { IsUpgradeFolderEmpty = true; }
                        break;
                    }

                // From 5.000 only targets containing "5." give true.
                case "5.000": // from 5.000
                    {
                        if ((ToDbVersion == "5.000")
                            || (ToDbVersion == "5.100")
                            || ToDbVersion.Contains("5."))
                        { IsUpgradeFolderEmpty = true; }
                        break;
                    }

                default: // for all other combinations
                    {
                        // not implemented in GUI at present so not spec'ed
                        IsUpgradeFolderEmpty = true;
                        break;
                    }
            }
            // Whatever the version switch decided, the result is false when no upgrade folder
            // could be determined. The name IsUpgradeFolderEmpty therefore reads inverted: true
            // means a usable folder was set.
            if (string.IsNullOrEmpty(_upgradefolder))
                IsUpgradeFolderEmpty = false;

            return IsUpgradeFolderEmpty;
        }

        /// <summary>
        /// check for existence of all local files in update-folder
        /// </summary>
        /// <returns>true if all needed files exist</returns>
        public bool CheckLocalUpdateFolder(eDeviceType eDevType, string ToDbVersion)
        {
            CS3Trace    oTrace = this.CS3Trace();
            bool        bSuccess = true;
            List<string> FolderList = new List<string>();
            FileInfo SourceFile;
            int i;
            string s;

            switch (eDevType)
            {
                case eDeviceType.eMaxumCACSIB:
                // SIB3 shares the CAC-SIB lists, including the poly file swap above.
                case eDeviceType.eMaxumSIB3:
                    { 
                        // The poly file for upgrade to classic-SIB FW 5.0 is different than previous
                        // FW versions as Sib_Setup_Status_CommStatus_Requested has been expanded and 
                        // margins for poly are no longer allowed.
                        // FW version <= 4.4:       Location: FlashDisk, poly.cfg
                        // FW Version >= 5.0:       Location: FlashDisk/Setup/FlashDisk, poly_SIB.cfg
                        // Usage: copy to FlashDisk prior upgrade, poly.cfg copy has to be renamed.

                        // For any target other than "5.000" the last entry is set to
                        // polysh4_SIB.cfg, for "5.000" back to polysh4.cfg. This changes the shared
                        // MaxumCacSibDBFileList, and SetupFtpFileList later checks this entry
                        // to choose the remote name. Repeating the call replaces the last
                        // entry again, so the list length stays three.
                        i = MaxumCacSibDBFileList.Count;
                        MaxumCacSibDBFileList.RemoveAt(i - 1);
                        MaxumCacSibDBFileList.Add(ToDbVersion.Equals("5.000") ? Filepolysh4 : Filepolysh4sib);

                        FolderList.AddRange(MaxumCacSibDBFileList);
                        FolderList.AddRange(MaxumCacSibOSFileList);
                        FolderList.AddRange(MaxumCacSibSNEFileList);
                        break;
                    }

                case eDeviceType.eMaxumCIMFull:
                    {
                        FolderList.AddRange(MaxumCIMFullDBFileList);
                        FolderList.AddRange(MaxumCIMFullOSFileList);
                        break;
                    }
             // The CIM-UI and EmSNE CIM types are checked without the SNE files.
             case eDeviceType.eMaxumEmSNECIM:
                case eDeviceType.eMaxumEmSNESIB3CIM:
                    {
                        FolderList.AddRange(MaxumCIMUIDBFileList);
                        FolderList.AddRange(MaxumCIMUIOSFileList);
                        // no sne-os in single/multi-project
                        break;
                    }
                case eDeviceType.eMaxumEmSNESIB3:
                    {
                        FolderList.AddRange(MaxumEmSNESIB3DBFileList);
                        FolderList.AddRange(MaxumEmSNESIB3OSFileList);
                        // no sne-os in single/multi-project
                        break;
                    }
                case eDeviceType.eMaxumCACSIBCIM:
                case eDeviceType.eMaxumSIB3CIM:
                    {
                        FolderList.AddRange(MaxumCIMUIDBFileList);
                        FolderList.AddRange(MaxumCIMUIOSFileList);
                        FolderList.AddRange(MaxumCIMUISNEFileList);
                        break;
                    }
                case eDeviceType.eMaxumCompact:
                    {
                        FolderList.AddRange(MaxumCompactDBFileList);
                        FolderList.AddRange(MaxumCompactOSFileList);
                        FolderList.AddRange(MaxumCompactSNEFileList);
                        break;
                    }
                case eDeviceType.eMaxumCompactCIM:
                    {
                        FolderList.AddRange(MaxumCompactCIMDBFileList);
                        FolderList.AddRange(MaxumCompactOSFileList);
                        FolderList.AddRange(MaxumCompactSNEFileList);
                        break;
                    }
                case eDeviceType.eMaxumSRAM:
                    {
                        FolderList.AddRange(MaxumSRAMDBFileList);
                        FolderList.AddRange(MaxumSRAMOSFileList);
                        FolderList.AddRange(MaxumSRAMSNEFileList);
                        break;
                    }
                case eDeviceType.eMaxumSRAMCIM:
                    {
                        FolderList.AddRange(MaxumSRAMCIMDBFileList);
                        FolderList.AddRange(MaxumSRAMOSFileList);
                        FolderList.AddRange(MaxumSRAMSNEFileList);
                        break;
                    }
                // For SAM the SamX database files are checked in addition to the application
                // files.
                case eDeviceType.eSam:
                    {// not yet implement final names on SAM with SB 558
                        FolderList.AddRange(SamXFileList);
                        FolderList.AddRange(SamFileList);
                        break;
                    }
                case eDeviceType.eSam3:
                    {// not yet implement final names on SAM with SB 558
                        FolderList.AddRange(SamXFileList);
                        FolderList.AddRange(Sam3FileList);
                        break;
                    }
            }

            // check for all local files available (but not for dummy file "0")
            for (i = 0; i < FolderList.Count; i++)
            {
                // Each file is looked up as Upgradepath + '/' + name. The dummy entry "0" yields
                // FileInfo.Name "0" and is exempt from the existence test, which is why the SRAM
                // and Compact lists may contain it.
                SourceFile = new FileInfo(Upgradepath + '/' + FolderList.ElementAt(i));
                s=SourceFile.Name;
                // One missing file makes the result false, but the loop still walks the whole
                // list.
                if (!(SourceFile.Exists || (s == "0")))
                {  bSuccess = false; }
            }

            oTrace.Info(msg => "CheckLocalUpdateFolder returns: " + bSuccess);
            return bSuccess;
        }

        /// <summary>
        /// Setup list for transfer according to data path and device type and file upgrade to do
        /// </summary>
        /// <returns>success state</returns>
        /// <param name="fFileSel">e.g. fDB</param>
        /// <param name="bSelected">for database e.g. flash or bootload file there is a list element with FlashRam,
        /// then the file is not be used. In this case overpass this file for upgrade.</param>
        /// <param name="Noappfilesonsam">if dummy scripts are switched on during Sam upgrade appliaction files therefore not needed</param>
        public bool SetupFtpFileList(eDeviceType eDevType, fFileSelection fFileSel = fFileSelection.fNoFileSelection, bool Noappfilesonsam=false)
        {
            CS3Trace                oTrace = this.CS3Trace();
            List<string>    MaxumFileList = new List<string>();
            int                     i, j, x, y;

            switch (eDevType)
            {
                case eDeviceType.eMaxumCACSIB:                                 // Maxum
                case eDeviceType.eMaxumSIB3:                                 // Maxum
                    {
                        // Bit 1 selects the database transfer. Within it, bit 4 adds db.dat and
                        // bit 2 adds db.bcl, while the poly file (index 2) is always added.
                        // Indices 0, 1 and 2 rely on the order set in
                        // SetupMaxumCacSibLocalFileList.
                        if (1 == (1 & (int)fFileSel))
                        {
                            MaxumFileList = MaxumCacSibDBFileList;
                            // Entries are only appended; FtpFileList is never cleared here, so
                            // items from earlier calls on this instance remain.
                            if (4 == (4 & (int)fFileSel)) { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(0), Upgradepath, Filedbdat, "FlashDisk")); }    // filename on maxum is the same
                            if (2 == (2 & (int)fFileSel)) { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(1), Upgradepath, Filedbbcl, "FlashDisk")); }    // filename on maxum is the same
                            // File poly.cfg is different on FW version 5.0 - check for better solution
                            if (MaxumFileList.ElementAt(2) == Filepolysh4sib)
                            {
                                FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(2), Upgradepath, Filepolysh4, "FlashDisk"));      
                            }
                            else
                            {
                                FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(2), Upgradepath, MaxumFileList.ElementAt(2), "FlashDisk"));                             
                            }
                        }
                        else if (64 == (64 & (int)fFileSel))
                        {
                            // Without bit 128 the bootloader (bootload.qs) is removed, and without
                            // bit 256 the application (app.qs) is removed. Remove changes the
                            // instance's list permanently, so a later call cannot bring the file
                            // back until the Setup method runs again.
                            if (128 != (128 & (int)fFileSel))
                            {
                                MaxumCacSibSNEFileList.Remove(Filebootloaderqs);
                            }
                            if (256 != (256 & (int)fFileSel))
                            {
                                MaxumCacSibSNEFileList.Remove(Fileappqs);
                            }

                            // Bit 64 (SNE) is only looked at when bit 1 is clear, because of the
                            // else-if.
                            MaxumFileList = MaxumCacSibSNEFileList;
                            // simulation or cpci  -> transfer filename to poly.qs, since this is what the SNE expects
                            for (i = 0; i < MaxumFileList.Count; i++)
                            { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(i), Upgradepath, MaxumFileList.ElementAt(i), "FlashDisk/TFTP")); }    
                        }
                        break;
                    }

                case eDeviceType.eMaxumCIMFull:                             // Maxum
                    {
                        // CIM Full uses its own bits: 8192 selects the database, 16384 adds
                        // db.dat, 32768 adds db.bcl. The CIM poly file (polysh4_CIM.cfg) is always
                        // sent as polysh4.cfg.
                        if (8192 == (8192 & (int)fFileSel))
                        {
                            MaxumFileList = MaxumCIMFullDBFileList;

                            if (16384 == (16384 & (int)fFileSel)) { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(0), Upgradepath, Filedbdat, "FlashDisk")); }    // filename on CIM is the same
                            if (32768 == (32768 & (int)fFileSel)) { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(1), Upgradepath, Filedbbcl, "FlashDisk")); }    // filename on CIM is the same
                            FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(2), Upgradepath, Filepolysh4, "FlashDisk"));                                        // filename on CIM is different, 
                        }
                        break;
                    }
                case eDeviceType.eMaxumEmSNESIB3:                                 // Maxum
                    {
                        if (1 == (1 & (int)fFileSel))
                        {
                            MaxumFileList = MaxumEmSNESIB3DBFileList;
                            if (4 == (4 & (int)fFileSel)) { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(0), Upgradepath, Filedbdat, "FlashDisk")); }    // filename on maxum is the same
                            if (2 == (2 & (int)fFileSel)) { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(1), Upgradepath, Filedbbcl, "FlashDisk")); }    // filename on maxum is the same
                            // The SIB-specific poly file is always renamed to polysh4.cfg on the
                            // device.
                            FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(2), Upgradepath, Filepolysh4, "FlashDisk"));        // filename on maxum is different, 
                        }
                        break;
                    }
                case eDeviceType.eMaxumEmSNECIM:
                case eDeviceType.eMaxumEmSNESIB3CIM:
                    {
                        if (1 == (1 & (int)fFileSel))
                        {
                            MaxumFileList = MaxumCIMUIDBFileList;

                            if (4 == (4 & (int)fFileSel)) { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(0), Upgradepath, Filedbdat, "FlashDisk")); }    // filename on CIM is the same
                            if (2 == (2 & (int)fFileSel)) { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(1), Upgradepath, Filedbbcl, "FlashDisk")); }    // filename on CIM is the same
                            // polysh4_CIMUI.cfg is stored on the device as polysh4.cfg.
                            FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(2), Upgradepath, Filepolysh4, "FlashDisk"));                                        // filename on CIM is different, 
                        }
                        break;
                    }

                case eDeviceType.eMaxumCACSIBCIM:                           // Maxum
                case eDeviceType.eMaxumSIB3CIM:                           // Maxum
                    {
                        if (1 == (1 & (int)fFileSel))
                        {
                            MaxumFileList = MaxumCIMUIDBFileList;

                            if (4 == (4 & (int)fFileSel)) { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(0), Upgradepath, Filedbdat, "FlashDisk")); }    // filename on CIM is the same
                            if (2 == (2 & (int)fFileSel)) { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(1), Upgradepath, Filedbbcl, "FlashDisk")); }    // filename on CIM is the same
                            FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(2), Upgradepath, Filepolysh4, "FlashDisk"));                                        // filename on CIM is different, 
                        }
                        else if (64 == (64 & (int)fFileSel))
                        {
                            if (128 != (128 & (int)fFileSel))
                            {
                                MaxumCIMUISNEFileList.Remove(Filebootloaderqs);
                            }
                            if (256 != (256 & (int)fFileSel))
                            {
                                MaxumCIMUISNEFileList.Remove(Fileappqs);
                            }

                            MaxumFileList = MaxumCIMUISNEFileList;
                            // simulation or cpci  -> transfer filename to poly.qs, since this is what the SNE expects
                            for (i = 0; i < MaxumFileList.Count; i++)
                            { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(i), Upgradepath, MaxumFileList.ElementAt(i), "FlashDisk/TFTP")); }    // filename on maxum can be different, 
                        }
                        break;
                    }

                case eDeviceType.eMaxumCompactCIM:
                // Compact CIM and SRAM CIM only ever send SNE files through FTP, and both use the
                // Compact SNE list.
                case eDeviceType.eMaxumSRAMCIM:                                           // Maxum
                    {
                        if (64 == (64 & (int)fFileSel))
                        {
                            if (128 != (128 & (int)fFileSel))
                            {
                                MaxumCompactSNEFileList.Remove(Filebootloaderqs);
                            }
                            if (256 != (256 & (int)fFileSel))
                            {
                                MaxumCompactSNEFileList.Remove(Fileappqs);
                            }

                            MaxumFileList = MaxumCompactSNEFileList;
                            // simulation or cpci  -> transfer filename to poly.qs, since this is what the SNE expects
                            for (j = 0; j < MaxumFileList.Count; j++)
                            { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(j), Upgradepath, MaxumFileList.ElementAt(j), "FlashDisk/TFTP")); }    // filename on maxum can be different, 
                        }
                        break;
                    }

                case eDeviceType.eSam:               // Sam
                    {
                        // if switched on in UI app-files for transfer
                        if (Noappfilesonsam) SamXFileList.AddRange(SamFileList);
                        // Upgrade from Vision AdhApp - 2004xxxx or Vision AdhApp - 200800xxx presupposes a db-transfer with T27
                        // T27 Optionsetting "Create Database Bootloadfile" needs to be chosen
                        MaxumFileList = SamXFileList;
                        // needed if SAM is connected witch SNE
                        FtpFileList.Add(new FtpFileListItem(Filedbadat, Upgradepath, Filedbdat, "FlashRAID"));    // filename on sam with sne different, 
                        FtpFileList.Add(new FtpFileListItem(Filedbabcl, Upgradepath, Filedbbcl, "FlashDisk"));    // filename on sam with sne different, 
                        FtpFileList.Add(new FtpFileListItem(Filepolyacfg, Upgradepath, Filepolycfg, "FlashDisk")); // filename on sam with sne different, 
                        // The loop starts at index 3 because the first three entries of
                        // SamXFileList were just added with renamed targets.
                        for (x = 3; x < MaxumFileList.Count; x++)
                        { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(x), Upgradepath, MaxumFileList.ElementAt(x), "FlashDisk")); }    // filename on maxum can be different, 
                        break;
                    }

                case eDeviceType.eSam3:               // Sam
                    {
                        // if switched on in UI app-files for transfer
                        if (Noappfilesonsam) SamXFileList.AddRange(Sam3FileList);
                        // Upgrade from Vision AdhApp - 2004xxxx or Vision AdhApp - 200800xxx presupposes a db-transfer with T27
                        // T27 Optionsetting "Create Database Bootloadfile" needs to be chosen
                        MaxumFileList = SamXFileList;
                        // needed if SAM is connected witch SNE
                        FtpFileList.Add(new FtpFileListItem(Filedbadat, Upgradepath, Filedbdat, "FlashRAID"));    // filename on sam with sne different, 
                        FtpFileList.Add(new FtpFileListItem(Filedbabcl, Upgradepath, Filedbbcl, "FlashDisk"));    // filename on sam with sne different, 
                        FtpFileList.Add(new FtpFileListItem(Filepolyacfg, Upgradepath, Filepolycfg, "FlashDisk")); // filename on sam with sne different, 
                        // Same scheme as eSam: the three renamed SamX files first, then any
                        // appended Sam3 application files from index 3 on.
                        for (y = 3; y < MaxumFileList.Count; y++)
                        { FtpFileList.Add(new FtpFileListItem(MaxumFileList.ElementAt(y), Upgradepath, MaxumFileList.ElementAt(y), "FlashDisk")); }    // filename on maxum can be different, 
                        break;
                    }
            }

            // Always returns true. Device types not listed in the switch add nothing.
            oTrace.Info(msg => "SetupFtpFileList returns: true");
            return true;
        }

        /// <summary>
        /// Access the Siemens MelveTra Temp directory
        /// </summary>
        public static string TempUpgradePath
        {
            get
            {
                // If no install path is found, InstallPath is empty and this resolves to a
                // "TempUpgrade" folder relative to the current directory. The getter creates the
                // directory on every first access where it is missing.
                string tempUpgradePath = Path.Combine(InstallPath, "TempUpgrade");
                DirectoryInfo tempDir = new DirectoryInfo(tempUpgradePath);
                if (!tempDir.Exists)
                {
                    tempDir.Create();
                }
                return tempUpgradePath;
            }
        }
        public static string InstallPath
        { 
            get 
            { 
                SystemManagerInstallation sysman = new SystemManagerInstallation();
                string installPath;
                string path;
                // Only the first out value is used, and a failed lookup yields an empty string
                // rather than an exception.
                if (sysman.GetInstallPath(out installPath, out path))
                {
                    return installPath;
                }
                return string.Empty;
            }
        }

        public string GetInstallPath()
        {
            return InstallPath;
        }
        /// <summary>
        /// gets all subfolders of run
        /// </summary>
        /// <returns>success is true</returns>
        public bool GetUpgradeDirectoriesList()
        {
            _installpath = GetInstallPath();
    
            AllUpgradeFolders = new List<string>();
            AllUpgradePaths = new List<string>();
            UpgradePathCIMUI = string.Empty;

            // Without an install path, or without the directory, the lists stay empty and
            // AllUpgradeFolders has no entries, so SetUpgradeFolder later finds no folder.
            if (_installpath.Length == 0 || !Directory.Exists(_installpath))
                return false;

            // entry needs to be found "upgrade x.xx"
            var dirs = from  dir in Directory.EnumerateDirectories(_installpath)
                       where IsValidUpgradeFolderName(dir)
                       select dir;
            AllUpgradePaths = new List<string>(dirs);

            for (int i = 0; i < AllUpgradePaths.Count(); i++)
            {
                // AllUpgradeFolders holds the name after the last backslash and stays
                // index-aligned with AllUpgradePaths, which SetUpgradeFolder relies on.
                AllUpgradeFolders.Add(AllUpgradePaths.ElementAt(i).Substring(AllUpgradePaths.ElementAt(i).LastIndexOf("\\") + 1));
            }
            
            //get segment info to wanted Upgrade using last entry with highest DB-Version
            if (AllUpgradePaths.Count() > 0)
                UpgradePathCIMUI = AllUpgradePaths.ElementAt(AllUpgradePaths.Count()-1);

            return true;
        }

        /// <summary>
        /// The full path must end in "\UpgradeN.NN" or "\UpgradeNN.NN" (one or two digits, a dot,
        /// two digits), so names like "Upgrade5.2" or "Upgrade5.20a" are ignored.
        /// </summary>
        private bool IsValidUpgradeFolderName(string dir)
        {
            //an upgrade folder has to fit to the folder names scheme 
            return Regex.IsMatch(dir, @"\\Upgrade\d{1,2}\.\d{2}\z");
        }
        
        /// <summary>
        /// Prepares application for particular SAM project to select all files to transfer to SAM
        /// </summary>
        /// <param name="eDevType">Maxum, SAM or other device type</param>
        /// <param name="fNextFileSel">next file selection at the moment</param>
        /// <param name="FromDbVersion">detect if database has just been transferred in prior ftp-session</param>
        /// <param name="ToDbVersion">to detect which folder shall be used for upgrade according to DB-Version</param>
        /// <param name="NoAppFilesOnSam"> if scripts are switched off user does not want app-files</param>
        /// <returns>does CheckLocalUpdateFolder return true to check existence of files in folder</returns>
        public bool PrepareTransfer(eDeviceType eDevType, fFileSelection fNextFileSel, string FromDbVersion, string ToDbVersion, bool NoAppFilesOnSam=false)
        {
            CS3Trace oTrace= this.CS3Trace();
            bool bSuccess = false;

            // see if target folder exists and is filled, returns path from Upgrade_5.20-Folder + selected Upgrade folder from Upgrade.xaml
            bSuccess = SetUpgradeFolder(FromDbVersion, ToDbVersion);
            // check for fileset if no wrong version-combination of DB-Versions is used
            if (!CheckLocalUpdateFolder(eDevType,ToDbVersion)) { return false; }

            // This function is only used for passive Upgrade through FTP-File transfer
            // therefore the SetupFtpFileList has to be checked whether to transfer the full list or only parts of it
            switch (eDevType)  // Setup all lists used in the passive FTP transfer
            {
                case eDeviceType.eMaxumCACSIB:                           // maxum casIB
                case eDeviceType.eMaxumCIMFull:                           // maxum cim
                case eDeviceType.eMaxumEmSNECIM:
                case eDeviceType.eMaxumCACSIBCIM:                           // maxum casIB/cim
                case eDeviceType.eMaxumSIB3:                           // maxum SIB3
                case eDeviceType.eMaxumEmSNESIB3:                           // maxum EmSNE
                case eDeviceType.eMaxumSIB3CIM:                           // maxum SIB3CIM
                case eDeviceType.eMaxumEmSNESIB3CIM:                           // maxum EmSNECIM
                    {
                        // Bit 1 or bit 8192 means a database transfer. Otherwise bit 8 blocks the
                        // SNE transfer, and bit 64 without bit 8 builds the SNE list.
                        if (1 == (1 & (int)fNextFileSel) || (8192 == (8192 & (int)fNextFileSel)))       // is database transfer possible yet?
                        {
                            // use all files!
                            bSuccess = bSuccess && SetupFtpFileList(eDevType, fNextFileSel);
                        }        
                        else if (8 != (8 & (int)fNextFileSel))
                        {
                            if (64==(64 & (int)fNextFileSel))
                            { bSuccess = SetupFtpFileList(eDevType, fNextFileSel); }
                        }
                        break;
                    }
                case eDeviceType.eMaxumCompactCIM:
                case eDeviceType.eMaxumSRAMCIM:
                    {
                        // for maxum compact and maxum sram only os/sne file, db is sent without ftp
                        if (64 == (64 & (int)fNextFileSel))  
                        { 
                            bSuccess = SetupFtpFileList(eDevType, fNextFileSel); 
                        }
                        break;
                    }
                case eDeviceType.eSam:                                    // SAM or Vision
                    {
                        // SAM ignores the file selection and always passes fNoFileSelection.
                        bSuccess = SetupFtpFileList(eDevType, fFileSelection.fNoFileSelection, NoAppFilesOnSam);
                        break;
                    }
                case eDeviceType.eSam3:                                    // SAM3
                    {
                        bSuccess = SetupFtpFileList(eDevType, fFileSelection.fNoFileSelection, NoAppFilesOnSam);
                        break;
                    }
            }
            
            oTrace.Info(msg => "PrepareTransfer returns: " + bSuccess);
            return bSuccess;
        }

        /// <summary>
        /// Read the Version-Info for the used ProjectPlan from cfg-file
        /// </summary>
        /// <param name="UpgradePath">folder from where to read the Version (can be either FTP-InstallPath or ManualFolder)</param>
        public void ReadCfgVersions(string UpgradePath)
        {
            CS3Trace oTrace = this.CS3Trace();
            System.IO.StreamReader sr;
            string FileName = UpgradePath + "\\version.cfg";
            
            if (!File.Exists(FileName))
            {
                Exception ex;
                string errFile = string.Format(MessageBuilder.BuildMessage("steMessage_CanNotFindFile", "Cannot find file '{0}'."), FileName);
                oTrace.Error(msg => errFile);
                UpgradeLog.Log("FolderManager::ReadCfgVersions", "Error: " + errFile);

                ex = new Exception(errFile);
                throw ex;
            }

            string LineText;
            List<string> VersionList;

            // An exception thrown while reading leaves the reader open, because Close is reached
            // only at the end.
            sr = File.OpenText(FileName);
            // search through the version.cfg modules
            // mandatory header is [MODULE]
            while ((LineText = sr.ReadLine()) != null)
            {
                if(LineText.StartsWith("[")==false)
                {
                    while (LineText != null && LineText.StartsWith("[")==false)
                    {
                        LineText = sr.ReadLine();
                    }
                    if (LineText == null)
                        break;
                }
                // first Level: block info
                switch (LineText)
                {
                    case "[DATABASE]":
                        {
                            VersionList = new List<string>();
                            ReadBlockVersionInfo(ref sr, ref VersionList);
                            VerInfoLabel = FindVersionInfo(ref VersionList, "Label");
                            VerInfoSchema = FindVersionInfo(ref VersionList, "Schema");
                            VerInfoScript = FindVersionInfo(ref VersionList, "Script");
                            VerInfoScriptSAM = FindVersionInfo(ref VersionList, "ScriptSAM");
                            VerInfoDisplay = FindVersionInfo(ref VersionList, "Display");
                            VerInfoDbText = FindVersionInfo(ref VersionList, "Text");
                            break;
                        }
                    case "[SNE]":
                        {
                            VersionList = new List<string>();
                            ReadBlockVersionInfo(ref sr, ref VersionList);
                            VerInfoSNEOS = FindVersionInfo(ref VersionList, "OS");
                            VerInfoSNEApp = FindVersionInfo(ref VersionList, "App");
                            break;
                        }
                    case "[SYSTEM]":
                        {
                            VersionList = new List<string>();
                            ReadBlockVersionInfo(ref sr, ref VersionList);
                            VerInfoSysconOS = FindVersionInfo(ref VersionList, "SysconOS");
                            VerInfoSysconBios = FindVersionInfo(ref VersionList, "SysconBios");
                            VerInfoCacSh4OS = FindVersionInfo(ref VersionList, "CacSh4OS");
                            VerInfoCacSh4Arb = FindVersionInfo(ref VersionList, "CacSh4Arb");
                            VerInfoCacSh4Btld = FindVersionInfo(ref VersionList, "CacSh4Btld");
                            VerInfoCacSh4Fpga = FindVersionInfo(ref VersionList, "CacSh4Fpga");
                            break;
                        }
                    case "[OPTIONS]":
                        {
                            VersionList = new List<string>();
                            ReadBlockVersionInfo(ref sr, ref VersionList);
                            VerInfoSRAMFormat = FindVersionInfo(ref VersionList, "SRAMFormat");
                            break;
                        }
                    // No block is read here. Its lines are skipped by the outer loop's search for
                    // the next header.
                    case "[WORKSTATION_SOFTWARE]":
                        {
                            // "[WORKSTATION_SOFTWARE]"
                            // following section only used for backwards-compatibility as FW V4.0 to V4.4 use Workstation Sw
                            // not used anymore throughout all UI's
                            // = currently not in use!
                            break;
                        }
                    case "[OTHERS]":
                        {
                            VersionList = new List<string>();
                            ReadBlockVersionInfo(ref sr, ref VersionList);
                            VerInfoOthersText = FindVersionInfo(ref VersionList, "Text");
                            break;
                        }
                    case "[SAMSYSTEM]":
                        {
                            // V4.5 onwards - SAMSystem-Modul may contain architecture-info for T27 Database-Handling
                            // UI's doesnt use this data but T27 does
                            VersionList = new List<string>();
                            ReadBlockVersionInfo(ref sr, ref VersionList);
                            VerInfoAppSAM = FindVersionInfo(ref VersionList, "Applications");
                            break;
                        }
                }
            }
            sr.Close();
        }

        /// <summary>
        /// Read Block of a Module to read all version infos until seperation line
        /// </summary>
        /// <param name="sr">streamreader handle</param>
        /// <param name="VersionList">list to return all Version.Infos from one block</param>
        /// <returns>false if the end of the file has been reached</returns>
        private bool ReadBlockVersionInfo(ref System.IO.StreamReader sr, ref List<string> VersionList)
        {
            string LineText;

            // Leading comment (";") and blank lines are skipped. The loop stops at the first other
            // line, which is kept only if it contains "=".
            do
            {
                LineText = sr.ReadLine();
                if (LineText == null)
                {
                    // Returning false at end of file leaves the lines read so far in the list.
                    // Callers ignore the return value and still search it.
                    return false;
                }
                else
                {
                    // check if comment line, if not do not display
                    if (LineText.StartsWith(";") == false && LineText.Contains("="))
                    {
                        VersionList.Add(LineText);
                    }
                }
            }
            while (LineText.StartsWith(";") || LineText.Length==0);

            // new version.cfg includes a modulename on top e.g. "[...]"
            if (VersionList.Count == 1)
                {
                    do
                    {
                        LineText = sr.ReadLine();
                        if (LineText == null)
                        {
                            return false;
                        }

                        else
                        {
                            // check if comment line, if not do not display
                            if (LineText.StartsWith(";") == false && LineText.Contains("="))
                            {
                                VersionList.Add(LineText);
                            }
                        }
                    }
                    while (LineText.Length!=0);
                }
            return true;
        }

        /// <summary>
        /// Search within block for text identifier of the version-info wanted and divide text at the "="
        /// Comment its handling and return string incl. index 
        /// </summary>
        /// <param name="VersionList">Contains HeaderList of all Versions</param>
        /// <param name="component">For Database Name/..., Siemens Name/... and Process Info Name/... - thats the value wanted</param>
        /// <returns>text</returns>
        private string FindVersionInfo(ref List<string> VersionList, string component)
        {
            string VersionStringText = "No Version-Info available";

            int LastLoopIndex = VersionList.Count;
            int i;
            string TempText;
            
            for (i = 0; i < LastLoopIndex; i++)
            {
                // Matching is by prefix and the first hit wins. "Script" therefore also matches a
                // "ScriptSAM=" line if that line comes first in the block.
                if (VersionList.ElementAt(i).StartsWith(component))
                {
                    TempText = VersionList.ElementAt(i);
                    // Everything after the first "=" is trimmed. For example, "Label = 5.20 "
                    // gives "5.20". With no match the result is "No Version-Info available".
                    int DivI = TempText.IndexOf("=") + 1;                // first letter after "=" symbol
                    VersionStringText = TempText.Substring(DivI).Trim();       // ignore ultimate empty chararcters and blanks
                    i = LastLoopIndex;                              // terminate for-loop
                }
            }
            return VersionStringText;
        }

        /// <summary>
        /// Delete all local debut-log files
        /// </summary>
        public bool DeleteLocalDebugLogFiles(eDeviceType eDevType, string targetpath)
        {
            bool success=true;

            // targetpath is concatenated directly with the file name, so it must already end with
            // a separator.
            if (eDevType == eDeviceType.eMaxumCompact)
            {
                if (File.Exists(targetpath + "boot2.log"))
                {
                    File.Delete(targetpath + "boot2.log");
                }

                if (File.Exists(targetpath + "boot1.log"))
                {
                    File.Delete(targetpath + "boot1.log");
                }

                if (File.Exists(targetpath + "bootcf.log"))
                {
                    File.Delete(targetpath + "bootcf.log");
                }

                if (File.Exists(targetpath + "debug2.log"))
                {
                    File.Delete(targetpath + "debug2.log");
                }

                if (File.Exists(targetpath + "debug1.log"))
                {
                    File.Delete(targetpath + "debug1.log");
                }

                if (File.Exists(targetpath + "debugcf.log"))
                {
                    File.Delete(targetpath + "debugcf.log");
                }
            }
            else
            {
                if (File.Exists(targetpath + "SerialLog1.txt"))
                {
                    File.Delete(targetpath + "SerialLog1.txt");
                }

                if (File.Exists(targetpath + "SerialLog0.txt"))
                {
                    File.Delete(targetpath + "SerialLog0.txt");
                }

                if (File.Exists(targetpath + "debugflash.log"))
                {
                    File.Delete(targetpath + "debugflash.log");
                }
            }

            return success;
        }

        /// <summary>
        /// Append the *.log files to one file and call Windows Editor to display
        /// </summary>
        public bool AssembleAndShowDebugLogFiles(eDeviceType eDevType, string targetpath)
        {
            string LogFileName = "";
            string LogFileInput = "";
            int FilesToAccess = 0;
            StreamReader sr=null;
            StreamWriter sw=null;

            switch (eDevType)
            {
                case eDeviceType.eMaxumCompact:
                case eDeviceType.eMaxumCompactCIM:
                    {
                        LogFileName = targetpath + "\\bootcf.log";
                        FilesToAccess = 0;
                        bool bBoot2 = false;
                        bool bBoot1 = false;
                        // Creating bootcf.log first truncates any previous merged file, and a
                        // missing input leaves it empty. boot2.log is merged before boot1.log.
                        sw = File.CreateText(LogFileName);

                        // Inputs are built with "//" while the output uses "\\"; both forms are
                        // accepted by the Windows path APIs.
                        if (File.Exists(targetpath + "//boot2.log"))
                        {
                            FilesToAccess++;
                            bBoot2 = true;
                        }
                            
                        if (File.Exists(targetpath + "//boot1.log"))
                        {
                            FilesToAccess++;
                            bBoot1 = true;
                        }
                            
                        for (int LogFileCount = 1; LogFileCount <= FilesToAccess; LogFileCount++)
                        {
                            if (bBoot2 == true)
                            {
                                LogFileInput = targetpath + "//boot2.log";
                                bBoot2 = false;
                            }
                            else if (bBoot1 == true)
                            {
                                LogFileInput = targetpath + "//boot1.log";
                                bBoot1 = false;
                            }

                            sr = new StreamReader(LogFileInput);

                            string LogLine;
                            while ((LogLine = sr.ReadLine()) != null)
                            {
                                sw.WriteLine(LogLine);
                            }
                            sr.Close();
                        }

                        sw.Close();
                        if (sr != null)
                            sr.Close();

                        // The same merge is done for debug2.log then debug1.log into debugcf.log.
                        // This writer is closed after the switch.
                        LogFileName = targetpath + "\\debugcf.log";
                        FilesToAccess = 0;
                        bBoot2 = false;
                        bBoot1 = false;
                        sw = File.CreateText(LogFileName);

                        if (File.Exists(targetpath + "//debug2.log"))
                        {
                            FilesToAccess++;
                            bBoot2 = true;
                        }

                        if (File.Exists(targetpath + "//debug1.log"))
                        {
                            FilesToAccess++;
                            bBoot1 = true;
                        }

                        for (int LogFileCount = 1; LogFileCount <= FilesToAccess; LogFileCount++)
                        {
                            if (bBoot2 == true)
                            {
                                LogFileInput = targetpath + "//debug2.log";
                                bBoot2 = false;
                            }
                            else if (bBoot1 == true)
                            {
                                LogFileInput = targetpath + "//debug1.log";
                                bBoot1 = false;
                            }

                            sr = new StreamReader(LogFileInput);

                            string LogLine;
                            while ((LogLine = sr.ReadLine()) != null)
                            {
                                sw.WriteLine(LogLine);
                            }
                            sr.Close();
                        }

                        break;
                    }
                default:
                    {
                        LogFileName = targetpath + "\\debugflash.log";
                        sw = File.CreateText(LogFileName);
                        if (File.Exists(targetpath + "//SerialLog1.txt")) FilesToAccess++;
                        if (File.Exists(targetpath + "//SerialLog0.txt")) FilesToAccess++;

                        for (int LogFileCount = 1; LogFileCount <= FilesToAccess; LogFileCount++)
                        {
                            // entries from serillog1.txt needs to be processed first
                            if ((FilesToAccess == 2) && (LogFileCount == 1))
                                LogFileInput = targetpath + "//SerialLog0.txt";
                            else if (File.Exists(targetpath + "//SerialLog1.txt"))
                                LogFileInput = targetpath + "//SerialLog1.txt";
                            else
                                LogFileInput = targetpath + "//SerialLog0.txt";

                            if (File.Exists(LogFileInput))
                            {
                                sr = new StreamReader(LogFileInput);

                                string LogLine;
                                while ((LogLine = sr.ReadLine()) != null)
                                {
                                    sw.WriteLine(LogLine);
                                }
                            }
                            else
                            {
                                // skip this file
                            }
                        }
                        break;
                    }
            }

            sw.Close();
            if (sr != null)
                sr.Close();

            // Only the last merged file is opened in the editor. For Compact types that is
            // debugcf.log, not bootcf.log.
            ExternalExecutables.LaunchProgram(LaunchProgramType.NotePad, LogFileName);
            
            return true;
        }
    }
}
