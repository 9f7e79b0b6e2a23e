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
            validValues.Add(IoDataType.Integer);
            validValues.Add(IoDataType.Float);
            validValues.Add(IoDataType.Timedfloat);
            validValues.Add(IoDataType.DateTime);
            validValues.Add(IoDataType.String);

            // The six Max types are added only when the window context has a current analyzer
            // whose capabilities report SupportsIoDataTypeMax. Otherwise the list holds just the
            // five basic types.
            if ((windowContext != null) &&
                 (windowContext.CurrentAnalyzer != null) &&
                (windowContext.CurrentAnalyzer.Capabilities.Capabilities.SupportsIoDataTypeMax))
            {
                validValues.Add(IoDataType.MaxInteger32);
                validValues.Add(IoDataType.MaxInteger64);
                validValues.Add(IoDataType.MaxString);
                validValues.Add(IoDataType.MaxDouble);
                validValues.Add(IoDataType.MaxDateTime);
                validValues.Add(IoDataType.MaxTimedDouble);
            }

            return validValues;
        }
    }
}
