using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Accessor to search for a analyzer
    /// </summary>
    public interface IDtoGcAnalyzerAccessor : IDtoAccessor<IDtoGcAnalyzer, DtoGcAnalyzerConnectCriteria>
    {
        /// <summary>
        /// Starts the transaction.
        /// </summary>
        void StartTransaction();
        /// <summary>
        /// Commits the transaction.
        /// </summary>
        void CommitTransaction();
        /// <summary>
        /// Rollbacks the transaction.
        /// </summary>
        void RollbackTransaction();
    }
}
