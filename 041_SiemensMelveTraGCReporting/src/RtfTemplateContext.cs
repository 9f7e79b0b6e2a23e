using System;
using System.Windows.Controls;

using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Siemens.MelveTra.GC.Model;
using System.Linq;


namespace Siemens.MelveTra.GC.Reporting
{
    public class RtfTemplateContext
    {
        /// <summary>
        /// Lookup order is the three model assemblies, then GcPL.UserControls, then the calling
        /// assembly and mscorlib, then GcPL.BaseUserControls. Returns null when none of them has
        /// the type.
        /// </summary>
        public static Type GetTypeEx(string fullTypeName)
        {
            // we cannot lookup assembly from local machine data, because
            // the report might be generated at the server side where
            // the assembly isn't available at all.
            // instead we hardcode assemblies that might be interesting:
            var assemblies = new[] {  typeof(Analyzer).Assembly,
                                      typeof(GcAnalyzer).Assembly,
                                      typeof(IDataLoggerDataContract).Assembly,
                                  };

            var t = assemblies.Select(a => a.GetType(fullTypeName))
                                   .FirstOrDefault(x => x != null);

            if (t == null) t = Type.GetType(fullTypeName + ", GcPL.UserControls");
            if (t == null) t = Type.GetType(fullTypeName);
            if (t == null) t = Type.GetType(fullTypeName + ", GcPL.BaseUserControls");

            return t;
        }
    }
}
