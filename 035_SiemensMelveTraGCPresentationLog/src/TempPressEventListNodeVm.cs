/*
 * A tree node view model for one temperature/pressure event of a method's cycle. Its ObjectInfo
 * holds the event id as an int, and its parent's ObjectInfo holds the Method. The constructor
 * subscribes to the cycle's TempPressEventList changes and Dispose unsubscribes, with each change
 * re-raising IsModified. Selecting the node opens the event list view. IsTrainElement links the
 * event to the temperature or pressure controller that has the same id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Common;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using UiCommon;
using Siemens.MelveTra.GC.ModelInterop;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
	public class TempPressEventListNodeVm : TreeNodeVm, ITrainDependentTreeNode
	{
		public TempPressEventListNodeVm(string name, Type objType, object objInfo, TreeNodeVm parent,
								 bool lazyLoadChildren)
			: base(name, objType, objInfo, parent, lazyLoadChildren)
		{
			// Parent.ObjectInfo ist Method.
			var method = parent.ObjectInfo as Method;
			// The parent must carry a Method with a cycle, or this line throws. The handler has to
			// be removed in Dispose, otherwise the list keeps referencing this node.
			method.Cycle.TempPressEventList.ListChanged += OnEventListChanged;

			ExpertApplicationView.UpdateVisibilityOfNode(this);
		}

		public override void LoadChildren(bool? lazyLoadChildren)
		{
			if (IsLoaded)
			{
				// Only an explicit false loads grandchildren, while null or true defers them. For
				// example, LoadChildren(false) on an already loaded node calls LoadGrandChildren
				// without clearing Children.
				if (!lazyLoadChildren.GetValueOrDefault() && lazyLoadChildren.HasValue)
				{
					LoadGrandChildren();
				}
			}
			else
			{
				Children.Clear();

				if (!lazyLoadChildren.GetValueOrDefault() && lazyLoadChildren.HasValue)
				{
					LoadGrandChildren();
				}
			}
		}

		public override bool IsModified
		{
			get
			{
				bool isModified = false;
				var method = (Parent as TreeNodeVm).ObjectInfo as Method;
				if (method != null)
				{
					// The node is modified when any list entry with this event id is dirty. A
					// parent without a Method yields false.
					int eventId = (int)ObjectInfo;
					foreach (var te in method.Cycle.TempPressEventList)
					{
						if (te.Id == eventId && te.IsDirty)
						{
							isModified = true;
							break;
						}
					}
				}
				return isModified;
			}
		}

		public override bool IsSelected
		{
			get { return base.IsSelected; }
			set
			{
				base.IsSelected = value;
				if (base.IsSelected)
				{
					var service = ServiceManager.GetCycleEventsService();
					var app = ServiceManager.GetAppNavService();
					// Here the Method is found by searching ancestors, not by reading Parent
					// directly as IsModified and Dispose do.
					var method = (Method)GetAncestor(typeof(Method)).ObjectInfo;
					int eventId = (int)ObjectInfo;
					service.ShowTempPressEventListView(app.ContentRegionName, method.ApplicationId, method.Id, eventId);
				}
			}
		}

		public override string NodeId
		{
			get
			{
				// The id is built from application id, method id and event id, then cached in
				// _path before base.NodeId is returned.
				if (String.IsNullOrEmpty(_path))
				{
					var method = (Method)GetAncestor(typeof(Method)).ObjectInfo;
					int eventId = (int)ObjectInfo;
					_path = UiNavigationHelper.GetUiNavigationId(typeof(TempPressEvent),
											new object[] { method.ApplicationId, method.Id, eventId });
				}
				return base.NodeId;
			}
		}
		protected override void Dispose(bool disposing)
		{
			var method = (Parent as TreeNodeVm).ObjectInfo as Method;
			method.Cycle.TempPressEventList.ListChanged -= OnEventListChanged;
			base.Dispose(disposing);
		}

		void OnEventListChanged(object sender, ListChangedEventArgs e)
		{
			OnPropertyChanged("IsModified");
		}

		public bool IsTrainElement(int trainId)
		{
			var method = (Method)GetAncestor(typeof(Method)).ObjectInfo;
			var eventId = (int)ObjectInfo;
			var app = method.GetParent<GcApplication>();
			if (app != null)
			{
				//Check if Event has an associated Controller
				var tempController = app.TemperatureControllerList.FirstOrDefault(p => p.Id == eventId);
				var pressController = app.PressureControllerList.FirstOrDefault(p => p.Id == eventId);
				if (tempController != null)
				{
					return tempController.IsElementOfTrain(trainId);
				}
				if (pressController != null)
				{
					return pressController.IsElementOfTrain(trainId);
				}
			}
			return false;
		}
	}
}
