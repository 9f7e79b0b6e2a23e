/*
 * View model with one string property that only the class itself can set, plus the usual property
 * change notification members.
 */
using System.ComponentModel;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    public class LatestChromVm : INotifyPropertyChanged
    {
        public string MyProperty { get; private set; }

        #region property changed

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Derived classes can override this to change how change notifications are raised.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
