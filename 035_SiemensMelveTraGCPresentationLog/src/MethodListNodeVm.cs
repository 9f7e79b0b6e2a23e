/*
 * Acts as the tree node under an application that lists its methods as MethodNodeVm children, kept
 * in ascending Id order. The constructor subscribes to the application's MethodList.ListChanged.
 * That handler keeps Children in step: it inserts new method nodes by Id and prunes nodes whose
 * method has left the list, and it re-raises IsModified for every change kind it handles. The
 * context menu creates a method or loads one from an MBM file. Both actions then select and expand
 * the new node, which is found only if the handler has already added it. IsModified is aggregated
 * from the children.
 */
using System.Linq;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView {
	
	public  class MethodListNodeVm: TreeNodeVm {
		
		#region constructor
		#region public constructor
		/// <summary>
		/// Create an instance of <see cref="MethodListNodeVm"/> which represents method list of an application.
		/// </summary> 
		/// <param name="app"> Application which owns the method list node.</param>
		/// <param name="parent"> Parent tree node</param>
		public MethodListNodeVm (
			Siemens.MelveTra.GC.GcModel.GcApplication app,
			TreeNodeVm parent
		): base("Methods", typeof(Siemens.MelveTra.GC.GcModel.MethodList), app, parent, true) {
			
			// With a null app, no handler is attached.
			if ( app != null){
				app.MethodList.ListChanged += MethodList_ListChanged;
			}
		}
		#endregion  
		#endregion 
		#region methods
		#region public methods
		/// <summary>
		/// load method children and detector grand children
		/// </summary>
		public  override void LoadChildren(System.Nullable<System.Boolean> lazyLoadChildren) {
			// A loaded node only loads grandchildren on an explicit false; it never rebuilds its
			// children.
			if (IsLoaded) {
				if (!lazyLoadChildren.GetValueOrDefault() && lazyLoadChildren.HasValue) {
					LoadGrandChildren();
				}
				
				return;
			}
			
			Children.Clear();
			// Null counts as lazy. For example, false gives non-lazy method nodes and then
			// LoadGrandChildren, while null or true gives lazy nodes only.
			bool lazyLoad = !lazyLoadChildren.HasValue || lazyLoadChildren.Value;
			Siemens.MelveTra.GC.GcModel.GcApplication app = ObjectInfo as Siemens.MelveTra.GC.GcModel.GcApplication;
			// Children are sorted by Id so the initial order matches the Id-ordered insertion used
			// in MethodList_ListChanged.
			foreach ( Siemens.MelveTra.GC.GcModel.Method met in app.MethodList.OrderBy ( p => p.Id) ) {
				string _path = string.Empty;
				// Each method node is created with an empty name string.
				Children.Add(new MethodNodeVm(_path, typeof(Siemens.MelveTra.GC.GcModel.Method), met, this, lazyLoad));
			}
			if (!lazyLoadChildren.GetValueOrDefault() && lazyLoadChildren.HasValue) {
				LoadGrandChildren();
			}
		}
		#endregion  
		#region protected methods
		/// <summary>
		/// unsubscribe node event.
		/// </summary>
		protected  override void  Dispose(bool disposing) {
			Siemens.MelveTra.GC.GcModel.GcApplication app = ObjectInfo as Siemens.MelveTra.GC.GcModel.GcApplication;
			// Detaching removes the list's reference to this node through the handler delegate.
			app.MethodList.ListChanged -= MethodList_ListChanged;
			base.Dispose(disposing);
		}
		#endregion  
		#region private methods
		/// <summary>
		/// create new method.
		/// </summary>
		/// <param name="sender"> The source of the event.</param>
		/// <param name="e"> Event argument.</param>
		private void OnAddNewMethod ( object sender, System.Windows.RoutedEventArgs e) {
			
			Siemens.MelveTra.GC.GcModel.GcApplication app = ObjectInfo as Siemens.MelveTra.GC.GcModel.GcApplication;
			// Selection works only if the ItemAdded notification has already put a node for
			// newMethod into Children.
			Siemens.MelveTra.GC.GcModel.Method newMethod = app.MethodList.AddNewMethod();
			SelectAndExpandMethodNode ( newMethod);
		}
		
		/// <summary>
		/// open a method file.
		/// </summary>
		/// <param name="sender"> The source of the event.</param>
		/// <param name="e"> Event argument.</param>
		private void OnOpenMethodFile ( object sender, System.Windows.RoutedEventArgs e) {
			Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog(){
				Title = Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage ("steHeader_FileSelectBox_OpenMbmFile", "Open MBM (Binary) File") , Filter = string.Format("{0} (*.mbm)|*.mbm|{1} (*.*)|*.*", Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage ("steFilter_FileSelectBox_MbmFile", "MBM (Binary) File"), Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage ("steFilter_FileSelectBox_AllFile", "All Files")) , CheckFileExists = true 
			};
			
			bool? dialogResult = dlg.ShowDialog();
			// This is true only when the user confirmed the dialog.
			if (dialogResult.GetValueOrDefault() && dialogResult.HasValue) {
				Siemens.MelveTra.GC.GcModel.GcApplication app = ObjectInfo as Siemens.MelveTra.GC.GcModel.GcApplication;
				Siemens.MelveTra.GC.GcModel.Method newMethod = app.MethodList.AddNewMethod();
				// The method is added to the list first, and the chosen file is then read into
				// that new method.
				newMethod.OpenMbmFile ( dlg.FileName);
				SelectAndExpandMethodNode ( newMethod);
			}
		}
		
		/// <summary>
		/// Event handler when metho list is changed.
		/// </summary>
		/// <param name="sender"> The source of the event.</param>
		/// <param name="e"> Event argument.</param>
		private void MethodList_ListChanged ( object sender, System.ComponentModel.ListChangedEventArgs e) {
			Siemens.MelveTra.GC.GcModel.MethodList list = sender as Siemens.MelveTra.GC.GcModel.MethodList;
			switch ( e.ListChangedType) {
				case System.ComponentModel.ListChangedType.ItemAdded:
					// A loaded node inserts a single node. An unloaded one calls
					// LoadChildren(false), which builds every method node non-lazily and loads
					// grandchildren.
					if (IsLoaded) {
						Siemens.MelveTra.GC.GcModel.Method newMethod = list[e.NewIndex];
						MethodNodeVm newMetVm = new MethodNodeVm("", typeof(Siemens.MelveTra.GC.GcModel.Method), newMethod, this, true);
						// Finds the first child with a larger Id. For example, with children 1, 3,
						// 5 and a new Id 4, the match is 5 at index 2, and inserting there gives
						// 1, 3, 4, 5. When no child has a larger Id, the node is appended.
						Siemens.MelveTra.GC.PresentationLogic.UiBase.ITreeNodeVm elem = Children.FirstOrDefault(p => ((p as MethodNodeVm).ObjectInfo as Siemens.MelveTra.GC.GcModel.Method).Id > newMethod.Id);
						if (elem == null)
							Children.Add(newMetVm);
						else {
							int index = Children.IndexOf ( elem);
							Children.Insert ( index, newMetVm);
						}
					}
					else
						LoadChildren(false);
					
					OnPropertyChanged("IsModified");
					break;
				
				case System.ComponentModel.ListChangedType.ItemChanged:
					OnPropertyChanged("IsModified");
					break;
				// The deleted index is not used. Instead, every child whose method Id no longer
				// appears in the list is removed. For example, with children 1, 3, 5 and a list of
				// 1, 5: 1 is kept, 3 is removed, and 5 then moves to index 1 and is kept.
				case System.ComponentModel.ListChangedType.ItemDeleted:
					if (!IsLoaded) break;
					int count = Children.Count;
					int i = 0;
					while (i < count) {
						int metId = ((Children[i] as MethodNodeVm).ObjectInfo as Siemens.MelveTra.GC.GcModel.Method).Id;
						if (list.Any(p => p.Id == metId)) {
							i++;
						}
						else {
							Children.RemoveAt(i);
							// i is not advanced after a removal, because the next child shifts
							// into index i; count is reduced to match.
							count--;
						}
					}
					OnPropertyChanged("IsModified");
					break;
					// Reset and ItemMoved do not reorder or rebuild Children; they only refresh
					// IsModified.
					case System.ComponentModel.ListChangedType.Reset:
					case System.ComponentModel.ListChangedType.ItemMoved:
						OnPropertyChanged("IsModified");
						break;
			}
		}
		
		
		/// <summary>
		/// select and expand method tree node.
		/// </summary>
		private void SelectAndExpandMethodNode ( Siemens.MelveTra.GC.GcModel.Method met) {
			MethodNodeVm metJustCreated;
			
			foreach ( Siemens.MelveTra.GC.PresentationLogic.UiBase.ITreeNodeVm node in Children) {
				metJustCreated = node as MethodNodeVm;
				// The match is by reference to the method object, not by Id.
				if ( metJustCreated != null && metJustCreated.ObjectInfo == met) {
					metJustCreated.IsSelected = true;
					metJustCreated.IsExpanded = true;
					break;
				}
			}
		}
		#endregion  
		#endregion  
		#region nested properties
		#region private nested property
		#endregion  
		#region public nested property
		/// <summary>
		/// Different context menu for each node instance.
		/// </summary>
		public  override System.Windows.Controls.ContextMenu ContextMenu {
			 get  {
				// The menu is built once per node and cached. Indices 0 and 1 refer to the two
				// items just added.
				if (_contextMenu == null) {
					_contextMenu = new System.Windows.Controls.ContextMenu();
					
					// In WPF, the underscore in a menu header marks the access key.
					_contextMenu.Items.Add( new System.Windows.Controls.MenuItem (){ Header = "Create _New Method" });
					(_contextMenu.Items[0] as System.Windows.Controls.MenuItem).Click += new System.Windows.RoutedEventHandler(OnAddNewMethod);
					_contextMenu.Items.Add( new System.Windows.Controls.MenuItem (){ Header = "Load Method From MBM (Binary) _File..." });
					(_contextMenu.Items[1] as System.Windows.Controls.MenuItem).Click += new System.Windows.RoutedEventHandler(OnOpenMethodFile);
				}
				return  _contextMenu;
			}
		}

		/// <summary>
		/// Gets a value indicating whether Is node data modified or not.
		/// </summary>
		public  override bool IsModified {
			get {
				bool result = false;
				Siemens.MelveTra.GC.GcModel.GcApplication app = ObjectInfo as Siemens.MelveTra.GC.GcModel.GcApplication;
				if ( app != null) {
					// The node counts as modified when any child reports IsModified.
					result = Children.Any(p => p.IsModified);
				} 
				
				return result;
			}
		}
		/// <summary>
		/// Gets or sets method node selected status.
		/// </summary>
		public  override bool IsSelected {
			 get  {
				return base.IsSelected;
			}
			set {
				base.IsSelected = value;
				// Only selecting switches the content view to the application's method list.
				if ( base.IsSelected) {
					Common.IMethodService methodServer = Common.ServiceManager.GetMethodService();
					Common.IAppNavService appNavServer = Common.ServiceManager.GetAppNavService();
					
					Siemens.MelveTra.GC.GcModel.GcApplication app = (Siemens.MelveTra.GC.GcModel.GcApplication)ObjectInfo;
					methodServer.ShowMethodListView(appNavServer.ContentRegionName, app.Id);
				}
			}
		}
		/// <summary>
		/// Gets the unique identity of each node. 
		/// </summary>
		public  override string NodeId {
			 get  {
				if (string.IsNullOrEmpty(_path)) {
					Siemens.MelveTra.GC.GcModel.GcApplication app = (Siemens.MelveTra.GC.GcModel.GcApplication)ObjectInfo;
					// For example, application Id 4 gives "MethodList|AppId=4", cached in _path
					// for later calls.
					_path = string.Format("MethodList|AppId={0}", app.Id);
				}
				return  base.NodeId;
			}
		}
		#endregion  
		#endregion 
	}
}
