/*
 * Loads and stores chart colour settings as binary-serialized files with the .colors extension in
 * the install directory. GetList scans that folder, deserializes each file through BuildObject and
 * names each result after its file. StoreObject writes one setting to a file named after the
 * setting. All reads and writes share one formatter whose binder limits which types a file may
 * contain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.Chart;

namespace Siemens.MelveTra.GC.DataAccess.LocalDataAccess.LocalSettings
{
    internal class ColorSettingFactory
    {
        static private string EXTENSION = ".colors";
        /// <summary>
        /// One formatter is shared by every read and write, so every file goes through the same
        /// type check in ColorSettingBinder.
        /// </summary>
        static private BinaryFormatter formatter = new BinaryFormatter { Binder = new ColorSettingBinder() };

        /// <summary>
        /// Files that fail to deserialize come back as null from BuildObject and are left out, so
        /// the list holds only readable settings.
        /// </summary>
        public static List<IColorSetting> GetList()
        {
            List<IColorSetting> data = new List<IColorSetting>();
            DirectoryInfo di = new DirectoryInfo(FileHelper.GetInstallPath());
            FileInfo[] fi = di.GetFiles("*" + EXTENSION);

            foreach (FileInfo file in fi)
            {
                IColorSetting obj = BuildObject(file);
                if (obj != null)
                {
                    if (file.Name.Contains(EXTENSION))
                    {
                        // The name is the file name with the last extension cut off; for example
                        // "Dark.colors" gives index 4 and Name "Dark".
                        int index = file.Name.LastIndexOf(EXTENSION);
                        obj.Name = file.Name.Remove(index);
                    }
                    
                    data.Add(obj);
                }
            }
            return data;
        }

        /// <summary>
        /// Returns null when the stream cannot be deserialized or holds something other than
        /// IChartColors; any exception from Deserialize, including the binder's rejection, lands in
        /// the catch.
        /// </summary>
        public static IColorSetting BuildObject(FileInfo file)
        {
            Stream opticStream = file.Open(FileMode.Open, FileAccess.Read, FileShare.Read);
            IChartColors obj = null;
            try
            {
                obj = formatter.Deserialize(opticStream) as IChartColors;
            }
            catch (Exception)
            {
                // return null
            }
            opticStream.Close();
            return obj;
        }
        public static void StoreObject(IColorSetting data)
        {
            DirectoryInfo di = new DirectoryInfo(FileHelper.GetInstallPath());
            // The file name comes from data.Name, and FileMode.Create replaces a file that already
            // has that name.
            FileInfo fi = new FileInfo(di.FullName + "\\" + data.Name+EXTENSION);
            Stream opticStream = fi.Open(FileMode.Create, FileAccess.Write);
            formatter.Serialize(opticStream, data);
            opticStream.Close();
        }

        /// <summary>
        /// Resolves each type named in the stream and throws SerializationException for any type
        /// outside the allowed set, which makes the read fail.
        /// </summary>
        private sealed class ColorSettingBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && IsAllowed(type))
                {
                    return type;
                }
                throw new SerializationException("Type not allowed in color settings: " + typeName);
            }

            /// <summary>
            /// Arrays are judged by their element type, recursively. Primitives, enums and strings
            /// are allowed, as is any type from the assemblies of IChartColors, ColorSettingFactory
            /// or System.Drawing.Color.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                return type.IsPrimitive || type.IsEnum || type == typeof(string)
                    || type.Assembly == typeof(IChartColors).Assembly
                    || type.Assembly == typeof(ColorSettingFactory).Assembly
                    || type.Assembly == typeof(System.Drawing.Color).Assembly;
            }
        }
    }
}
