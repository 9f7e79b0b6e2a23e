// Replacement for the CSLA .NET 3.x framework (not served here): Csla.Wpf.DataDecoratorBase, a
// decorator that tells its subclass when the data object it shows (its DataContext) changes.
using System.Windows.Controls;

namespace Csla.Wpf
{
    public abstract class DataDecoratorBase : Decorator
    {
        protected DataDecoratorBase()
        {
            DataContextChanged += (sender, e) => DataObjectChanged();
        }

        /// <summary>Called when the data object changed.</summary>
        protected virtual void DataObjectChanged()
        {
        }
    }
}
