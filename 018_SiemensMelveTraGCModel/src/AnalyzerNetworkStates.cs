/*
 * Names three network states for an analyzer: Unknown, Alive and Probing.
 */
using System;


using Siemens.MelveTra.GC.CommonUtilities;
using Csla;
using System.Windows.Threading;

namespace Siemens.MelveTra.GC.Model
{
    #region AnalyzerNetworkStates
    public enum AnalyzerNetworkStates
    {
        Unknown,
        Alive,
        Probing
    }
    #endregion
    
}
