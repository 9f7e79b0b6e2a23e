using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public static class ValidValuesForDatatypeProvider
    {
        /// <summary>
        /// Returns a list of all available IO-Datatypes
        /// </summary>
        /// <returns>a list of all available IO-Datatypes
        /// </returns>
        public static List<IoDataType> GetValidValues()
        {
            // The five basic types are always returned, in the order they are added here.
            WindowContext windowContext = WindowContext.Instance;
            List<IoDataType> validValues = new List<IoDataType>();
            validValues.Add(IoDataType.Unknown);
            validValues.Add(IoDataType.MiliAmpere0To20);
            validValues.Add(IoDataType.MiliAmpere4To20);
            validValues.Add(IoDataType.Volt0To10);
            validValues.Add(IoDataType.Volt2To10);

            // The six Namur and unclamped types are added only when the window context has a current analyzer
            // whose capabilities report SupportsIoDataTypeMax. Otherwise the list holds just the
            // five basic types.
            if ((windowContext != null) &&
                 (windowContext.CurrentAnalyzer != null) &&
                (windowContext.CurrentAnalyzer.Capabilities.Capabilities.SupportsIoDataTypeMax))
            {
                validValues.Add(IoDataType.NamurMiliAmpere4To20);
                validValues.Add(IoDataType.NamurMiliAmpere4To20WithLowerFailsafe);
                validValues.Add(IoDataType.NamurMiliAmpere4To20WithUpperFailsafe);
                validValues.Add(IoDataType.NamurMiliAmpere4To20WithLowerUpperFailsafe);
                validValues.Add(IoDataType.MiliAmpere4To20NoClamping);
                validValues.Add(IoDataType.MiliAmpere0ToFullscaleNoClamping);
            }

            return validValues;
        }
    }
}
