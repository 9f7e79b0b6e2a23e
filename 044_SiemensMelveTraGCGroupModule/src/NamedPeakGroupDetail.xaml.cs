/*
 * A WPF user control that edits which named peaks belong to a group, showing the peaks of the
 * group's detector in two filtered views: those no group element references, and those it does.
 * Setting Group walks up to the owning GroupArray and Method to find the NamedPeakArray for the
 * array's DetectorId. It rebuilds the views when that array differs and moves ListChanged
 * subscriptions from the old lists to the new ones. Add and Remove edit GroupElementArray, then
 * refresh both views and publish GroupListChanged on the GroupArray. Outside edits to either list
 * arrive through ListChanged handlers and trigger the same refresh.
 */
using System;
using System.Linq;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Common;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GroupModule
{
  /// <summary>
  /// Interaction logic NamedPeakGroupDetail.xaml
  /// </summary>
  public partial class NamedPeakGroupDetail : UserControl, INotifyPropertyChanged, IDisposable
  {
    #region Fields

    Group _group;
    NamedPeakArray _namedPeakArray;
    /// <summary>
    /// True while Add or Remove edit GroupElementArray, so the ListChanged handlers skip per-item
    /// work; the click handler then does one refresh and one publish after its loop.
    /// </summary>
    bool _changingGroupElementArray = false;

    public event PropertyChangedEventHandler PropertyChanged;
    protected bool _isDisposed = false;

    #endregion

    #region Constructor

    public NamedPeakGroupDetail(Group group)
    {
      InitializeComponent();

      this.Group = group;
      this.DataContext = this;
    }

    #endregion

    #region Properties

    public Group Group
    {
      get { return _group; }
      set
      {
        if (_group != value)
        {
          // Must run before _group is replaced, because UnsubscribeEvents reads Group and
          // _namedPeakArray to detach from the old lists.
          UnsubscribeEvents(); // Unsubscribe from current Group's events.

          _group = value;

          if (_group != null)
          {
            GroupArray groupArray = ((IChild)_group).GetAncestor(typeof(GroupArray)) as GroupArray;
            Method method = ((IChild)groupArray).GetAncestor(typeof(Method)) as Method;
            NamedPeakArray namedPeakArray = method.NamedPeakArrayList.GetNamedPeakArray(groupArray.DetectorId);

            // The same peak array keeps its views and only refreshes them; the filters read
            // this._group when they run, so they already see the new group.
            if (_namedPeakArray != namedPeakArray)
            {
              _namedPeakArray = namedPeakArray;

              this.AvaliableNamedPeakCollectionView = new ListCollectionView(namedPeakArray.NamedPeakList);
              // A peak is available when no element's PeakNum equals the peak's CalibObject.Id,
              // and the included filter is the exact complement, so each peak shows in one view.
              // With elements holding PeakNum 3 and 5, the peak with Id 3 is included and the one
              // with Id 4 is available.
              this.AvaliableNamedPeakCollectionView.Filter = o => { return !this._group.GroupElementArray.Any(p => p.PeakNum == (o as NamedPeak).CalibObject.Id); };
              this.IncludedNamedPeakCollectionView = new ListCollectionView(namedPeakArray.NamedPeakList);
              this.IncludedNamedPeakCollectionView.Filter = o => { return this._group.GroupElementArray.Any(p => p.PeakNum == (o as NamedPeak).CalibObject.Id); };
            }
            else
            {
              this.RefreshCollectionView();
            }
          }
          else
          {
            // With both fields null, the SubscribeEvents call below attaches nothing.
            _namedPeakArray = null;
            this.AvaliableNamedPeakCollectionView = null;
            this.IncludedNamedPeakCollectionView = null;
          }

          this.SubscribeEvents(); // Subscribe to new Group's events.
          // An empty property name tells WPF that every property changed, so ViewTitle and both
          // views rebind.
          OnPropertyChanged(String.Empty); // Invoke OnPropertyChanged method to refresh all bindings.
        }
      }
    }
    public string ViewTitle
    {
      get
      {
        // Computed on each read and re-read only through the empty-name notification in the Group
        // setter.
        string viewTitle = "Group Details";
        if (this.Group != null)
          viewTitle = "Group Details for " + this.Group.CalibObject.Name;
        return viewTitle;
      }
    }
    public CollectionView AvaliableNamedPeakCollectionView { get; private set; }
    public CollectionView IncludedNamedPeakCollectionView { get; private set; }

    #endregion

    #region Methods

    private void Add_Click(object sender, RoutedEventArgs e)
    {
      if (_dgAvaliableNamedPeaks.SelectedItems.Count > 0)
      {
        _changingGroupElementArray = true;
        foreach (NamedPeak namedPeak in _dgAvaliableNamedPeaks.SelectedItems)
        {
          // PeakNum takes the peak's CalibObject.Id, the key both filters match on.
          GroupElement groupElement = GroupElement.NewGroupElement();
          groupElement.Type = Common.GroupType.NamedPeak;
          groupElement.PeakNum = namedPeak.CalibObject.Id;
          this.Group.GroupElementArray.Add(groupElement);
        }
        _changingGroupElementArray = false;
        RefreshCollectionView();
        PublishGroupListChangedEvent();
      }
    }

    private void Remove_Click(object sender, RoutedEventArgs e)
    {
      if (_dgIncludedNamedPeaks.SelectedItems.Count > 0)
      {
        _changingGroupElementArray = true;
        foreach (var item in _dgIncludedNamedPeaks.SelectedItems)
        {
          // Removes the first element whose PeakNum matches the selected peak's Id.
          GroupElement groupElement = this.Group.GroupElementArray.FirstOrDefault(p => p.PeakNum == (item as NamedPeak).CalibObject.Id);
          this.Group.GroupElementArray.Remove(groupElement);
        }
        _changingGroupElementArray = false;
        RefreshCollectionView();
        PublishGroupListChangedEvent();
      }
    }

    private void NamedPeakList_ListChanged(object sender, ListChangedEventArgs e)
    {
      if (!_changingGroupElementArray)
      {
        switch (e.ListChangedType)
        {
          // Other change kinds, such as Reset or ItemMoved, cause no refresh.
          case ListChangedType.ItemAdded:
          case ListChangedType.ItemDeleted:
          case ListChangedType.ItemChanged:
            RefreshCollectionView();
            break;
        }
      }
    }

    private void GroupElementArray_ListChanged(object sender, ListChangedEventArgs e)
    {
      if (!_changingGroupElementArray)
      {
        switch (e.ListChangedType)
        {
          case ListChangedType.ItemAdded:
          case ListChangedType.ItemDeleted:
          case ListChangedType.ItemChanged:
            RefreshCollectionView();
            // Unlike NamedPeakList changes, membership changes are also announced on the
            // GroupArray.
            PublishGroupListChangedEvent();
            break;
        }
      }
    }
    /// <summary>
    /// Refresh re-runs both filter predicates against the current GroupElementArray.
    /// </summary>
    private void RefreshCollectionView()
    {
      this.AvaliableNamedPeakCollectionView.Refresh();
      this.IncludedNamedPeakCollectionView.Refresh();
    }
    /// <summary>
    /// Does nothing when Group is null or has no GroupArray ancestor.
    /// </summary>
    private void PublishGroupListChangedEvent()
    {
      if (this.Group != null)
      {
        GroupArray groupArray = ((IChild)this.Group).GetAncestor(typeof(GroupArray)) as GroupArray;
        if (groupArray != null)
          groupArray.PublishEvent(Common.EventNames.GroupListChanged);
      }
    }
    private void SubscribeEvents()
    {
      // Handlers go onto the lists referenced when this runs; the Group setter brackets them with
      // UnsubscribeEvents.
      if (_namedPeakArray != null)
        _namedPeakArray.NamedPeakList.ListChanged += new ListChangedEventHandler(NamedPeakList_ListChanged);

      if (this.Group != null)
        this.Group.GroupElementArray.ListChanged += new ListChangedEventHandler(GroupElementArray_ListChanged);
    }
    private void UnsubscribeEvents()
    {
      if (_namedPeakArray != null)
        _namedPeakArray.NamedPeakList.ListChanged -= new ListChangedEventHandler(NamedPeakList_ListChanged);

      if (this.Group != null)
        this.Group.GroupElementArray.ListChanged -= new ListChangedEventHandler(GroupElementArray_ListChanged);
    }

    #endregion

    #region INotifyPropertyChanged Members

    /// <summary>
    /// Raise an event when a property value has changed.
    /// </summary>
    /// <param name="propertyName">Name of property changed.</param>
    protected void OnPropertyChanged(string propertyName)
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      Dispose(true);
    }

    /// <summary>
    /// If unsubscribing throws, the flag stays false and the exception propagates, so a later call
    /// can try again; after success the flag is set and later calls skip the work.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (_isDisposed == false)
      {
        try
        {
          if (disposing)
          {
            System.GC.SuppressFinalize(this);
          }
          this.UnsubscribeEvents();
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
