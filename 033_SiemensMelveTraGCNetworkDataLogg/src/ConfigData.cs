/*
 * Holds the serializable settings for the logger and for each analyzer it watches. The logger
 * settings cover where archives go, how large and how many they may grow, and how often periodic
 * work runs. Each AnalyzerConfig owns one ObserverConfig, which owns one switch object each for
 * alarms, results and chromatograms. The convenience properties on AnalyzerConfig rewrite those
 * switches together. Each AnalyzerConfig is saved as its own file named AnalyzerConfig_<id>.xml,
 * and ReadAllFromDir loads every such file back, dropping the ones that fail to read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;
using System.Linq;

using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Network.DataLogger.Contracts
{
    [DataContract]
    public class DataLoggerConfig
    {
        [DataMember]
        public string ArchivesDirectory
        {
            get;
            set;
        }

        /* Maximum size of a single database file */
        [DataMember]
        public Int64 MaxArchiveSizeInMB
        {
            get;
            set;
        }

        /* Maximum number of archived database files, excluding the current one */
        [DataMember]
        public Int64 MaxArchivesCount
        {
            get;
            set;
        }

        /// <summary>
        /// The interval settings carry their unit only in the name; this class stores plain counts
        /// and does no conversion or range check.
        /// </summary>
        [DataMember]
        public Int64 SupervisorIntervalInMinutes
        {
            get;
            set;
        }

        [DataMember]
        public Int64 AnalyzerRecoveryInMinutes
        {
            get;
            set;
        }

        [DataMember]
        public Int64 AnalyzerTime_UpdateInSeconds
        {
            get;
            set;
        }
    }

    [DataContract]
    public class ObserverConfig
    {
        [DataMember]
        public AlarmLogConfig AlarmLogConfig { get; set; } 

        [DataMember]
        public ResultConfig ResultConfig{get; set; }

        [DataMember]
        public ChromatogramConfig ChromatogramConfig { get; set; }

        /// <summary>
        /// Creates all three switch objects so that Any, ToString and the AnalyzerConfig properties
        /// can dereference them without null checks.
        /// </summary>
        public ObserverConfig() 
        {
            this.ResultConfig = new ResultConfig();
            this.ChromatogramConfig = new ChromatogramConfig();
            this.AlarmLogConfig = new AlarmLogConfig();
        }

        /// <summary>
        /// True when anything at all is recorded: alarms, results, or any of the three chromatogram
        /// levels.
        /// </summary>
        public bool Any()
        {
            return AlarmLogConfig.Enabled || ResultConfig.Enabled || ChromatogramConfig.Any();
        }

        /// <summary>
        /// The three chromatogram digits follow basic, comprehensive, on-alarm order. Example:
        /// alarms on, results off, and basic plus on-alarm chromatograms on gives
        /// Alarms/Results/Chroms=1/0/101.
        /// </summary>
        public override string ToString()
        {
            var c = this.ChromatogramConfig;
            bool[] chromEnabled = new bool[] { c.LevelBasicEnabled, c.LevelComprehensiveEnabled, c.LevelOnAlarmEnabled  }; 

            return String.Format("Alarms/Results/Chroms={0}/{1}/{2}",
               AlarmLogConfig.Enabled ? 1 : 0,
               ResultConfig.Enabled ? 1 : 0,
               String.Join( "", chromEnabled.Select( b => b ? "1" : "0" ).ToArray() ) );
        }
    }

    
    [DataContract]
    public class AlarmLogConfig
    {
        [DataMember]
        public bool Enabled { get; set; }
    } // AlarmLogConfig {}


    [DataContract]
    public class ResultConfig
    {
        [DataMember]
        public bool Enabled { get; set; }
    }


    [DataContract]
    public class ChromatogramConfig
    {
        [DataMember]
        public bool LevelBasicEnabled { get; set; }

        [DataMember]
        public bool LevelComprehensiveEnabled { get; set; }

        [DataMember]
        public bool LevelOnAlarmEnabled { get; set; }

        // returns true when at least one of the chrom options is enabled 
        public bool Any()
        {
            return
                LevelBasicEnabled ||
                LevelComprehensiveEnabled ||
                LevelOnAlarmEnabled;
        }
    }

    [DataContract]
    public class AnalyzerConfig
    {
        /// <summary>
        /// Order fixes the position of each member in the serialized form, independent of
        /// declaration order.
        /// </summary>
        [DataMember(Order = 1)]public string IpAddress { get; set; }
        [DataMember(Order = 2)]public String SerialNumber { get; set; }
        [DataMember(Order = 3)]public String Name { get; set; }
        [DataMember(Order = 4)]public ObserverConfig ObserverConfig { get; set; }
        [DataMember(Order = 5)]public Boolean IsDataExportOn { get; set; }

        [DataMember(Order = 6)]public String ServiceError { get; set; }

        public AnalyzerConfig(String ip, String sno, String name) 
        {
            IpAddress = ip;
            SerialNumber = sno;
            Name = name;
            ObserverConfig = new ObserverConfig(); 
        }

        /// <summary>
        /// Reading gives ObserverConfig.Any. Setting true turns on alarms and results and replaces
        /// the chromatogram switches with basic level only, which clears comprehensive and
        /// on-alarm. Setting false turns everything off but leaves IsDataExportOn untouched.
        /// </summary>
        public Boolean IsLogging
        {
            get 
            {
                return ObserverConfig.Any();
            }
            set {
                if (value) {
                    ObserverConfig.AlarmLogConfig.Enabled = true;
                    ObserverConfig.ResultConfig.Enabled = true;
                    ObserverConfig.ChromatogramConfig = new ChromatogramConfig { LevelBasicEnabled = true };
                }
                else {
                    ObserverConfig.AlarmLogConfig.Enabled = false;
                    ObserverConfig.ResultConfig.Enabled = false;
                    ObserverConfig.ChromatogramConfig = new ChromatogramConfig();
                }
            }
        }

        /// <summary>
        /// Setting true replaces the chromatogram switches with a fresh object, so comprehensive
        /// and on-alarm are cleared. Setting false clears only basic and keeps the other levels.
        /// </summary>
        public Boolean IsLoggingWithChromatograms
        {
            get 
            {
                return ObserverConfig.ChromatogramConfig.LevelBasicEnabled;
            }
            set 
            {
                if (value) {
                    ObserverConfig.ChromatogramConfig = new ChromatogramConfig { LevelBasicEnabled = true };
                }
                else {
                    ObserverConfig.ChromatogramConfig.LevelBasicEnabled = false;
                }
            }
        }

        /// <summary>
        /// Mirrors IsLoggingWithChromatograms for the on-alarm level. True leaves on-alarm as the
        /// only chromatogram level; false clears just on-alarm.
        /// </summary>
        public Boolean IsLoggingChromatogramsOnAlarm
        {
            get 
            {
                return ObserverConfig.ChromatogramConfig.LevelOnAlarmEnabled;
            }
            set 
            {
                if (value) {
                    ObserverConfig.ChromatogramConfig = new ChromatogramConfig { LevelOnAlarmEnabled = true };
                }
                else {
                    ObserverConfig.ChromatogramConfig.LevelOnAlarmEnabled = false;
                }
            }
        }

        public AnalyzerConfig() { ObserverConfig = new ObserverConfig(); }

        /// <summary>
        /// True only when no observer switch is on and data export is off too.
        /// </summary>
        public Boolean IsAllOff() { return !ObserverConfig.Any() && !IsDataExportOn; }

        public AnalyzerConfig DeepCopy() { return Serializer.DeepCopy<AnalyzerConfig>(this); }

        public void SaveToDir(String dirPath) 
        {
            Serializer.Serialize(this, Path.Combine(dirPath, FileName));
        }

        public void DeleteFromDir(String dirPath)
        {
            File.Delete(Path.Combine(dirPath, FileName));
        }

        /// <summary>
        /// The file pattern matches the names FileName produces, so every file written by SaveToDir
        /// is found. Unreadable files come back null from ReadFromFile and are filtered out, so one
        /// bad file does not stop the rest from loading.
        /// </summary>
        public static List<AnalyzerConfig> ReadAllFromDir(String dirPath)
        {
            return Directory.GetFiles(dirPath, "AnalyzerConfig_*.xml").Select(filename => ReadFromFile(filename)).Where(ac => null != ac).ToList();
        }

        /// <summary>
        /// Any exception during deserialization is traced with the file name and turned into a null
        /// result instead of propagating.
        /// </summary>
        public static AnalyzerConfig ReadFromFile(String filename)
        {
            try {
                return Serializer.Deserialize<AnalyzerConfig>(filename);
            }
            catch (Exception e) {
                new CS3Trace().Error(Filename => filename, Exception => e.Message);
                return null;
            }
        }

        /// <summary>
        /// Uses SerialNumber when it is non-empty. When SerialNumber is null or empty, IpAddress
        /// fills the slot instead, so changing either value changes the file that SaveToDir and
        /// DeleteFromDir touch.
        /// </summary>
        public String FileName
        {
            get { return String.Format("AnalyzerConfig_{0}.xml", (SerialNumber==null || SerialNumber.Length==0) ? IpAddress : SerialNumber); }
        }

        /// <summary>
        /// Unlike ObserverConfig.ToString, the data export flag is formatted as the bool's own text
        /// rather than as a 1 or 0 digit.
        /// </summary>
        public override String ToString()
        {
            var c = this.ObserverConfig.ChromatogramConfig;
            bool[] chromEnabled = new bool[] { c.LevelBasicEnabled, c.LevelComprehensiveEnabled, c.LevelOnAlarmEnabled  }; 

            return String.Format("Alarms/Results/Chroms/DataExport={0}/{1}/{2}/{3}",
               ObserverConfig.AlarmLogConfig.Enabled ? 1 : 0,
               ObserverConfig.ResultConfig.Enabled ? 1 : 0, 
               String.Join( "", chromEnabled.Select( b => b ? "1" : "0" ).ToArray() ),
               IsDataExportOn);
        }
    } // AnalyzerConfig

}
