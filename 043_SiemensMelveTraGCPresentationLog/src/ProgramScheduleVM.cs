/*
 * Keeps a bindable ProgramScheduleList in step with the current analyzer and edits it through two
 * commands. Add creates a schedule for the window's current application and makes it the current
 * item, and Delete removes the selected items. CurrentItemVM wraps the current item in a
 * GcProgramScheduleVM for the detail view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.Model;
using System.Collections;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class ProgramScheduleVM : GcViewModel
    {
        GcProgramScheduleList _programscheduleList;
        IEnumerable<object> _selectedItems;
        GcProgramSchedule _currentItem;
        public DelegateCommand AddCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }

        public ProgramScheduleVM()
            : base(useOldBehaviour: true)
        {
            AddCommand = new DelegateCommand(
                x =>
                {
                    #region AddCommand

                    var program = WindowContext.Instance.CurrentApplication;
                    // Setting CurrentItem also raises a change for CurrentItemVM, so the detail
                    // view switches to the new schedule.
                    CurrentItem = CurrentAnalyzer.ProgramScheduleList.AddItem(program);

                    #endregion
                },
                x => CurrentAnalyzer != null
                );

            DeleteCommand = new DelegateCommand(
                x =>
                {
                    #region DeleteCommand

                    // The selection is copied to an array first, so removal runs over a fixed
                    // snapshot. Each entry is cast to GcProgramSchedule as it is read.
                    var items = SelectedItems.ToArray();
                    foreach (GcProgramSchedule item in items)
                    {
                        CurrentAnalyzer.ProgramScheduleList.Remove(item);
                    }

                    #endregion

                },
                x =>
                    CurrentAnalyzer != null
                    && SelectedItems != null && SelectedItems.Count() > 0
                );
        }

        /// <summary>
        /// Reloads the list reference from the new analyzer, or sets it to null when there is no
        /// analyzer.
        /// </summary>
        protected override void OnAnalyzerChanged()
        {
            if (base.CurrentAnalyzer != null)
            {
                ProgramScheduleList = base.CurrentAnalyzer.ProgramScheduleList;
            }
            else
            {
                ProgramScheduleList = null;
            }
            // Add depends on the current analyzer.
            if (AddCommand != null)
                AddCommand.RaiseCanExecuteChanged();
        }

        public GcProgramScheduleList ProgramScheduleList
        {
            get
            {
                return _programscheduleList;
            }
            set
            {
                SetField<GcProgramScheduleList>(ref _programscheduleList, value, "ProgramScheduleList");
            }
        }

        public IEnumerable<object> SelectedItems
        {
            get
            {
                return _selectedItems;
            }
            set
            {
                SetField<IEnumerable<object>>(ref _selectedItems, value, "SelectedItems");
                // Delete's enabled state reads SelectedItems, so it is re-queried after each
                // assignment.
                var deleteCommand = (DelegateCommand<object>)this.DeleteCommand;
                deleteCommand.RaiseCanExecuteChanged();
            }
        }

        public GcProgramSchedule CurrentItem
        {
            get
            {
                return _currentItem;
            }
            set
            {

                SetField<GcProgramSchedule>(ref _currentItem, value, "CurrentItem");

                // CurrentItemVM has no setter or backing field, so its change notice must be
                // raised by hand here.
                this.OnPropertyChanged("CurrentItemVM");
                
            }
        }

        public GcProgramScheduleVM CurrentItemVM
        {
            get
            {
                if (this.CurrentItem == null)
                {
                    return null;
                }

                // Each read builds a new wrapper, so every CurrentItemVM notification gives the
                // view a fresh instance around the same model.
                return new GcProgramScheduleVM { Model = this.CurrentItem };
            }
        }
    }
}
