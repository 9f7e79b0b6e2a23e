/*
 * Declares small contracts shared across the model. These are deferred deletion with an ordering
 * value, links to a parent analyzer, application and object, and hardware elements keyed by
 * hardware id that report which applications use them.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Csla.Core;
using Csla;
namespace Siemens.MelveTra.GC.Model
{
    internal interface IDeferredDeletion
    {
        void DoDelete();

        int DeleteOrder { get; }
    }

    public interface IAnalyzerAware
    {
        GcAnalyzer ParentAnalyzer { get;}
        GcApplication ParentApplication { get; }
        string ReportDirty { get; }
        IAnalyzerAware ParentObject { get; set; }
    }

    public interface ISystemHardwareElement
    {
        string HardwareId { get; }
        bool IsUsedInApplication(int appId);
        string ApplicationNames { get; }
    }

    /// <summary>
    /// Being internal, this lets only this assembly call RefreshApplicationContainment.
    /// </summary>
    internal interface IInternalSystemHardwareElement : ISystemHardwareElement
    {
        void RefreshApplicationContainment();
    }
}
