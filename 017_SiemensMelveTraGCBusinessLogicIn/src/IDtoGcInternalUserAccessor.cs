using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads IDtoGcInternalUser records; callers dispose it after use.
    /// </summary>
    public interface IDtoGcInternalUserAccessor : IDtoAccessor<IDtoGcInternalUser, DtoGcInternalUserCriteria>, IDisposable
    {
    }
}
