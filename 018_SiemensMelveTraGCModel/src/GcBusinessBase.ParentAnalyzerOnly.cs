using System;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using GcNet.DataLogger.Contracts;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Ancestors of GC business objects
    /// </summary>
    [Serializable]
    public class GcBusinessBase<T> : BusinessBase<T>
        where T : GcBusinessBase<T>
    {
        /// <summary>
        /// Parent analyzer
        /// </summary>
        public GcAnalyzer ParentAnalyzer { get; internal set; }
    }
}
