/*
 * Works out where the data logger keeps its files under the common data path, and loads, checks
 * and saves its XML configuration. The DataLoggerConfig getter first makes sure the folders exist,
 * then reads the config file. If the file is missing or cannot be read, it falls back to built-in
 * defaults and writes them through the setter. The setter checks and adjusts the values before
 * writing them. Analyzer configurations are kept as separate files in their own subfolder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.IO;


using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
    public static class DataLoggerConfiguration
    {
        #region Properties

        public static string DataLoggerDir
        {
            get
            {
                return Path.Combine(FileHelper.GetCommonDataPath(), "DataLogger");
            }
        }
        public static string DataLoggerConfigFile
        {
            get
            {
                // These sub-paths are joined with a literal backslash instead of Path.Combine, so
                // they follow Windows separators.
                return DataLoggerDir + @"\DataLoggerConfiguration.xml";
            }
        }
        public static string AnalyzerConfigDir
        {
            get
            {
                return DataLoggerDir + @"\AnalyzerConfigurations";
            }
        }

        public static string DefaultArchivesDir
        {
            get
            {
                return DataLoggerDir+@"\Archives";
            }
        }

        #endregion

        public static DataLoggerConfig DataLoggerConfig
        {
            get
            {
                // All three folders are created before any read, so the default archive folder
                // exists before the setter checks for it.
                FileHelper.CheckDirectory(DataLoggerDir);
                FileHelper.CheckDirectory(AnalyzerConfigDir);
                FileHelper.CheckDirectory(DefaultArchivesDir);

                var defaultConfig = new DataLoggerConfig
                                        {
                                            ArchivesDirectory = DefaultArchivesDir,                                            
                                            MaxArchiveSizeInMB = 3500, 
                                            MaxArchivesCount = 0,
                                            SupervisorIntervalInMinutes = 3,
                                            AnalyzerRecoveryInMinutes = 1440,
                                            AnalyzerTime_UpdateInSeconds= 60
                                        };
                
                var configFile = new FileInfo(DataLoggerConfigFile);
                // When there is no file, the defaults are saved through the setter, so the read
                // below picks up that freshly written file.
                if (!configFile.Exists)
                {
                    DataLoggerConfig = defaultConfig;
                }

                try
                {
                    var configContent = Serializer.Deserialize<DataLoggerConfig>(DataLoggerConfigFile);
                    // A zero update interval becomes 60 seconds, and the recovery time is reset to
                    // 1440 minutes along with it, even if the file gave another value.
                    if (configContent.AnalyzerTime_UpdateInSeconds==0) { configContent.AnalyzerTime_UpdateInSeconds = 60; configContent.AnalyzerRecoveryInMinutes = 1440; }
                    return configContent;
                }
                catch(Exception e)
                {
                    var tracer = new CS3Trace(null);
                    tracer.LogException(e);
                    // Saves the defaults, and the return then runs this getter again, so the
                    // result comes from the rewritten file.
                    DataLoggerConfig = defaultConfig;
                    return DataLoggerConfig;
                }               
            }

            set
            {
                var tracer = new CS3Trace(null);

                var newConfig = value;

                // An archive folder that does not exist is swapped for the default one instead of
                // being created.
                if(!Directory.Exists(newConfig.ArchivesDirectory))
                {
                    tracer.Warn(Invalid_Path => newConfig.ArchivesDirectory, Using_Default_Path => DefaultArchivesDir);

                    newConfig.ArchivesDirectory = DefaultArchivesDir;                    
                }

                // Caps the archive size, so 5000 becomes 3500 and 2000 stays 2000.
                newConfig.MaxArchiveSizeInMB = Math.Min(3500L, newConfig.MaxArchiveSizeInMB);

                tracer.Info(Config => newConfig.ToString2(true));                

                Serializer.Serialize(newConfig, DataLoggerConfigFile);
            }
        }
        

        public static List<AnalyzerConfig> ReadPersistedAnalyzerConfigurations()
        {
            return AnalyzerConfig.ReadAllFromDir(AnalyzerConfigDir);
        }
        
        /// <summary>
        /// Extension method that saves one analyzer configuration into the shared analyzer folder.
        /// </summary>
        public static void PersistConfig(this AnalyzerConfig config)
        {
            config.SaveToDir(AnalyzerConfigDir);
        }

        public static void DeleteConfig(this AnalyzerConfig config)
        {
            config.DeleteFromDir(AnalyzerConfigDir);
        }

    }
}
