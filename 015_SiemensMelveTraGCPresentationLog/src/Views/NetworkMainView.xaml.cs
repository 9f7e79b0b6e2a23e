/*
 * A WPF user control that shows network analyzers as tabs of groups, with a view model that
 * builds, filters and stores those groups. NetworkVM holds one ordered list: the "All" group
 * first, then the custom groups read back from DynamicConfiguration, then a placeholder "add" tab
 * that always sits last. Each NetworkGroupVM narrows ApplicationContext's analyzer list by its
 * address filter and sums up the status of what passes. The view calls Initialize once on Loaded
 * and re-filters every group when the shared analyzer list changes. Adding, removing, renaming or
 * re-filtering a custom group writes the whole list back through SerializeList, which does nothing
 * until Initialize has finished.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Practices.Composite.Events;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.Events;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
using System.Collections;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.DataAccess.LocalDataAccess.LocalSettings;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Unity;

namespace Siemens.MelveTra.GC.PresentationLogic.Views
{
    public partial class NetworkMainView : UserControl
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Static, so every instance of this view shares the same two commands; the constructor
        /// attaches this view's handlers through its own CommandBindings.
        /// </summary>
        public static RoutedCommand AddGroupCommand = new RoutedCommand("AddGroupCommand", typeof(NetworkViewContentUserControl));
        public static RoutedCommand DeleteGroupCommand = new RoutedCommand("DeleteGroupCommand", typeof(NetworkViewContentUserControl));
        /// <summary>
        /// Each view owns its own NetworkVM; the group list stays empty until the Loaded handler
        /// runs Initialize.
        /// </summary>
        private readonly NetworkVM vm = new NetworkVM();

        /// <summary>
        /// Instance wrapper around the static command, so XAML can reach it as a plain property.
        /// </summary>
        public RoutedCommand DeleteGroupCmd
        {
            get
            {
                return DeleteGroupCommand;
            }
        }

        public RoutedCommand AddGroupCmd
        {
            get
            {
                return AddGroupCommand;
            }
        }

        public NetworkVM ViewModel
        {
            get { return vm; }
        }

        /// <summary>
        /// The same collection as ViewModel.GroupList; the constructor also makes it the
        /// DataContext.
        /// </summary>
        public ObservableCollection<NetworkGroupVM> CustomerViewGroupList
        {
            get
            {
                return vm.GroupList;
            }
        }

        public NetworkMainView(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            InitializeComponent();

            // Initialize is deferred to Loaded rather than run here, so the group list is only
            // built once the control appears.
            this.Loaded += new RoutedEventHandler(NetworkMainView_Loaded);
            // Any change to the application-wide analyzer list re-runs the filter of every group
            // in this view.
            ApplicationContext.Instance.AnalyzerInfoList.ListChanged += new ListChangedEventHandler(AnalyzerInfoList_ListChanged);

            CommandBindings.Add(new CommandBinding(AddGroupCommand, delegate(object sender, ExecutedRoutedEventArgs e)
            {
                // Removes the add tab, appends a new group, puts the add tab back at the end and
                // saves the list.
                vm.AddCustomNetworkGroup();
            },
                (object sender, CanExecuteRoutedEventArgs e) =>
                {
                    e.CanExecute = true;
                }));

            CommandBindings.Add(new CommandBinding(DeleteGroupCommand, delegate(object sender, ExecutedRoutedEventArgs e)
            {
                // The group is removed only when the user confirms with OK.
                MessageBoxResult mbr = MessageDialog.Show(MessageDialog.MessageDialogType.Question, "steMessage_Question_DeleteNetworkGroup", string.Empty);
                if (mbr == MessageBoxResult.OK)
                {
                    // If the parameter is not a NetworkGroupVM, null is passed, nothing is
                    // removed, but the list is still saved.
                    vm.RemoveCustomNetworkGroup(e.Parameter as NetworkGroupVM);
                }
            },
                (object sender, CanExecuteRoutedEventArgs e) =>
                {
                    e.CanExecute = true;
                }));


            ApplicationContext ctx = ApplicationContext.Instance;

            NetworkTabControl.SelectionChanged += new SelectionChangedEventHandler(NetworkTabControl_SelectionChanged);

            // The DataContext is the collection itself, so bindings resolve directly against the
            // group list.
            this.DataContext = this.CustomerViewGroupList;
        }

        /// <summary>
        /// Mirrors tab selection into NetworkGroupVM.IsSelected, which swaps a custom tab's header
        /// between read-only text and the edit box.
        /// </summary>
        private void NetworkTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Old tabs are cleared before new ones are set, so the newly selected tab ends up
            // flagged even when it appears in both lists.
            foreach (object item in e.RemovedItems)
            {
                NetworkGroupVM nvm = item as NetworkGroupVM;
                if (nvm != null)
                {
                    nvm.IsSelected = false;
                }
            }
            foreach (object item in e.AddedItems)
            {
                NetworkGroupVM nvm = item as NetworkGroupVM;
                if (nvm != null)
                {
                    nvm.IsSelected = true;
                }
            }
        }

        private void AnalyzerInfoList_ListChanged(object sender, ListChangedEventArgs e)
        {
            foreach (NetworkGroupVM item in CustomerViewGroupList)
            {
                // Runs for every tab, including All and the add tab, so each one's AnalyzerList
                // and StatusSummary follow the shared list.
                item.UpdateFilteredList();
            }
        }


        /// <summary>
        /// Returns one more than the largest Id, starting from 1, so the result is never below 2;
        /// Ids 0, -1 and 3 give 4, and Ids 0 and -1 give 2.
        /// </summary>
        private int getNextId()
        {
            int id = 1;
            foreach (NetworkGroupVM item in this.CustomerViewGroupList)
            {
                if (id < item.Id)
                {
                    id = item.Id;
                }
            }
            id++;
            return id;
        }


        private void NetworkMainView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is put back into the visual tree; the flag
            // keeps the groups from being added twice.
            if (!vm.IsInitialized)
            {
                vm.Initialize();
            }

            ApplicationContext ctx = ApplicationContext.Instance;
        }
    }


    /// <summary>
    /// Owns the ordered tab list and writes the custom groups and the polled-analyzer list to
    /// DynamicConfiguration.
    /// </summary>
    public class NetworkVM : INPC
    {
        /// <summary>
        /// Placeholder tab that must stay last in GroupList; every add operation removes it and
        /// appends it again.
        /// </summary>
        NetworkGroupVM _addGroupItem = null;

        /// <summary>
        /// Each name goes with a tag when a configuration object is stored or read: custom views
        /// with the first pair, the monitor list with the second.
        /// </summary>
        static readonly string NETWORK_CUSTOM_VIEW_TAG = "NetworkCustomViews-v0.1";
        static readonly string NETWORK_CUSTOM_VIEWS = "NetworkCustomViews";
        static readonly string NETWORK_MONITOR_LIST_TAG = "NetworkMonitorList-v0.1";
        static readonly string NETWORK_MONITOR_LIST = "NetworkMonitorList";

        static NetworkVM()
        {
            // add the type that has to be serialized to the DynamicConfiguration
            DynamicConfiguration.Instance.AddExtraType( typeof( NetworkCustomViewList ) );
            DynamicConfiguration.Instance.AddExtraType( typeof( NetworkMonitorList ) );
        }

        readonly ObservableCollection<NetworkGroupVM> _customerViewGroupList = new ObservableCollection<NetworkGroupVM>();

        /// <summary>
        /// Creates a placeholder before Initialize runs; Initialize replaces it with a new
        /// instance, and only that new one goes into GroupList.
        /// </summary>
        public NetworkVM()
        {
            _addGroupItem = NetworkGroupVM.CreateNewAddGroup(this);
        }


        private bool _isInitialized = false;
        public bool IsInitialized
        {
            get { return _isInitialized; }
            private set
            {
                SetField(ref _isInitialized, value, "IsInitialized");
            }
        }


        public ObservableCollection<NetworkGroupVM> GroupList
        {
            get
            {
                return _customerViewGroupList;
            }
        }

        /// <summary>
        /// Rebuilds the stored custom-view list from GroupList, refreshes the monitor list and
        /// saves the whole configuration.
        /// </summary>
        public void SerializeList()
        {
            // Group construction calls this through the Name and Filter setters; returning here
            // keeps those calls from writing a partial list while Initialize is still running.
            if( IsInitialized == false ) return;

            // write virtual network list to configuration
            NetworkCustomViewList list = new NetworkCustomViewList();
            int id = 0;
            foreach( NetworkGroupVM ncvm in this.GroupList )
            {
                // Only custom groups are stored, because the All and add tabs are rebuilt by
                // Initialize.
                if( ncvm.IsAddGroup == false
                    && ncvm.IsAllGroup == false )
                {
                    NetworkCustomView ncv = new NetworkCustomView( ncvm );
                    // Stored Ids are renumbered 1..n in tab order, so they can differ from the Ids
                    // in memory; groups with Ids 2 and 5 are saved and reloaded as 1 and 2.
                    ncv.Id = ++id;
                    list.Items.Add( ncv );
                }
            }
            DynamicConfiguration.Instance.SetConfigurationObjectAsObject( NETWORK_CUSTOM_VIEWS,
                                                                          NETWORK_CUSTOM_VIEW_TAG, list );

            // The monitor list is put into the configuration here so the Save below writes it
            // together with the custom views.
            PrepareSerializeMonitorList();

            // persist configuration
            DynamicConfiguration.Instance.Save();
        }


        /// <summary>
        /// Collects the addresses of the analyzers being polled, in list order, and puts them in
        /// the configuration for the next save.
        /// </summary>
        public static void PrepareSerializeMonitorList()
        {
            NetworkMonitorList list = new NetworkMonitorList();
            foreach( GcAnalyzerInfo info in ApplicationContext.Instance.AnalyzerInfoList )
            {
                if( info.Polling == true )
                {
                    list.Add( info.Address );
                }
            }
            DynamicConfiguration.Instance.SetConfigurationObjectAsObject( NETWORK_MONITOR_LIST,
                                                                          NETWORK_MONITOR_LIST_TAG, list );
        }


        /// <summary>
        /// Appends a group for each stored custom view, in stored order, straight to GroupList.
        /// </summary>
        internal void AddByDeserialization()
        {
            List<NetworkGroupVM> addList = new List<NetworkGroupVM>();
            try
            {
                // If nothing is stored under this name and tag, or the stored object is another
                // type, list is null and the exception from list.Items is caught below.
                NetworkCustomViewList list = DynamicConfiguration.Instance.GetConfigurationObjectAsObject (NETWORK_CUSTOM_VIEWS, NETWORK_CUSTOM_VIEW_TAG) as NetworkCustomViewList;
                foreach (NetworkCustomView ncv in list.Items)
                {
                    this.GroupList.Add(NetworkGroupVM.CreateNewCustomItem(this, ncv));
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds the list in tab order: All, stored custom groups, add tab; it sets IsInitialized
        /// last so SerializeList stays inert while this runs.
        /// </summary>
        internal void Initialize()
        {
            // all analyzer group
            NetworkGroupVM allAnalyzer = NetworkGroupVM.CreateAllAnalyzerItem(this);
            GroupList.Add(allAnalyzer);

            // add custom views
            AddByDeserialization();

            // _addGroupItem is placed below the custom views
            _addGroupItem = NetworkGroupVM.CreateNewAddGroup(this);
            GroupList.Add(_addGroupItem);

            IsInitialized = true;
        }

        internal void AddCustomNetworkGroup()
        {
            GroupList.Remove(_addGroupItem);
            // The factory sets Name and Filter, whose setters already save the list before the new
            // group is in it; the SerializeList call below then saves the complete list.
            NetworkGroupVM ncv = NetworkGroupVM.CreateNewCustomItem(this, GetNextId());
            GroupList.Add(ncv);
            GroupList.Add(_addGroupItem);
            SerializeList();

        }

        /// <summary>
        /// Same as the parameterless overload, but names the group and hands it back to the caller.
        /// </summary>
        public NetworkGroupVM AddCustomNetworkGroup( string groupname )
        {
            GroupList.Remove( _addGroupItem );
            NetworkGroupVM ncv = NetworkGroupVM.CreateNewCustomItem( this, GetNextId() );
            // Setting Name here saves the list once more, before the group is added.
            ncv.Name = groupname;
            GroupList.Add( ncv );
            GroupList.Add( _addGroupItem );
            SerializeList();
            return ncv;
        }

        private int GetNextId()
        {
            // Enumerable.Max throws on an empty sequence, so this needs at least one group, which
            // Initialize provides. The All group's Id of 0 makes the lowest result 1; Ids 0, 2 and
            // -1 give 3.
            int maxId = GroupList.Max( p => p.Id );
            return maxId + 1;
        }

        internal void RemoveCustomNetworkGroup(NetworkGroupVM networkGroupVM)
        {
            // Then saves the list, so a deleted group is gone from the configuration at once.
            GroupList.Remove(networkGroupVM);
            SerializeList();
        }
    }

    /// <summary>
    /// One tab: the All group (null filter), a custom group (address filter) or the add
    /// placeholder, together with its filtered analyzers and status summary.
    /// </summary>
    public class NetworkGroupVM : INPC
    {
        private enum ErrorState { OK = 0, Warning = 1, Error = 2, };

        private int _id;
        private string _name;
        private string _toolTip;
        private bool _isSelected;
        private List<AdhAwareAddress> _filter;
        private ObservableCollection<GcAnalyzerInfo> _analyzerList = null;
        private NetworkAnalyzerStatus _statusSummary;
        private NetworkVM _parent;
        private bool _isAddGroup;
        private Visibility _headerTextIsVisible;
        private Visibility _headerTextEditIsVisible;

        public DelegateCommand AddCommand { get; private set; }

        public DelegateCommand DeleteCommand { get; private set; }

        public int Id
        {
            get { return _id; }
            set
            {
                SetField(ref _id, value, "Id");
            }
        }

        /// <summary>
        /// Every rename saves the list. The null check covers instances built with the
        /// parameterless constructor, which leaves _parent unset.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                SetField(ref _name, value, "Name");
                if( _parent != null )
                {
                    _parent.SerializeList();  // persist new name
                }
            }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                SetField( ref _toolTip, value, "ToolTip" );
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                SetField(ref _isSelected, value, "IsSelected");
                // Only a selected custom group shows the edit box; All, the add tab and any
                // deselected tab show plain text.
                if( (value == true) && !IsAllGroup && !IsAddGroup)
                {
                    HeaderTextEditIsVisible = Visibility.Visible;
                    HeaderTextIsVisible = Visibility.Collapsed;
                }
                else
                {
                    HeaderTextEditIsVisible = Visibility.Collapsed;
                    HeaderTextIsVisible = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// The following getters are computed from IsAddGroup and IsAllGroup: the add tab shows
        /// only its add button, custom groups show configure and tab-delete, and All shows the add
        /// and delete buttons.
        /// </summary>
        public Visibility TabAddButtonIsVisible
        {
            get
            {
                Visibility vis = Visibility.Collapsed;
                if( IsAddGroup == true )
                {
                    vis = Visibility.Visible;
                }
                return vis;
            }
        }

        public Visibility TabDeleteButtonIsVisible
        {
            get
            {
                Visibility vis = Visibility.Visible;
                if( (IsAllGroup == true)
                    || (IsAddGroup == true) )
                {
                    vis = Visibility.Collapsed;
                }
                return vis;
            }
        }

        public Visibility StatusImageIsVisible
        {
            get
            {
                Visibility vis = Visibility.Collapsed;
                if( IsAddGroup == false )
                {
                    vis = Visibility.Visible;
                }
                return vis;
            }
        }

        public Visibility HeaderTextIsVisible
        {
            get
            {
                return _headerTextIsVisible;
            }
            set
            {
                SetField( ref _headerTextIsVisible, value, "HeaderTextIsVisible" );
            }
        }

        public Visibility HeaderTextEditIsVisible
        {
            get
            {
                return _headerTextEditIsVisible;
            }
            set
            {
                SetField( ref _headerTextEditIsVisible, value, "HeaderTextEditIsVisible" );
            }
        }

        /// <summary>
        /// Only groups with a non-null filter allow filtering; for the add tab this is also true,
        /// since its filter is null but IsAllGroup is false.
        /// </summary>
        public bool AllowFilter
        {
            get
            {
                return (IsAllGroup == false);
            }
        }

        public Visibility ConfigureButtonIsVisible
        {
            get
            {
                Visibility vis = Visibility.Collapsed;
                if( (IsAllGroup == false)
                    && (IsAddGroup == false) )
                {
                    vis = Visibility.Visible;
                }
                return vis;
            }
        }

        public Visibility AddButtonIsVisible
        {
            get
            {
                Visibility vis = Visibility.Collapsed;
                if( IsAllGroup == true )
                {
                    vis = Visibility.Visible;
                }
                return vis;
            }
        }

        public Visibility DeleteButtonIsVisible
        {
            get
            {
                Visibility vis = Visibility.Collapsed;
                if( IsAllGroup == true )
                {
                    vis = Visibility.Visible;
                }
                return vis;
            }
        }

        public Visibility NetworkListIsVisible
        {
            get
            {
                Visibility vis = Visibility.Visible;
                if( IsAddGroup == true  )
                {
                    vis = Visibility.Collapsed;
                }
                return vis;
            }
        }

        /// <summary>
        /// A null filter means every analyzer; an empty list means none. Each set refilters and
        /// then saves the list.
        /// </summary>
        public List<AdhAwareAddress> Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                SetField(ref _filter, value, "Filter");
                UpdateFilteredList();

                this._parent.SerializeList();  // persist new filter
            }
        }

        public ObservableCollection<GcAnalyzerInfo> AnalyzerList
        {
            get
            {
                return _analyzerList;
            }
            set
            {
                SetField( ref _analyzerList, value, "AnalyzerList" );
            }
        }

        /// <summary>
        /// Updates AnalyzerList in place: analyzers that now match are appended, and analyzers that
        /// no longer match or have left the shared list are removed. Matching analyzers that were
        /// already there keep their place, so the order can differ from the shared list.
        /// </summary>
        public void UpdateFilteredList()
        {
            if( ApplicationContext.Instance == null
                || ApplicationContext.Instance.AnalyzerInfoList == null ) return;

            ObservableCollection<GcAnalyzerInfo> processedItems = null;
            if( AnalyzerList != null )
            {
                processedItems = AnalyzerList;
            }
            else
            {
                processedItems = new ObservableCollection<GcAnalyzerInfo>();
            }

            // put all items into temporary list
            IList<GcAnalyzerInfo> checkRemoveList = new List<GcAnalyzerInfo>( processedItems );

            // process analyzers
            foreach( GcAnalyzerInfo info in 
                ApplicationContext.Instance.AnalyzerInfoList )
            {
                // Filter membership uses AdhAwareAddress equality; a null filter lets everything
                // through.
                if( _filter == null
                    || _filter.Contains( info.Address ) == true )
                {
                    // only add new items here
                    if( processedItems.Contains( info ) == false )
                    {
                        processedItems.Add( info );
                    }
                    else
                    {
                        // Analyzers that still match are taken off the removal list; whatever is
                        // left on it after the loop is dropped.
                        checkRemoveList.Remove( info );
                    }
                }
            }

            // remove all analyzers that did not pass the filter
            foreach( GcAnalyzerInfo info in checkRemoveList )
            {
                processedItems.Remove( info );
            }

            // determine status for the network group
            if(IsAddGroup == false)
            {
                // Starts at NotAvailable, which is also the result for a group with no analyzers.
                StatusSummary = NetworkAnalyzerStatus.NotAvailable;
                foreach( GcAnalyzerInfo item in processedItems )
                {
                    // OK replaces anything; Alarm replaces all but OK; Warning replaces
                    // NotAvailable only; NotAvailable never replaces another value; Unknown is
                    // skipped; any other status forces Warning. The result depends on order:
                    // Warning, Alarm, OK gives OK, while OK, Alarm gives OK as well.
                    switch( item.Status )
                    {
                        case NetworkAnalyzerStatus.NotAvailable:
                            if( StatusSummary != NetworkAnalyzerStatus.OK
                                && StatusSummary != NetworkAnalyzerStatus.Warning
                                && StatusSummary != NetworkAnalyzerStatus.Unknown
                                && StatusSummary != NetworkAnalyzerStatus.Alarm )
                            {
                                StatusSummary = item.Status;
                            }
                            break;
                        case NetworkAnalyzerStatus.OK:
                            StatusSummary = item.Status;
                            break;
                        case NetworkAnalyzerStatus.Alarm:
                            if( StatusSummary != NetworkAnalyzerStatus.OK )
                            {
                                StatusSummary = item.Status;
                            }
                            break;
                        case NetworkAnalyzerStatus.Warning:
                            if( StatusSummary != NetworkAnalyzerStatus.OK
                                && StatusSummary != NetworkAnalyzerStatus.Alarm )
                            {
                                StatusSummary = item.Status;
                            }
                            break;
                        case NetworkAnalyzerStatus.Unknown:
                            break;
                        default:
                            // This sets Warning unconditionally, even over OK, but a later OK
                            // still overrides it.
                            StatusSummary = NetworkAnalyzerStatus.Warning;
                            break;
                    }
                }
            }

            // Assigning the same instance that was updated above still routes through SetField for
            // the change notification.
            AnalyzerList = processedItems;
        }

        public NetworkAnalyzerStatus StatusSummary
        {
            get
            {
                return _statusSummary;
            }
            set
            {
                SetField( ref _statusSummary, value, "StatusSummary" );
            }
        }

        /// <summary>
        /// Sends an OpenAnalyzerEvent for this analyzer through the event aggregator resolved from
        /// the Unity container.
        /// </summary>
        public void OpenAnaylzer(GcAnalyzerInfo info)
        {
            OpenAnalyzerEventArgument ev = new OpenAnalyzerEventArgument(info);
            IEventAggregator ea = UnityProvider.Container.Resolve<IEventAggregator>();
            ea.GetEvent<OpenAnalyzerEvent>().Publish(ev);
        }

        private NetworkGroupVM( NetworkVM parent )
        {
            // Every group created here has a parent, which lets Name and Filter save through it.
            _parent = parent;

            this.HeaderTextEditIsVisible = Visibility.Collapsed;
            this.HeaderTextIsVisible = Visibility.Visible;

            // Runs while _filter is still null, so the group starts with every analyzer.
            // Initializer values such as Filter are applied only after this constructor returns.
            this.UpdateFilteredList();
        }



        public static NetworkGroupVM CreateAllAnalyzerItem( NetworkVM parent )
        {
            // Id 0 and a null filter make this the All group; the name and tooltip come from
            // MessageBuilder, with the English texts as fallbacks.
            return new NetworkGroupVM( parent )
            {
                Id = 0,
                Name = MessageBuilder.BuildMessage( "steHeader_All", "All" ),
                Filter = null,
                ToolTip = MessageBuilder.BuildMessage( "steToolTip_AllAnalyzersOnNetwork", "View all analyzers on network" )
            };
        }

        /// <summary>
        /// Rebuilds a stored custom group: first with default values, then with the stored name and
        /// the addresses that parse.
        /// </summary>
        public static NetworkGroupVM CreateNewCustomItem( NetworkVM parent, NetworkCustomView ncv )
        {
            NetworkGroupVM result = NetworkGroupVM.CreateNewCustomItem( parent, ncv.Id );
            result.Name = ncv.Name;
            result.Filter = ncv.GetIpAddressList();
            return result;
        }

        /// <summary>
        /// The empty filter list, not null, is what keeps a new group from counting as All; it
        /// starts with no analyzers and the name "Group &lt;id&gt;".
        /// </summary>
        public static NetworkGroupVM CreateNewCustomItem( NetworkVM parent, int id )
        {
            ApplicationContext ctx = ApplicationContext.Instance;
            NetworkGroupVM result = new NetworkGroupVM( parent );
            result.Id = id;
            result.Name = "Group " + result.Id.ToString();
            result.Filter = new List<AdhAwareAddress>();
            result.ToolTip = MessageBuilder.BuildMessage( "steToolTip_ViewSelectedAnalyzers", "View selected analyzers" );
            return result;
        }

        public static NetworkGroupVM CreateNewAddGroup( NetworkVM parent )
        {
            NetworkGroupVM result = new NetworkGroupVM( parent )
            {
                Id = -1,
                Name = string.Empty,
                _isAddGroup = true,
                ToolTip = MessageBuilder.BuildMessage( "steToolTip_AddNewCustomView", "Add a new customizable network view" )
            };
            return result;
        }

        public bool IsAddGroup
        {
            get
            {
                return _isAddGroup;
            }
        }

        public bool IsAllGroup
        {
            get
            {
                // Derived rather than stored: any group that is not the add tab and has a null
                // filter counts as All.
                return ((this.IsAddGroup == false) && (this._filter == null)) ? true : false;
            }
        }

        /// <summary>
        /// Leaves _parent null.
        /// </summary>
        private NetworkGroupVM()
        {
        }
    }

    /// <summary>
    /// Stored form of a custom group: its Id, its name and its addresses as strings.
    /// </summary>
    public class NetworkCustomView
    {
        /// <summary>
        /// Copies each filter address through ToString; a null filter gives an empty address list.
        /// </summary>
        public NetworkCustomView(NetworkGroupVM item)
        {
            this.Id = item.Id;
            this.Name = item.Name;
            if( item.Filter != null )
            {
                foreach( AdhAwareAddress address in item.Filter )
                {
                    IpAddressList.Add( address.ToString() );
                }
            }
        }

        /// <summary>
        /// Empty object for the stored list to be rebuilt into.
        /// </summary>
        public NetworkCustomView()
        {
        }

        public int Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        private List<string> _ipAddressList = new List<string>();
        public List<string> IpAddressList
        {
            get
            {
                return _ipAddressList;
            }
        }

        /// <summary>
        /// gets the IP address of the object converted to an address list
        /// </summary>
        /// <returns>ip address list, an empty list if it could not be transformed</returns>
        internal List<AdhAwareAddress> GetIpAddressList()
        {
            List<AdhAwareAddress> result = new List<AdhAwareAddress>();
            AdhAwareAddress curAddr = null;
            foreach( string address in this.IpAddressList )
            {
                // Strings that do not parse are skipped, so a fully unreadable list gives an empty
                // filter rather than a null one.
                if( AdhAwareAddress.TryParse( address, out curAddr ) == true )
                {
                    result.Add( curAddr );
                }

            }
            return result;
        }
    }

    /// <summary>
    /// Addresses of the polled analyzers, stored as strings for the configuration.
    /// </summary>
    public class NetworkMonitorList
    {
        private List<string> _addressList = new List<string>();
        public List<string> Items
        {
            get
            {
                return _addressList;
            }
        }

        public void Add( AdhAwareAddress address )
        {
            this._addressList.Add( address.ToString() );
        }

        public bool IsInList( AdhAwareAddress addr )
        {
            // Compares by string form, so an address matches only if its ToString equals the
            // stored text.
            return this._addressList.Contains( addr.ToString() );
        }
    }
}
