/*
 * Flags-enum variant of the enum-to-bool converter that keeps the last converted value in backup,
 * so ConvertBack can set or clear one bit and leave the others as they are. Both directions log
 * the instance id, the inputs and the result.
 */
using System;
using System.Globalization;

using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    public class EvalFlagEnumToBooleanConverter : EvalEnumToBooleanConverter
    {
        private static int _instanceCount;
        private readonly int _instanceId;

        public EvalFlagEnumToBooleanConverter()
        {
            // Each instance takes the next number from a static counter. The number is used only
            // in log messages to tell instances apart.
            _instanceId = _instanceCount = _instanceCount + 1;

            var t = OBJECT.CS3Trace(this);
            t.Info(msg => string.Format("Instance {0}", _instanceId));
        }

        public override object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            
            var t = OBJECT.CS3Trace(this);

            object res = ConvertBackImpl(value, targetType, parameter, culture);

            t.Info(
                instanceCount => _instanceId,
                msg => string.Format("value = {0}, parameter= {1}, backup= {2}, res={3}", value.ToString(), parameter.ToString(), backup.ToString(), res));

            return res;
        }
        public override object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
           
            var t = OBJECT.CS3Trace(this);

            // Stored before conversion so that a later ConvertBack on this instance merges into
            // it. If several bindings share one instance, backup holds whichever value that
            // instance converted last.
            backup = value;

            object res = ConvertImpl(value, targetType, parameter, culture);
            t.Info(
               instanceCount => _instanceId,
               msg => string.Format("value = {0}, parameter= {1}, backup= {2}, res={3}", value.ToString(), parameter.ToString(), backup.ToString(), res));

            return res;
        }

    }
}
