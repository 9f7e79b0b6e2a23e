/*
 * Wraps an IntEvent model for WPF binding, converting start and stop times, and the value of
 * peak-width events, between the model's stored form and display time with DisplayValueConversion.
 * It listens to the model's PropertyChanged and raises its own notices for StartTime and StopTime,
 * and for UseStopTime when Type changes. Validation is passed to the model's IDataErrorInfo, but
 * only for the two time properties. Dispose just detaches the handler and leaves the model to its
 * owner.
 */
using System;
using System.ComponentModel;
using Siemens.MelveTra.GC.GcModel;
using Csla.Wpf;
using Common;


namespace Siemens.MelveTra.GC.IntegrationEventModule
{
  #region ModelEventViewModel
  public class IntEventVm : ViewModel<IntEvent>, IDataErrorInfo, IDisposable
  {
    #region constructor

    public IntEventVm(IntEvent e)
    {
      // Set before Model is assigned, so the base class does not take over the wrapped event's
      // lifetime.
      ManageObjectLifetime = false;
      Model = e;
      // Removed again in Dispose; until then the model's event keeps this view model reachable.
      Model.PropertyChanged += OnModelPropertyChanged;
    }

    #endregion

    #region public properties

    #region public properties Start

    public float StartTime
    {
      get
      {
        // Zero is returned when there is no model, so a binding never reads through a null.
        float startPoint = 0;
        if (Model != null)
        {
          // The model holds the stored value; the getter converts it to display time and the
          // setter converts back.
          startPoint = (float)DisplayValueConversion.SecondsToDisplayTime(Model.StartTime);
        }

        return startPoint;
      }
      set
      {
        if (Model != null)
        {
          Model.StartTime = (float)DisplayValueConversion.DisplayTimeToSeconds(value);
        }
      }
    }

    #endregion

    #region public properties Stop

    public float StopTime
    {
      get
      {
        float stopPoint = 0;
        if (Model != null)
        {
          stopPoint = (float)DisplayValueConversion.SecondsToDisplayTime(Model.StopTime);
        }
        return stopPoint;
      }
      set
      {
        if (Model != null)
        {
          Model.StopTime = (float)DisplayValueConversion.DisplayTimeToSeconds(value);
        }
      }
    }

    #endregion

    #region public properties Value

    public float Value
    {
      get
      {
        float returnValue = 0;
        if (Model != null)
        {
          // Only SetPeakWidth stores a time in Value, so only that type is converted; any other
          // type passes its number through unchanged.
          if (Model.Type == IntegrationType.SetPeakWidth)
          {
            returnValue = (float)DisplayValueConversion.SecondsToDisplayTime(Model.Value);
          }
          else
          {
            returnValue = Model.Value;
          }
        }
        return returnValue;
      }
      set
      {
        if (Model != null)
        {
          if (Model.Type == IntegrationType.SetPeakWidth)
          {
            Model.Value = (float)DisplayValueConversion.DisplayTimeToSeconds(value);
          }
          else
          {
            Model.Value = value;
          }
        }
      }
    }

    #endregion

    #region public properies UseStopTime

    public bool UseStopTime
    {
      get
      {
        // False when no model is attached.
        return Model != null && Model.UseStopTime;
      }
    }

    #endregion

    #endregion

    #region non public methods

    /// <summary>
    /// Value changes are not forwarded. A Type change raises UseStopTime because the getter reads
    /// that flag from the model.
    /// </summary>
    private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch(e.PropertyName)
      {
        case "StartTime":
        case "StopTime":
          OnPropertyChanged(e.PropertyName);
          break;
        case "Type":
          OnPropertyChanged("UseStopTime");
          break;
        default:
          break;
      }
    }
    #endregion

    #region IDataErrorInfo
    string IDataErrorInfo.Error
    {
      get
      {
        return ((IDataErrorInfo)Model).Error;
      }
    }

    string IDataErrorInfo.this[string propertyName]
    {
      get
      {
        string msg = null;
        // Every other property returns null, which WPF treats as no error.
        if (propertyName == "StartTime" || propertyName == "StopTime")
        {
          msg = ((IDataErrorInfo)Model)[propertyName];
        }
        return msg;
      }
    }
    #endregion

    #region iDisposable

    /// <summary>
    /// replaces the cslas, because we don't want the method dispose the model
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      // The guard means a second Dispose only sets the flag again.
      if (!_isDisposed)
      {
        try
        {
          if (disposing)
          {
            System.GC.SuppressFinalize(this);
          }
          if (Model != null)
            Model.PropertyChanged -= OnModelPropertyChanged;
        }
        catch (Exception)
        {
          // The flag is cleared before rethrowing, so a later Dispose can try to detach again.
          _isDisposed = false;
          throw;
        }
      }
      _isDisposed = true;
    }

    public void Dispose()
    {
      Dispose(true);
    }

    protected bool _isDisposed;

    #endregion
  }
  #endregion
}
