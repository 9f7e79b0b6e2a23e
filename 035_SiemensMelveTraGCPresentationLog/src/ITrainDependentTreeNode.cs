/*
 * Tree node contract: per-train membership test plus a settable WPF Visibility.
 */
using System.Windows;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    public interface ITrainDependentTreeNode
    {
        bool IsTrainElement(int trainId);

        Visibility Visibility { get; set; }
    }
}
