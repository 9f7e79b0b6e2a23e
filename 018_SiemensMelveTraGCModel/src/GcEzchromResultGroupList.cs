/*
 * Holds a read-only list of Ezchrom result groups for one application, loaded through an active
 * data source and then kept in step with that source's change notifications. A child fetch queries
 * the source by application id, builds one item per returned DTO, and then subscribes to the
 * source's update event. The handler updates, inserts or removes items, finding them by five
 * matching ids. Each change briefly lifts the read-only flag and stamps LastUpdate. Release
 * disposes the source.
 */
namespace Siemens.MelveTra.GC.Model
{
  using System;
  using System.Linq;

  using Csla;

  using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

  [Serializable]
  public class GcEzchromResultGroupList : GcReadOnlyListBase<GcEzchromResultGroupList, GcEzchromResultGroup>
  {
    private DateTime _lastUpdate;
    private ActiveDataSource<IDtoGcEzchromResultGroup, IDtoGcEzchromResultGroupAccessor, DtoGcEzchromResultGroupCriteria> _ads;

    public DateTime LastUpdate
    {
      get => _lastUpdate;
      set => SetProperty("LastUpdate", ref _lastUpdate, value);
    }

    private GcEzchromResultGroupList()
    {
    }

    internal static GcEzchromResultGroupList GetEzchromResultGroup(GcAnalyzer analyzer, GcApplication application)
    {
      // CSLA's FetchChild creates the list through the private constructor and calls Child_Fetch
      // with these same two arguments.
      return DataPortal.FetchChild<GcEzchromResultGroupList>(analyzer, application);
    }

    private void Child_Fetch(GcAnalyzer analyzer, GcApplication application)
    {
      _ads = new ActiveDataSource<IDtoGcEzchromResultGroup, IDtoGcEzchromResultGroupAccessor, DtoGcEzchromResultGroupCriteria>(analyzer);
      ParentObject = application;
      var queryParameter = new DtoGcEzchromResultGroupCriteria
                             {
                               ApplicationId = application.Id
            };

      var lstDto = _ads.QueryActiveList(queryParameter);
      // Events are off while the list is filled, so the individual Add calls do not each raise a
      // list-changed notification.
      RaiseListChangedEvents = false;
      // Add is refused while the list is read-only, so the flag is lifted only for the duration of
      // the load.
      IsReadOnly = false;
      LastUpdate = DateTime.Now;
      foreach (var dto in lstDto)
      {
        var ezchromResultGroup = GcEzchromResultGroup.BuildEzchromResultGroup(application, dto);
        Add(ezchromResultGroup);
      }

      IsReadOnly = true;

      // The subscription comes after loading, so notifications are handled only once the initial
      // list is complete.
      _ads.UpdateEvent += _ads_UpdateEvent;
      RaiseListChangedEvents = true;
    }

    private void _ads_UpdateEvent(object sender, GenericEventArgs<IDtoGcEzchromResultGroup> e)
    {
      var dto = e.ValueObject;
      if (dto == null)
      {
        return;
      }

      if (e.NotificationType == ActiveDataNotificationType.Update)
      {
        IsReadOnly = false;
        LastUpdate = DateTime.Now;
        IsReadOnly = true;
        // An item matches only when its application, stream, method, channel and group ids all
        // equal those of the DTO.
        var cr = this.FirstOrDefault(p => p.ApplicationId == dto.ApplicationId && p.StreamId == dto.StreamId && p.MethodId == dto.MethodId && p.ChannelId == dto.ChannelId && p.GroupId == dto.GroupId);
        if (cr != null)
        {
          cr.Refresh(dto);
          return;
        }
      }
      else if (e.NotificationType == ActiveDataNotificationType.Insert)
      {
        // The application for an inserted DTO is looked up through the analyzer by its
        // ApplicationId, not taken from ParentObject.
        var application = _ads.Analyzer.ApplicationInfoList.GetApplicationInfoById(dto.ApplicationId).Application;
        var cr = GcEzchromResultGroup.BuildEzchromResultGroup(application, dto);
        RaiseListChangedEvents = true;
        IsReadOnly = false;
        LastUpdate = DateTime.Now;
        Add(cr);
        IsReadOnly = true;
      }
      else if (e.NotificationType == ActiveDataNotificationType.Delete)
      {
        var cr = this.FirstOrDefault(p => p.ApplicationId == dto.ApplicationId && p.StreamId == dto.StreamId && p.MethodId == dto.MethodId && p.ChannelId == dto.ChannelId && p.GroupId == dto.GroupId);
        if (cr != null)
        {
          IsReadOnly = false;
          LastUpdate = DateTime.Now;

          Remove(cr);
          IsReadOnly = true;
        }
      }
    }

    public override void Release()
    {
      base.Release();
      // _ads stays null if Child_Fetch never ran.
      if (_ads != null)
      {
        _ads.Dispose();
      }
    }
  }
}
