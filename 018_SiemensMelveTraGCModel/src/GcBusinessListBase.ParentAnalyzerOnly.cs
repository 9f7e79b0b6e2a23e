using System;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using GcNet.DataLogger.Contracts;


namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Ancestors of GC business lists 
    /// (that are not part of groups
    /// and that have no parent analyzer)
    /// </summary>
    [Serializable]
    public class GcBusinessListBase<T, T2> : BusinessListBase<T, T2>
        where T : GcBusinessListBase<T, T2>
        where T2: GcBusinessBase<T2>

    {
        /// <summary>
        /// Parent analyzer
        /// </summary>
        public GcAnalyzer ParentAnalyzer { get; internal set; }
    }
}
