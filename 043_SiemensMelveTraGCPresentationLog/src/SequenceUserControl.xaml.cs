/*
 * Backs a sequence editing view with grids of methods, streams, sequences and the entries of the
 * current sequence, all bound to this control as its own data context. Routed command bindings
 * registered in the constructor create, delete and change items through the selected grid rows,
 * while delegate commands load, save and renumber sequences. Each list property builds a fresh
 * sorted collection view from the current application whenever it is read, so raising its
 * PropertyChanged notification is what refreshes a grid. Selection changes and new or loaded
 * sequences schedule UpdateOfSequenceItemGridRequired at idle priority, which rebuilds the entry
 * view and then the index-continuity message that depends on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
	/// <summary>
	/// Interaction logic for SequenceUserControl.xaml
	/// </summary>
	public partial class SequenceUserControl : INotifyPropertyChanged
	{
		/// <summary>
		/// The application whose lists feed every grid; it is null until the window context
		/// supplies one, and each list property then yields null.
		/// </summary>
		private GcApplication application;

		/// <summary>
		/// Holds the view most recently built by MethodList; every read of that property replaces
		/// it.
		/// </summary>
		private DataGridCollectionView _methodList = null;

		private DataGridCollectionView _streamList = null;

		private DataGridCollectionView _sequenceList = null;

		/// <summary>
		/// Last entry view built by SequenceItemsList; SequenceItemsMessage reads this field rather
		/// than building its own view, so the message reflects whichever view was built last.
		/// </summary>
		private DataGridCollectionView _sequenceEntryList = null;

		public DelegateCommand LoadSequenceCommand { get; private set; }

		public DelegateCommand SaveSequenceCommand { get; private set; }

		public DelegateCommand RenumberSequenceEntriesCommand { get; private set; }

		public SequenceUserControl()
		{
			this.InitializeComponent();
			// Bindings in the markup resolve against the properties and commands of this control.
			base.DataContext = this;
			base.CommandBindings.Add(new CommandBinding(SequenceCommands.CreateStreamCommand, delegate(object sender, ExecutedRoutedEventArgs e)
			{
				// The source list is reached through the view, so nothing is added when no
				// application is loaded and StreamList yields null.
				GcStreamList gcStreamList = (application != null) ? ((CollectionView)StreamList).SourceCollection as GcStreamList : null;
				if (gcStreamList != null)
				{
					GcStream gcStream = gcStreamList.AddItem();
					StreamsGrid.SelectedItem = gcStream;
				}
			}));
			base.CommandBindings.Add(new CommandBinding(SequenceCommands.DeleteStreamCommand, delegate(object sender, ExecutedRoutedEventArgs e)
			{
				// The selection is copied first because removing rows changes SelectedItems while
				// it would still be enumerated; each StreamList read builds a new view over the
				// same source list.
				GcStream[] array = StreamsGrid.SelectedItems.Cast<GcStream>().ToArray();
				foreach (GcStream item in array)
				{
					StreamList.Remove(item);
				}
			}));
			base.CommandBindings.Add(new CommandBinding(SequenceCommands.CreateSequenceCommand, delegate(object sender, ExecutedRoutedEventArgs e)
			{
				GcSequenceList gcSequenceList = (application != null) ? ((CollectionView)SequenceList).SourceCollection as GcSequenceList : null;
				if (gcSequenceList != null)
				{
					GcSequence gcSequence = GcSequence.CreateGcSequence(((GcBusinessBase<GcApplication>)application).ParentAnalyzer, application);
					gcSequenceList.Add(gcSequence);
					SequencesGrid.SelectedItem = gcSequence;
					SequencesGrid.CurrentItem = gcSequence;
					// Deferred to idle priority so the grid has settled on the new current item
					// before the entry grid and title are rebuilt from it.
					Dispatcher.BeginInvoke(new Action(this.UpdateOfSequenceItemGridRequired), DispatcherPriority.ApplicationIdle);
				}
			}));
			base.CommandBindings.Add(new CommandBinding(SequenceCommands.DeleteSequenceCommand, delegate(object sender, ExecutedRoutedEventArgs e)
			{
				GcSequence[] array = SequencesGrid.SelectedItems.Cast<GcSequence>().ToArray();
				foreach (GcSequence item in array)
				{
					SequenceList.Remove(item);
				}
			}));
			base.CommandBindings.Add(new CommandBinding(SequenceCommands.SequenceItemEnableCommand, delegate(object sender, ExecutedRoutedEventArgs e)
			{
				GcSequenceEntry gcSequenceEntry = SequenceItemsGrid.CurrentItem as GcSequenceEntry;
				// EnableOnCreate takes precedence; State.Enable is toggled only when
				// EnableOnCreate has no value, and a null entry, a null State or two empty values
				// leave everything unchanged.
				if (gcSequenceEntry != null && gcSequenceEntry.EnableOnCreate.HasValue)
				{
					gcSequenceEntry.EnableOnCreate = !gcSequenceEntry.EnableOnCreate.Value;
				}
				else if (gcSequenceEntry != null && gcSequenceEntry.State != null && gcSequenceEntry.State.Enable.HasValue)
				{
					GcSequenceEntryState state = gcSequenceEntry.State;
					bool? enable = gcSequenceEntry.State.Enable;
					// Enable is known to have a value here, so GetValueOrDefault returns that
					// value and the result is its negation.
					state.Enable = !enable.GetValueOrDefault();
				}
			}, delegate(object sender, CanExecuteRoutedEventArgs e)
			{
				e.CanExecute = true;
			}));
			base.CommandBindings.Add(new CommandBinding(SequenceCommands.StreamStepCommand, delegate
			{
				if (application != null)
				{
					application.StreamStep();
				}
			}, delegate(object sender, CanExecuteRoutedEventArgs e)
			{
				e.CanExecute = true;
			}));
			base.CommandBindings.Add(new CommandBinding(SequenceCommands.SetActiveCommand, delegate
			{
				((GcSequence)SequencesGrid.SelectedItem).SetActive();
			}, delegate(object sender, CanExecuteRoutedEventArgs e)
			{
				// Allowed only for exactly one selected sequence that reports itself activatable,
				// which also keeps the cast in the execute handler from meeting a null selection.
				e.CanExecute = SequencesGrid.SelectedItems.Count == 1 && ((GcSequence)SequencesGrid.SelectedItem).IsActivatable;
			}));
			base.CommandBindings.Add(new CommandBinding(SequenceCommands.AddMethodStreamPair, delegate(object sender, ExecutedRoutedEventArgs e)
			{
				GcMethodInfo gcMethodInfo = (GcMethodInfo)MethodsGrid.SelectedItem;
				GcStream gcStream = (GcStream)StreamsGrid.SelectedItem;
				// The new entry pairs the single selected stream with the single selected method
				// and is added to the selected sequence's entry list; it is then selected in the
				// entry grid.
				object selectedItem = ((GcSequence)SequencesGrid.SelectedItem).GetSequenceEntryList().CreateGcSequenceEntry(gcStream, gcMethodInfo);
				SequenceItemsGrid.SelectedItem = selectedItem;
			}, delegate(object sender, CanExecuteRoutedEventArgs e)
			{
				// Exactly one method, one stream and one sequence must be selected, matching the
				// three casts in the execute handler.
				e.CanExecute = MethodsGrid.SelectedItems.Count == 1 && StreamsGrid.SelectedItems.Count == 1 && SequencesGrid.SelectedItems.Count == 1;
			}));
			base.CommandBindings.Add(new CommandBinding(SequenceCommands.DeleteSequenceItemCommand, delegate(object sender, ExecutedRoutedEventArgs e)
			{
				// Entries are removed from the selected sequence's own list; CanExecute requires
				// exactly one selected sequence.
				GcSequenceEntryList gcSequenceEntryList = ((GcSequence)SequencesGrid.SelectedItem).SequenceEntryList;
				GcSequenceEntry[] array = SequenceItemsGrid.SelectedItems.Cast<GcSequenceEntry>().ToArray();
				foreach (GcSequenceEntry item in array)
				{
					gcSequenceEntryList.Remove(item);
				}
			}, delegate(object sender, CanExecuteRoutedEventArgs e)
			{
				e.CanExecute = SequencesGrid.SelectedItems.Count == 1;
			}));
			base.CommandBindings.Add(new CommandBinding(SequenceCommands.SetAllwaysCommand, delegate(object sender, ExecutedRoutedEventArgs e)
			{
				// The first selected entry is used without a check because CanExecute only allows
				// execution when exactly one entry is selected and it accepts SetAlways.
				GcSequenceEntry gcSequenceEntry = SequenceItemsGrid.SelectedItems[0] as GcSequenceEntry;
				gcSequenceEntry.SetAlways();
			}, delegate(object sender, CanExecuteRoutedEventArgs e)
			{
				e.CanExecute = false;
				if (SequenceItemsGrid.SelectedItems.Count == 1)
				{
					GcSequenceEntry gcSequenceEntry = SequenceItemsGrid.SelectedItems[0] as GcSequenceEntry;
					if (gcSequenceEntry != null && gcSequenceEntry.CanSetAlways())
					{
						e.CanExecute = true;
					}
				}
			}));
			base.CommandBindings.Add(new CommandBinding(SequenceCommands.ResumeCommand, delegate(object sender, ExecutedRoutedEventArgs e)
			{
				// Relies on CanExecute having confirmed a single selected entry that can resume
				// sequential processing.
				GcSequenceEntry gcSequenceEntry = SequenceItemsGrid.SelectedItems[0] as GcSequenceEntry;
				gcSequenceEntry.ResumeSequentialProcessing();
			}, delegate(object sender, CanExecuteRoutedEventArgs e)
			{
				e.CanExecute = false;
				if (SequenceItemsGrid.SelectedItems.Count == 1)
				{
					GcSequenceEntry gcSequenceEntry = SequenceItemsGrid.SelectedItems[0] as GcSequenceEntry;
					if (gcSequenceEntry != null && gcSequenceEntry.CanResumeSequentialProcessing())
					{
						e.CanExecute = true;
					}
				}
			}));
			base.CommandBindings.Add(new CommandBinding(SequenceCommands.SelectRunTypeCommand, delegate(object sender, ExecutedRoutedEventArgs e)
			{
				SequenceEntryRunTypeDialog sequenceEntryRunTypeDialog = new SequenceEntryRunTypeDialog();
				Button button = e.OriginalSource as Button;
				GcSequence gcSequence = SequencesGrid.SelectedItem as GcSequence;
				if (gcSequence != null)
				{
					// Without a selected sequence the dialog keeps its default sequence type.
					sequenceEntryRunTypeDialog.SequenceType = gcSequence.Type;
				}
				Binding binding = new Binding();
				binding.Source = button;
				binding.Path = new PropertyPath(FrameworkElement.DataContextProperty);
				binding.Mode = BindingMode.TwoWay;
				// Two-way binding to the clicked button's data context lets the dialog's Result
				// read and write the object of the row that raised the command.
				BindingOperations.SetBinding(sequenceEntryRunTypeDialog, SequenceEntryRunTypeDialog.ResultProperty, binding);
				// The shell window is passed as the dialog's owner.
				sequenceEntryRunTypeDialog.ShowDialog((Window)WindowContextHelper.GetShell());
			}, delegate(object sender, CanExecuteRoutedEventArgs e)
			{
				e.CanExecute = true;
			}));
			SequencesGrid.SelectionChanged += delegate
			{
				// Scheduled rather than run at once so CurrentItem has followed the selection
				// before the entry view is rebuilt.
				Dispatcher.BeginInvoke(new Action(this.UpdateOfSequenceItemGridRequired), DispatcherPriority.ApplicationIdle);
			};
			SequenceItemsGrid.SelectionChanged += delegate
			{
				// Re-reading the message lets the bound text pick up any index changes made since
				// the last check.
				OnPropertyChanged("SequenceItemsMessage");
			};
			LoadSequenceCommand = new DelegateCommand(delegate
			{
				// Loading requires a current application, because ReadGcSequence attaches the
				// sequence to it.
				GcApplication currentApplication = WindowContext.Instance.CurrentApplication;
				if (currentApplication != null)
				{
					OpenFileDialog openFileDialog = new OpenFileDialog();
					openFileDialog.Title = MessageBuilder.BuildMessage("steHeader_FileSelectBox_OpenSequenceFile", "Open MaxumSequence File");
					openFileDialog.Filter = string.Format("{0} (*.MaxumSequence)|*.MaxumSequence|{1} (*.*)|*.*", MessageBuilder.BuildMessage("steFilter_FileSelectBox_MaxumSequence", "MaxumSequence File"), MessageBuilder.BuildMessage("steFilter_FileSelectBox_AllFile", "All Files"));
					openFileDialog.CheckFileExists = true;
					AnalyzerDependentPathSettings.Instance.GetAnalyzerFolder();
					bool? result = openFileDialog.ShowDialog();
					// A null result counts as confirmation here; only an explicit false cancels.
					if (result != false)
					{
						string fileName = openFileDialog.FileName;
						try
						{
							// A read failure leaves the grid selection unchanged; a
							// UserMessageException shows its own user text, any other exception a
							// generic read error with the exception text as details.
							GcSequence gcSequence = GcSequence.ReadGcSequence(currentApplication, fileName);
							SequencesGrid.SelectedItem = gcSequence;
							SequencesGrid.CurrentItem = gcSequence;
							Dispatcher.BeginInvoke(new Action(this.UpdateOfSequenceItemGridRequired), DispatcherPriority.ApplicationIdle);
						}
						catch (UserMessageException userMessageException)
						{
							MessageDialog.ShowHideDetails(MessageDialog.MessageDialogType.Error, userMessageException.UserMessage, userMessageException.Message);
						}
						catch (Exception exception)
						{
							MessageDialog.ShowHideDetails(MessageDialog.MessageDialogType.Error, MessageBuilder.BuildMessage("steMessage_SequenceFile_CouldNotRead", "Couldn't read file."), exception.Message);
						}
						// The folder is remembered whenever the chosen file exists, even after a
						// failed read.
						if (File.Exists(fileName))
						{
							AnalyzerDependentPathSettings.Instance.SetAnalyzerFolder(fileName);
						}
					}
				}
			}, x => true);
			SaveSequenceCommand = new DelegateCommand(delegate
			{
				GcSequence gcSequence = SequencesGrid.SelectedItem as GcSequence;
				if (gcSequence != null)
				{
					SaveFileDialog saveFileDialog = new SaveFileDialog();
					saveFileDialog.Title = MessageBuilder.BuildMessage("steHeader_FileSelectBox_SaveSequenceFile", "Save MaxumSequence File");
					saveFileDialog.Filter = string.Format("{0} (*.MaxumSequence)|*.MaxumSequence|{1} (*.*)|*.*", MessageBuilder.BuildMessage("steFilter_FileSelectBox_MaxumSequence", "MaxumSequence File"), MessageBuilder.BuildMessage("steFilter_FileSelectBox_AllFile", "All Files"));
					string analyzerFolder = AnalyzerDependentPathSettings.Instance.GetAnalyzerFolder();
					// A remembered folder that no longer exists is ignored and the dialog opens in
					// its default location.
					if (Directory.Exists(analyzerFolder))
					{
						saveFileDialog.InitialDirectory = analyzerFolder;
					}
					bool? result = saveFileDialog.ShowDialog();
					if (result != false)
					{
						string fileName = saveFileDialog.FileName;
						try
						{
							// Only the sequence selected in the grid is written; with no selection
							// the command does nothing.
							gcSequence.WriteXml(fileName);
						}
						catch (UserMessageException userMessageException)
						{
							MessageDialog.ShowHideDetails(MessageDialog.MessageDialogType.Error, userMessageException.UserMessage, userMessageException.Message);
						}
						catch (Exception exception)
						{
							MessageDialog.ShowHideDetails(MessageDialog.MessageDialogType.Error, MessageBuilder.BuildMessage("steMessage_SequenceFile_CouldNotWrite", "Couldn't write file."), exception.Message);
						}
						if (File.Exists(fileName))
						{
							AnalyzerDependentPathSettings.Instance.SetAnalyzerFolder(fileName);
						}
					}
				}
			}, x => true);
			RenumberSequenceEntriesCommand = new DelegateCommand(delegate
			{
				CollectionView sequenceItemsList = SequenceItemsList;
				// Nothing happens when there is no entry view or its list is empty.
				GcSequenceEntryList gcSequenceEntryList = (sequenceItemsList != null) ? sequenceItemsList.SourceCollection as GcSequenceEntryList : null;
				if (gcSequenceEntryList != null && gcSequenceEntryList.Count > 0)
				{
					// Entries are renumbered in current index order starting at one; for example
					// indexes 2, 5, 9 become 1, 2, 3, and equal indexes keep their list order
					// because OrderBy is stable.
					GcSequenceEntry[] array = gcSequenceEntryList.OrderBy((GcSequenceEntry p) => p.Index).ToArray();
					for (int i = 0; i < array.Length; i++)
					{
						array[i].Index = i + 1;
					}
				}
			});
			WindowContext instance = WindowContext.Instance;
			if (instance != null)
			{
				// The current application is applied once at construction, then again each time
				// the window context reports a change.
				ApplicationChanged(instance.CurrentApplication);
				WindowContext wc = instance;
				wc.ApplicationChanged += delegate
				{
					ApplicationChanged(wc.CurrentApplication);
				};
			}
		}

		/// <summary>
		/// Rebuilds the entry grid and the message for the sequence now current, and shows its name
		/// with a trailing space as the title, or clears the title when none is current.
		/// </summary>
		private void UpdateOfSequenceItemGridRequired()
		{
			// Raised before the message so the entry view, and the field the message reads, is
			// rebuilt first.
			OnPropertyChanged("SequenceItemsList");
			OnPropertyChanged("SequenceItemsMessage");
			try
			{
				GcSequence gcSequence = SequencesGrid.CurrentItem as GcSequence;
				SeqenceNameTextBlock.Text = ((gcSequence != null) ? (gcSequence.Name + " ") : null);
			}
			catch (Exception ex)
			{
				// Failures while setting the title are logged rather than propagated out of the
				// dispatcher callback.
				CS3Trace trace = OBJECT.CS3Trace(this);
				trace.LogException(ex);
			}
		}

		/// <summary>
		/// Returns true for the same list instance or two lists of equal length whose entries match
		/// pairwise by IdentificationTag in the same order; one null list gives false.
		/// </summary>
		private bool TestIfEqual(IList<GcSequenceEntry> fromGrid, IList<GcSequenceEntry> fromCurrent)
		{
			if (fromGrid == fromCurrent)
			{
				return true;
			}
			if (fromGrid == null || fromCurrent == null)
			{
				return false;
			}
			if (fromGrid.Count != fromCurrent.Count)
			{
				return false;
			}
			for (int i = 0; i < fromGrid.Count; i++)
			{
				if (!fromGrid[i].IdentificationTag.Equals(fromCurrent[i].IdentificationTag))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Replaces the application and notifies every list property and the message so all grids
		/// rebuild their views from it.
		/// </summary>
		private void ApplicationChanged(GcApplication app)
		{
			application = app;
			OnPropertyChanged("MethodList");
			OnPropertyChanged("StreamList");
			OnPropertyChanged("SequenceList");
			OnPropertyChanged("SequenceItemsList");
			OnPropertyChanged("SequenceItemsMessage");
		}

		public DataGridCollectionView MethodList
		{
			get
			{
				// A new view is created on every read, sorted by Id ascending; null when no
				// application is loaded.
				_methodList = ((application != null) ? new DataGridCollectionView((IEnumerable)application.MethodList) : null);
				if (_methodList != null)
				{
					_methodList.SortDescriptions.Add(new System.ComponentModel.SortDescription("Id", ListSortDirection.Ascending));
				}
				return _methodList;
			}
		}

		public DataGridCollectionView StreamList
		{
			get
			{
				_streamList = ((application != null) ? new DataGridCollectionView((IEnumerable)application.StreamList) : null);
				if (_streamList != null)
				{
					_streamList.SortDescriptions.Add(new System.ComponentModel.SortDescription("Id", ListSortDirection.Ascending));
				}
				return _streamList;
			}
		}

		public DataGridCollectionView SequenceList
		{
			get
			{
				_sequenceList = ((application != null) ? new DataGridCollectionView((IEnumerable)application.GetSequenceList()) : null);
				if (_sequenceList != null)
				{
					_sequenceList.SortDescriptions.Add(new System.ComponentModel.SortDescription("Id", ListSortDirection.Ascending));
				}
				return _sequenceList;
			}
		}

		/// <summary>
		/// With a current sequence a new view sorted by Index is built; with no current sequence
		/// the previously built view is returned, and with no application the view becomes null.
		/// </summary>
		public DataGridCollectionView SequenceItemsList
		{
			get
			{
				if (application != null)
				{
					GcSequence gcSequence = SequencesGrid.CurrentItem as GcSequence;
					if (gcSequence != null)
					{
						_sequenceEntryList = new DataGridCollectionView((IEnumerable)gcSequence.SequenceEntryList);
						_sequenceEntryList.SortDescriptions.Add(new System.ComponentModel.SortDescription("Index", ListSortDirection.Ascending));
					}
				}
				else
				{
					_sequenceEntryList = null;
				}
				return _sequenceEntryList;
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			// Copying the handler to a local keeps the null check and the call on the same
			// delegate.
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Checks that the entry indexes, sorted, form a run without gaps; for example 3, 4, 5
		/// passes, while 1, 2, 4 fails at position two because 4 differs from 1 + 2, and duplicates
		/// such as 1, 1 also fail.
		/// </summary>
		public string SequenceItemsMessage
		{
			get
			{
				if (_sequenceEntryList != null)
				{
					bool flag = true;
					GcSequenceEntryList gcSequenceEntryList = ((CollectionView)_sequenceEntryList).SourceCollection as GcSequenceEntryList;
					GcSequenceEntry[] array = gcSequenceEntryList.OrderBy((GcSequenceEntry p) => p.Index).ToArray();
					if (array != null && array.Length > 0)
					{
						for (int i = 0; i < array.Length; i++)
						{
							// The run may start at any value; only steps of exactly one from the
							// lowest index are required.
							if (array[i].Index != array[0].Index + i)
							{
								flag = false;
							}
						}
					}
					if (!flag)
					{
						return "The list of sequence entries must have continuous indexes!";
					}
				}
				// An empty string is returned when there is no entry view, the list is empty or
				// the indexes are continuous.
				return string.Empty;
			}
		}
	}
}
