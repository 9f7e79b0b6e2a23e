/*
 * Shows a view for an application and method in a named region, or shows a given untyped object.
 */
using Microsoft.Practices.Composite.Regions;

namespace Common
{
    public interface ISimDisService
    {
        #region Public Methods

        void ShowSimDisView(string regionName, int appId, int metId);

        void ShowSimDisObject(object simDisObject);
        #endregion
    }
}
