/*
 * Base user control that gives derived views property-change notification and a dispose pattern in
 * which Dispose(bool) runs its work once and then marks the object disposed.
 */
using System;
using System.ComponentModel;

namespace UiCommon.Views
{
  public class UserControlBase : System.Windows.Controls.UserControl, INotifyPropertyChanged, IDisposable
  {
    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #region IDisposable Support
    protected bool _isDisposed = false;

    public void Dispose()
    {
      Dispose(true);
    }

    /// <summary>
    /// Derived classes override this and call base; if suppressing finalization throws, _isDisposed
    /// is reset to false and the exception rethrown, so the flag is set only after success.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!_isDisposed)
      {
        try
        {
          if (disposing)
          {
            GC.SuppressFinalize(this);
          }
        }
        catch (Exception)
        {
          _isDisposed = false;
          throw;
        }
      }
      _isDisposed = true;
    }
    #endregion
  }
}
