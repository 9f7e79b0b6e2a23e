/*
 * Acts as the tree node for one detector's integration event table, shown under a method node. Its
 * text is built from the detector's name and Id. It follows the detector's name and finds the
 * matching event table by detector Id in the parent method's table list. Any change to that table
 * or its event list raises IsModified, which reads the table's IsDirty flag. Dispose repeats the
 * same lookup to detach the handlers. Selecting the node shows the detector's integration event
 * list view.
 */
using System.Linq;
using Siemens.MelveTra.GC.ModelInterop;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView {
	public  class IntEventTableNodeVm: TreeNodeVm, ITrainDependentTreeNode {
		
		#region constructor  
		
		public IntEventTableNodeVm (
			string name,
			System.Type objectType,
			object objInfo,
			TreeNodeVm parent,
			bool lazyLoadChildren): base(name, objectType, objInfo, parent, lazyLoadChildren) {
			
			// The text is set before subscribing, so the node shows "Name(Id)" before any change
			// notification can arrive.
			Siemens.MelveTra.GC.GcModel.AppDetector  detector = ObjectInfo as Siemens.MelveTra.GC.GcModel.AppDetector;
			Text = GetNodeText (detector);
			SubscribeEvents ();
			// This runs last, after Text and the event handlers are in place.
			ExpertApplicationView.UpdateVisibilityOfNode (this);
		}
		
		#endregion  
		
		#region nested properties  
		#endregion  
		
		#region methods  
		
		/// <summary>
		/// This node adds no children of its own: an unloaded node only has Children cleared.
		/// Grandchildren are loaded only for an explicit false, not for null or true.
		/// </summary>
		public  override void LoadChildren(System.Nullable<System.Boolean> lazyLoadChildren) {
			if (IsLoaded) {
				// GetValueOrDefault gives false for null, so the HasValue check is needed to tell
				// an explicit false apart from null.
				if ( ! lazyLoadChildren.GetValueOrDefault() &&  lazyLoadChildren.HasValue)
					LoadGrandChildren();
				
				
				return;
			}
			
			Children.Clear();
			
			if ((! lazyLoadChildren.GetValueOrDefault())  && lazyLoadChildren.HasValue) { 
				LoadGrandChildren();
			}
		}

		
		#region protected methods  
		
		/// <summary>
		/// Handlers are detached before base disposal, so the Parent and ObjectInfo lookups in
		/// UnsubscribeEvents run first.
		/// </summary>
		protected override void  Dispose(bool disposing) {
			UnsubscribeEvents();
			base.Dispose(disposing);
		}
		
		#endregion  
		
		#region private methods  
		
		private void detector_PropertyChanged ( object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			
			// Only Name matters, because the node text uses Name and Id; other property changes
			// are ignored.
			switch ( e.PropertyName) {
				case "Name":
					Text = GetNodeText ( sender as Siemens.MelveTra.GC.GcModel.AppDetector );
					// The notification is raised under "Name", not "Text".
					OnPropertyChanged("Name");
				break;
			}
		}
		
		private void OnIntEventListChanged ( object sender, System.ComponentModel.ListChangedEventArgs e) {
			
			// All five listed change kinds re-raise IsModified, so bound views re-read IsDirty;
			// any other kind is ignored.
			switch ( e.ListChangedType) {
				case System.ComponentModel.ListChangedType.Reset:
				case System.ComponentModel.ListChangedType.ItemAdded:
				case System.ComponentModel.ListChangedType.ItemDeleted:
				case System.ComponentModel.ListChangedType.ItemMoved:
				case System.ComponentModel.ListChangedType.ItemChanged:
					OnPropertyChanged("IsModified");
				break;
			}
		}
		
		private void OnIntEventTablePropertyChanged ( object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			
			OnPropertyChanged("IsModified");
		}
		
		/// <summary>
		/// For example, an empty Name with Id 7 gives "Unnamed(7)", and Name "D1" with Id 3 gives
		/// "D1(3)".
		/// </summary>
		private string GetNodeText ( Siemens.MelveTra.GC.GcModel.AppDetector detector) {
			return string.Format("{0}({1})",
				(string.IsNullOrEmpty (detector.Name))? "Unnamed" : detector.Name, detector.Id);
				
		}
		
		private void SubscribeEvents () {
			
			Siemens.MelveTra.GC.GcModel.AppDetector detector = ObjectInfo as Siemens.MelveTra.GC.GcModel.AppDetector;
			detector.PropertyChanged += detector_PropertyChanged;
			
			// Expects the parent's ObjectInfo to be a Method. The first table whose DetectorId
			// equals the detector Id is used; if none matches, only the detector's name is
			// tracked.
			Siemens.MelveTra.GC.GcModel.Method method = (Parent as TreeNodeVm).ObjectInfo as Siemens.MelveTra.GC.GcModel.Method;
			Siemens.MelveTra.GC.GcModel.IntEventTable intEventTable = method.IntEventTableList.FirstOrDefault( p => p.DetectorId == detector.Id );
			if ( intEventTable != null ) {
				intEventTable.IntEventList.ListChanged += OnIntEventListChanged;
				intEventTable.PropertyChanged += OnIntEventTablePropertyChanged;
			}
		}
		
		private void UnsubscribeEvents () {
			
			Siemens.MelveTra.GC.GcModel.AppDetector detector = ObjectInfo as Siemens.MelveTra.GC.GcModel.AppDetector;
			detector.PropertyChanged -= detector_PropertyChanged;
			
			
			Siemens.MelveTra.GC.GcModel.Method method = (Parent as TreeNodeVm).ObjectInfo as Siemens.MelveTra.GC.GcModel.Method;
			// This must resolve to the same table object as in SubscribeEvents, or the handlers
			// stay attached to the old table.
			Siemens.MelveTra.GC.GcModel.IntEventTable intEventTable = method.IntEventTableList.FirstOrDefault( p => p.DetectorId == detector.Id );
			if ( intEventTable != null ) {
				intEventTable.IntEventList.ListChanged -= OnIntEventListChanged;
				intEventTable.PropertyChanged -= OnIntEventTablePropertyChanged;
			}
		}
		
		#endregion  
		
		public bool IsTrainElement (int trainId) {
			Siemens.MelveTra.GC.GcModel.AppDetector detector = ObjectInfo as Siemens.MelveTra.GC.GcModel.AppDetector;
			// Returns false when ObjectInfo is not a detector.
			return ( detector != null ) && detector.IsElementOfTrain(trainId);
		}
		#endregion  
		
		#region properties  
		
		 /// <summary>
		 /// Returns false when the parent is not a method, ObjectInfo is not a detector, or no
		 /// table matches; otherwise it returns the table's IsDirty.
		 /// </summary>
		 public  override bool IsModified {
			get {
				bool result = false;
				Siemens.MelveTra.GC.GcModel.Method method = (Parent as TreeNodeVm).ObjectInfo as Siemens.MelveTra.GC.GcModel.Method;
				Siemens.MelveTra.GC.GcModel.AppDetector detector = ObjectInfo as Siemens.MelveTra.GC.GcModel.AppDetector;
				if ( method != null && detector != null ) {
					Siemens.MelveTra.GC.GcModel.IntEventTable intEventTable = method.IntEventTableList.FirstOrDefault( p => p.DetectorId == detector.Id );
					if ( intEventTable != null )
						result = intEventTable.IsDirty;
				}
				
				return result;
			}
		}
		
		 public  override bool IsSelected {
			get {
				return base.IsSelected;
			}
			set {
				base.IsSelected = value;
				// Only selecting switches the content view; deselecting leaves it as it is.
				if (base.IsSelected) {
					Common.IIntegrationEventService intEvtServer = Common.ServiceManager.GetIntegrationEventService();
					Common.IAppNavService appNavServer = Common.ServiceManager.GetAppNavService();
					
					// Unlike the other members, this one finds the method through GetAncestor
					// rather than Parent.
					Siemens.MelveTra.GC.GcModel.Method method = (Siemens.MelveTra.GC.GcModel.Method)GetAncestor(typeof(Siemens.MelveTra.GC.GcModel.Method)).ObjectInfo;
					Siemens.MelveTra.GC.GcModel.AppDetector detector = (Siemens.MelveTra.GC.GcModel.AppDetector)ObjectInfo;
					intEvtServer.ShowDetectorIntegrationEventListView(appNavServer.ContentRegionName, method.ApplicationId, method.Id, detector.Id);
				}
			}
		}
		
		public  override string NodeId {
			get {
				// The id is computed once and cached in _path; base.NodeId is returned after _path
				// is filled.
				if (string.IsNullOrEmpty(_path)) {	
					Siemens.MelveTra.GC.GcModel.Method method = (Siemens.MelveTra.GC.GcModel.Method)GetAncestor(typeof(Siemens.MelveTra.GC.GcModel.Method)).ObjectInfo; 
					Siemens.MelveTra.GC.GcModel.AppDetector detector = (Siemens.MelveTra.GC.GcModel.AppDetector)ObjectInfo;
					_path = UiCommon.UiNavigationHelper.GetUiNavigationId (typeof(Siemens.MelveTra.GC.GcModel.IntEventTable), method.ApplicationId, method.Id, detector.Id);
				}
				return base.NodeId;
			}
		}
		
		#endregion  
	}
}
