using System;
using System.Windows;
using Siemens.MelveTra.Common.Entity;
using Siemens.MelveTra.GC.AuthManage;
using Siemens.MelveTra.GC.AuthManage.Entity;
using Siemens.MelveTra.GC.BscPrtMgr;
using Siemens.MelveTra.GC.Csla.BaseObject;
using Siemens.MelveTra.GC.CU.Utils;
using Siemens.MelveTra.GC.PeakModule.Entity;
using Siemens.MelveTra.GC.UI.Common;
using Siemens.MelveTra.Instrument.DataObject;
using Siemens.MelveTra.PL.UI.Prompts;
using Siemens.MelveTra.Security;
using Siemens.MelveTra.UtilityClass;

namespace Siemens.MelveTra.GC.PeakModule
{
    /// <summary>
    /// Selects how a peak's retention window is specified when configuring analyzer peak settings.
    /// </summary>
    public enum PeakRetentionWindowOption
    {
        /// <summary>
        /// Window bounds are taken relative to the expected retention time.
        /// </summary>
        Relative,
        /// <summary>
        /// Window bounds are given as absolute times.
        /// </summary>
        Absolute
    }
}
