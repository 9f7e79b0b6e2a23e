/*
 * Drives the master-detail grid of alarm handlers for the current application. The constructor
 * builds the add and delete commands and a first grid view, and every application change rebuilds
 * the view and both lookup lists. AddCommand appends a new handler to the application's list and
 * selects it, while DeleteCommand removes each item in the current multi-selection.
 * ProgramInfoPairs and DoInfoPairs are rebuilt from the same application whenever the grid source
 * is replaced, so they always match it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Composite.Presentation.Commands;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
	internal class AlarmHandlerVM : GcMasterDetailVM<GcAlarmHandler>
	{
		#region Members

		private List<ProgramInfoPair> _programInfoPair;
		private List<DigitalOutputInfoPair> _doInfoPairs;

		#endregion //Members

        #region Ctor
        public AlarmHandlerVM()
		{

			// The new handler becomes SelectedItem so the detail part shows it at once; the
			// command is enabled only while both an analyzer and an application are current.
			this.AddCommand = new DelegateCommand(x =>
				{
                    var newItem = this.CurrentApplication.AlarmHandlerList.AddItem();
					this.SelectedItem = newItem;
				},
				x => this.CurrentAnalyzer != null && this.CurrentApplication != null);

			this.DeleteCommand = new DelegateCommand(x =>
				{
					// Items are removed from the application's own list rather than from the grid
					// view; the command is enabled only while at least one item is selected.
					foreach (GcAlarmHandler item in this.SelectedItems)
					{
					    this.CurrentApplication.AlarmHandlerList.Remove(item);
					}
				},
				x => this.SelectedItems != null && this.SelectedItems.Cast<object>().Count() > 0);

			this.InitDgcv();
		}
		#endregion //Ctor

		/// <summary>
		/// Current and both lookup lists are cleared first, so with no application the grid gets an
		/// empty source and the lists stay null instead of keeping the previous application's data.
		/// </summary>
		public void InitDgcv()
		{
			var dgcv = new DataGridCollectionViewSource();

			this.Current = null;

			this.ProgramInfoPairs = null;
			this.DoInfoPairs = null;

			if (CurrentApplication != null)
			{
				dgcv.Source = CurrentApplication.AlarmHandlerList;

				ProgramInfoPairs = ProgramInfoPair.BuildListWithAdditional(this.CurrentApplication);
				DoInfoPairs = DigitalOutputInfoPair.BuildListWithAdditional(this.CurrentApplication);
			}
			this.InitDgcv(dgcv);
		}

		#region override methods

		protected override void OnApplicationChanged()
		{
			base.OnApplicationChanged();
			InitDgcv();
			// The base constructor calls this before AddCommand exists.
			if (this.AddCommand != null)
				this.AddCommand.RaiseCanExecuteChanged();
		}

		protected override void EvaluateSelectionChanged()
		{
			base.EvaluateSelectionChanged();
			// DeleteCommand's enabled state depends on SelectedItems, so it must be re-queried
			// after every selection change.
			this.DeleteCommand.RaiseCanExecuteChanged();
		}
		#endregion //override methods

		#region properties

		public List<ProgramInfoPair> ProgramInfoPairs
		{
			get
			{
				return this._programInfoPair;
			}
			set
			{
				SetField(ref this._programInfoPair, value, "ProgramInfoPairs");
			}
		}

		public List<DigitalOutputInfoPair> DoInfoPairs
		{
			get
			{
				return this._doInfoPairs;
			}
			set
			{
				SetField(ref this._doInfoPairs, value, "DoInfoPairs");
			}
		}

		#endregion //properties

		#region Commands

		public DelegateCommand AddCommand { get; private set; }

		public DelegateCommand DeleteCommand { get; private set; }

		#endregion //Commands

		private GcAlarmHandler _selectedItem;
		public GcAlarmHandler SelectedItem
		{
			get { return this._selectedItem; }
			set { this.SetField(ref this._selectedItem, value, "SelectedItem"); }
		}

	}
}
