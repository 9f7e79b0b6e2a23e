/*
 * Carries a loop number, a unit number, an optional default application id and a format value as a
 * plain settable record behind IDtoGcAdhSettings.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcAdhSettings : IDtoGcAdhSettings
    {
        #region IDtoGcAdhSettings Members

        public int Loop { get; set; }
        public int Unit { get; set; }
        public int? DefaultApplicationId { get; set; }
        public AdhHciFormats Format { get; set; }
        #endregion
    }
}
