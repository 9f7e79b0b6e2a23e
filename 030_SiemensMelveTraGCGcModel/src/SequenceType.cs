/*
 * Names the kinds of sequence, each with a Description attribute for display text;
 * ProcessAndCalibration's value 3 equals Process plus Calibration.
 */
using System;
using System.ComponentModel;

using Csla;
using Csla.Core;

namespace Siemens.MelveTra.GC.GcModel
{
    public enum SequenceType
    {
        [Description("Process")]           Process=1,
        [Description("Calibration")]       Calibration=2,
        [Description("Process+Calibration")] ProcessAndCalibration=3,
        [Description("Validation")]        Validation=4,
    }
}
