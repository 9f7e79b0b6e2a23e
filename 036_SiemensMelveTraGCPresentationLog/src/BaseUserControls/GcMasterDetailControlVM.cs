/*
 * Keeps a view model's Current item in step with a DataGrid collection view's current position and
 * passes changes to overridable hooks. InitDgcv swaps the view source and moves the CurrentChanged
 * handler from the old view to the new one. The OnPropertyChanged override moves the
 * PropertyChanged handler from the previous Current to the new one, then calls
 * EvaluateCurrentItem. Cleanup undoes these subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
	public class GcMasterDetailVM<T>: GcViewModel where T: class, INotifyPropertyChanged
	{
		T _current;

		public T Current
		{
			get 
			{ 
				return _current; 
			}
			set 
			{ 
				SetField(ref _current, value, "Current"); 
			}
		}
		/// <summary>
		/// Holds the item whose PropertyChanged is subscribed, so the handler can be removed once
		/// Current moves on or during Cleanup.
		/// </summary>
		T _oldCurrent = default(T);

		///<summary>
		/// Constructor
		///</summary>
		public GcMasterDetailVM(): base(true)
		{
		}
		///<summary>
		/// Clean up
		///</summary>
		public override void Cleanup()
		{
			Current = null;

			if (_oldCurrent != null)
			{
				_oldCurrent.PropertyChanged -= PropertyChangedOnCurrentItem;
				_oldCurrent = null;
			}

			if (CollectionViewSource != null)
			{
				if (CollectionViewSource.View != null)
				{
					CollectionViewSource.View.CurrentChanged -= ViewCurrentChanged;
				}
				CollectionViewSource = null;
				OnPropertyChanged("CollectionView");
			}

			base.Cleanup();
		}
		///<summary>
		/// Init of ViewModel is done within the CodeBehind of the user control.
		///</summary>

		/// <summary>
		/// Initialize the DataGridCollectionViewSource
		/// </summary>
		/// <param name="dgcvs"></param>
		protected void InitDgcv(DataGridCollectionViewSource dgcvs)
		{
			// remove currentchanged event handler from void dgcvs
			if (CollectionViewSource != null && CollectionViewSource.View != null)
			{
				// Detach from the previous view first, so its position changes stop updating
				// Current after the swap.
				CollectionViewSource.View.CurrentChanged -= ViewCurrentChanged;
			}

			// set dgcvs
			CollectionViewSource = dgcvs;
			// to re-render
			OnPropertyChanged("CollectionView");

			// add currentchanged event handler
			if (CollectionViewSource != null && CollectionViewSource.View != null)
			{
				CollectionViewSource.View.CurrentChanged += ViewCurrentChanged;
				// Picks up the view's existing position, since CurrentChanged fires only on later
				// moves.
				Current = CollectionViewSource.View.CurrentItem as T;
			}

			// The hooks run after the view and Current are set.
			EvaluateNewCollection();
			EvaluateCurrentItem(new EvaluateCurrentItemArgument());
		}
		private void ViewCurrentChanged(object sender, EventArgs e)
		{
			Current = null;
			Current = CollectionViewSource.View.CurrentItem as T;
		}
		protected override void OnPropertyChanged(string propertyName)
		{
			base.OnPropertyChanged(propertyName);

			// Resubscription follows the "Current" notification, so every path that raises it
			// moves the handler.
			if (propertyName.Equals("Current"))
			{
				if (_oldCurrent != null)
				{
					_oldCurrent.PropertyChanged -= PropertyChangedOnCurrentItem;
				}

				_oldCurrent = Current;

				if (Current != null)
				{
					Current.PropertyChanged += PropertyChangedOnCurrentItem;
				}

				EvaluateCurrentItem(new EvaluateCurrentItemArgument());
			}

			if (propertyName.Equals("SelectedItems"))
			{
				EvaluateSelectionChanged();
			}
		}
		private void PropertyChangedOnCurrentItem(object sender, PropertyChangedEventArgs e)
		{
			// Edits on the current item reach EvaluateCurrentItem with the property name.
			EvaluateCurrentItem(new EvaluateCurrentItemArgument(e.PropertyName));
		}
		protected virtual void EvaluateNewCollection()
		{
		}
		protected virtual void EvaluateCurrentItem(EvaluateCurrentItemArgument arg)
		{
		}
		IEnumerable<Object> _selectedItems;
		public IEnumerable<Object> SelectedItems
		{
			get { return _selectedItems; }
			set { SetField(ref _selectedItems, value, "SelectedItems"); }
		}
		protected virtual void EvaluateSelectionChanged()
		{
		}
	}

	public class EvaluateCurrentItemArgument
	{
		public bool IsNewCurrent { get; private set; }
		public string PropertyName { get; private set; }

		internal EvaluateCurrentItemArgument()
		{
			IsNewCurrent = true;
			PropertyName = String.Empty;
		}
		internal EvaluateCurrentItemArgument(string propertyName)
		{
			// Example: "Name" gives IsNewCurrent false and PropertyName "Name". A null or "" name
			// gives IsNewCurrent true with an empty name, as the parameterless constructor does.
			if (propertyName != null && !propertyName.Equals(String.Empty))
			{
				IsNewCurrent = false;
				PropertyName = propertyName;
			}
			else
			{
				IsNewCurrent = true;
				PropertyName = String.Empty;
			}
		}
	}
}
