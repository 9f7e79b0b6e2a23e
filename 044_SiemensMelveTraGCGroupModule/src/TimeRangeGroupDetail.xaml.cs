#region Using Directives

using System.Windows.Controls;
using System.ComponentModel;
using Xceed.Wpf.Controls;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System;
using System.Windows.Input;
using Siemens.MelveTra.GC.CommonUtilities;
using Common;
using Siemens.MelveTra.GC.GcModel;
using Csla.Validation;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

#endregion Using Directives

namespace Siemens.MelveTra.GC.GroupModule
{
    /// <summary>
    /// Interaction logic for TimeRangeGroupDetail.xaml
    /// </summary>
    public partial class TimeRangeGroupDetail : UserControl, INotifyPropertyChanged, IDisposable
    {
        #region Private data

        /// <summary>
        /// Group object.
        /// </summary>
        Group _group;
        /// <summary>
        /// ApplicationSettings service.
        /// </summary>
        IBaseApplicationSettingsService _appSettingsService;

        #endregion Private data

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="group">group object</param>
        /// 
        public TimeRangeGroupDetail(Group group)
        {
            // TimeRangeCollectionViewSource and _appSettingsService must exist before Group is
            // assigned, because the Group setter writes the view source and SubscribeEvents
            // attaches to the settings service.
            InitializeComponent();
            TimeRangeCollectionViewSource = new Xceed.Wpf.DataGrid.DataGridCollectionViewSource();
            _appSettingsService = ServiceManager.GetApplicationSettingsService();
            Group = group;
            DataContext = this;
        }

        #endregion Constructors

        #region Public Properties

        public Group Group
        {
            get { return _group; }
            set
            {
                // Unsubscribe runs against the old group and subscribe against the new one.
                // Pairing them keeps exactly one subscription to the settings and save events,
                // however often the group is swapped.
                if (_group != value)
                {
                    UnsubscribeEvents();
                    _group = value;
                    SubscribeEvents();
                    // Clearing first makes the grid drop the old group's rows even when the new
                    // group is null.
                    TimeRangeCollectionViewSource.Source = null;
                    if (_group != null)
                    {
                        TimeRangeCollectionViewSource.Source = _group.GroupElementArray;
                    }
                    // An empty property name tells WPF bindings that every property changed, so
                    // the title, subtitle and option visibility all re-read.
                    this.OnPropertyChanged(String.Empty);
                }
            }
        }

        public string ViewTitle
        {
            get
            {
                string title = @"Group Details";
                if (Group != null)
                {
                    // Requires Group.CalibObject to be non-null whenever a group is set.
                    title = @"Group Details for " + Group.CalibObject.Name;
                }
                return title;
            }
        }

        public Xceed.Wpf.DataGrid.DataGridCollectionViewSource TimeRangeCollectionViewSource { get; set; }


        /// <summary>
        /// The Group Option Visibility Property
        /// </summary>
        public Visibility ShowCalibratedGroupOptopns
        {
            get
            {
                // Hidden keeps the options' layout space while no group is loaded. Non-calibrated
                // groups use Collapsed, which removes the space.
                Visibility visibility = Visibility.Hidden;
                if (Group != null)
                    visibility = Group.Type == GroupType.CalibratedRange ? Visibility.Visible : Visibility.Collapsed;
                return visibility;
            }
        }


        /// <summary>
        /// Return TimeRange column subtitle string
        /// </summary>
        /// <value>String to display as subtitle for TimeRange column.</value>
        public string TimeUnitSubtitle
        {
            get 
            {
                return string.Format("({0})", EnumValueStringConversion.EnumValueToString(_appSettingsService.TimeUnit));
            }
        }

        #endregion Public Properties

        #region Public Event Handlers

        /// <summary>
        /// Revert textbox to original when hit ESC key
        /// </summary>
        /// <param name="sender">sender of event</param>
        /// <param name="e">arguments for event</param>
        private void TextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                ((TextBox)sender).Undo();
        }

        /// <summary>
        /// Event handler for the ADD button
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void Add_Click(object sender, RoutedEventArgs e)
        {
            // Create a new peak calibration element
            GroupElement newElement = GroupElement.NewGroupElement();

            // This raises ItemAdded, which publishes GroupListChanged through
            // GroupElementArray_ListChanged. Requires Group to be non-null.
            Group.GroupElementArray.Add(newElement);

            // Ensure newly created row gets selected so properties grid shows the right element.
            TimeRangeCollectionViewSource.View.MoveCurrentTo(newElement);

        }

        /// <summary>
        /// Event handler for the Delete button
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            DeleteSelectedTimeRange();
        }

        private void OnAppSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "TimeUnit":
                    // View is null until the source has been given a list.
                    if (TimeRangeCollectionViewSource.View != null)
                    {
                        // Refresh re-renders the rows so time values are shown in the new unit.
                        // Without it, rows keep the old unit while the subtitle changes.
                        TimeRangeCollectionViewSource.View.Refresh();
                    }
                    this.OnPropertyChanged(@"TimeUnitSubtitle");
                    break;
                default:
                    break;
            }
        }

        private void Group_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Type")
            {
                this.OnPropertyChanged(@"ShowCalibratedGroupOptopns");
            }
        }

        /// <summary>
        /// Reset, ItemMoved and property-descriptor changes do not publish.
        /// </summary>
        private void GroupElementArray_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Publish group list changed event whenever items are added, deleted or edited.
            if (e.ListChangedType == ListChangedType.ItemAdded ||
               e.ListChangedType == ListChangedType.ItemDeleted ||
               e.ListChangedType == ListChangedType.ItemChanged)
            {
                PublishGroupListChangedEvent();
            }
        }

        /// <summary>
        /// Event handler for the DataGridRow events. We want to handle any user keypress by the time the event escapes this module.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void DataRow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                // Uses the same path as the Delete button, so keyboard and button deletes leave
                // the selection the same way.
                DeleteSelectedTimeRange();
            }
        }


        /// <summary>
        /// This event is shared by every save. Only a save of this group's own method, matched on
        /// both Id and ApplicationId, commits the open grid edit, so a pending cell value is
        /// included in what is saved.
        /// </summary>
        private void OnMethodSaveStarted(EventParameters<ObjectSaveInfo> e)
        {
            // if the method is about to save. Then finish edit if it is in edit mode.
            if (e.EventName == EventNames.MethodSaveStarted)
            {
                Method method = AnalyzerContext.GetParentMethod(this.Group);
                if (method != null && method.Id == e.EventInfo.SourceId && method.ApplicationId == e.EventInfo.ApplicationId
                    && _dgTiameRegionTable != null && _dgTiameRegionTable.IsBeingEdited)
                {
                    _dgTiameRegionTable.EndEdit();
                }
            }
         }

        #endregion Public Event Handlers

        #region Private Functions

        private void PublishGroupListChangedEvent()
        {
            if (Group != null)
            {
                // If the group does not sit under a GroupArray, nothing is published.
                GroupArray groupArray = Group.GetAncestor(typeof(GroupArray)) as GroupArray;
                if (groupArray != null)
                {
                    groupArray.PublishEvent(EventNames.GroupListChanged);
                }
            }
        }

        void SubscribeEvents()
        {
            if (_appSettingsService != null)
            {
                _appSettingsService.PropertyChanged += new PropertyChangedEventHandler(OnAppSettingsPropertyChanged); ;
            }

            if (Group != null)
            {
                Group.PropertyChanged += new PropertyChangedEventHandler(Group_PropertyChanged);
                Group.GroupElementArray.ListChanged += new ListChangedEventHandler(GroupElementArray_ListChanged);
            }

            ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>().Subscribe(this.OnMethodSaveStarted);
        }

        void UnsubscribeEvents()
        {
            if (_appSettingsService != null)
            {
                // Delegate removal matches by target and method, so a new delegate instance
                // detaches the one added earlier. Removing a handler that was never added does
                // nothing.
                _appSettingsService.PropertyChanged -= new PropertyChangedEventHandler(OnAppSettingsPropertyChanged); ;
            }

            if (Group != null)
            {
                Group.PropertyChanged -= new PropertyChangedEventHandler(Group_PropertyChanged);
                Group.GroupElementArray.ListChanged -= new ListChangedEventHandler(GroupElementArray_ListChanged);
            }

            ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>().Unsubscribe(this.OnMethodSaveStarted);
        }

        private void DeleteSelectedTimeRange()
        {
            // With no current row, or a current item that is not a GroupElement, nothing is
            // deleted.
            GroupElement current = TimeRangeCollectionViewSource.View.CurrentItem as GroupElement;
            if (current != null)
            {
                // record position of the current row.
                int row = TimeRangeCollectionViewSource.View.CurrentPosition;

                // Due to an issue in the xceed view collection view, the view will not cleanup the deleted item
                // until current position is moved. So, we need to move the current position to a valid item after delete
                Group.GroupElementArray.RemoveWithoutUndo(current);

                // ensure the new position of the view is set correctly
                if (TimeRangeCollectionViewSource.View.CurrentItem == null)
                {
                    // Row is the old index. Example: with 3 rows, deleting index 0 leaves 2 > 0,
                    // so selection stays at index 0. Deleting index 2 leaves 2, which is not > 2,
                    // so the branch below moves to the last row, index 1. If the list becomes
                    // empty, no row is selected.
                    if (Group.GroupElementArray.Count > row)
                    {
                        // move to the same row
                        TimeRangeCollectionViewSource.View.MoveCurrentToPosition(row);
                    }
                    else if (Group.GroupElementArray.Count > 0)
                    {
                        // move to next one if the row is BeforeFist
                        if (TimeRangeCollectionViewSource.View.IsCurrentBeforeFirst)
                        {
                            TimeRangeCollectionViewSource.View.MoveCurrentToFirst();
                        }
                        else if (TimeRangeCollectionViewSource.View.IsCurrentAfterLast)
                        {   // move to the last one, if the row is AfterLast
                            TimeRangeCollectionViewSource.View.MoveCurrentToLast();
                        }
                    }
                }
            }
        }

        #endregion Private Functions

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Notification event for a property change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires an event to all registered clients indicating a property has changed.
        /// </summary>
        /// <param name="propertyName">the name of the property that has changed.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged Members

        #region IDisposable Members

        /// <summary>
        /// Stays false if unsubscribing throws, so a later Dispose call retries the cleanup.
        /// </summary>
        protected bool _isDisposed;

        /// <summary>
        /// Dispose the control
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose the control
        /// </summary>
        /// <param name="disposing">flag to indicate if this is a disposing call.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Call the appropriate methods to clean up
            // unmanaged resources here.
            // If disposing is false,
            // only the following code is executed.
            if (!_isDisposed)
            {
                // stop getting update from the events if it is not done.
                try
                {
                    // UnsubscribeEvents runs whether or not disposing is true.
                    if (disposing)
                    {
                        // Get the object out of the finalization queue.
                        System.GC.SuppressFinalize(this);
                    }

                    //Remove our subscription so the event manager knows to dispose of the subscription object
                    UnsubscribeEvents();
                }
                catch (Exception)
                {
                    _isDisposed = false;

                    // The rethrow skips the assignment below, so the control is not marked
                    // disposed after a failed cleanup.
                    throw;
                }
            }
            _isDisposed = true;
        }

        #endregion
    }
}
