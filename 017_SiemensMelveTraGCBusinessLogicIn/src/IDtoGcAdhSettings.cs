/*
 * Read-only settings: loop, unit, an optional default application id and an AdhHciFormats value.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcAdhSettings
    {
        int Loop { get; }
        int Unit { get; }
        int? DefaultApplicationId { get; }
        AdhHciFormats Format { get; }
    }
}
