/*
 * Provides an abstract base control with two hardware grids (a "from" grid and a "to" grid) and
 * Add, Remove and Reassign buttons whose click handlers each subclass must supply. The constructor
 * hooks one shared PropertyChanged handler to both grids. That handler does two things: it copies
 * the hardware id of whichever grid's current row changed into SelectedHardwareId, and it
 * re-enables or disables the three buttons from the selection counts of both grids. Subclasses
 * also call AssignCommonGridColumns to build the standard hardware columns. That method builds
 * each column through AddColumnToGrids, which can route an enum-valued field through
 * StringTableValueConverter.
 */
using System;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public abstract partial class AddRemoveUserControl : UserControl
    {
        #region SelectedHardwareId property Definition

        // Using a DependencyProperty as the backing store for SelectedHardwareId.  
        public static readonly DependencyProperty SelectedHardwareIdProperty =
            DependencyProperty.Register("SelectedHardwareId", typeof(string), typeof(AddRemoveUserControl), new UIPropertyMetadata(String.Empty));

        /// <summary>
        /// Starts as an empty string. It only changes when either grid's current item becomes a
        /// non-null row, and being a dependency property it can be bound from XAML or a containing
        /// control.
        /// </summary>
        public string SelectedHardwareId
        {
            get { return (string)GetValue(SelectedHardwareIdProperty); }
            set { SetValue(SelectedHardwareIdProperty, value); }
        }
        #endregion SelectedHardwareId property Definition


        /// <summary>
        /// The handlers are wired after InitializeComponent because the named buttons and grids
        /// exist only from then on. Both grids share one PropertyChanged handler, which tells them
        /// apart by sender.
        /// </summary>
        public AddRemoveUserControl()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(AddRemoveUserControl_Loaded);
            AddButton.Click += new RoutedEventHandler(AddButton_Click);
            RemoveButton.Click += new RoutedEventHandler(RemoveButton_Click);
            ReassignButton.Click += new RoutedEventHandler(ReassignButton_Click);

            FromDataGrid.PropertyChanged += new PropertyChangedEventHandler(DataGrid_PropertyChanged);
            ToDataGrid.PropertyChanged += new PropertyChangedEventHandler(DataGrid_PropertyChanged);
        }

        #region Abstract methods to be overwritten in child class

        /// <summary>
        /// Called with the non-null current item of either grid; the subclass decides how a row
        /// maps to its hardware id.
        /// </summary>
        protected abstract string getCurrentHardwareId(object o);
        protected abstract void AddButton_Click(object sender, RoutedEventArgs e);
        protected abstract void RemoveButton_Click(object sender, RoutedEventArgs e);
        protected abstract void ReassignButton_Click(object sender, RoutedEventArgs e);
        #endregion Abstract methods to be overwritten in child class

        #region Event handling
        /// <summary>
        /// Reacts to two grid property names, "CurrentItem" and "GlobalSelectedItems"; any other
        /// property change is ignored.
        /// </summary>
        void DataGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentItem")
            {
                object o = null;
                // A sender that is neither grid leaves o null, so SelectedHardwareId is left
                // untouched.
                if (sender == FromDataGrid)
                {
                    o = FromDataGrid.CurrentItem;
                }
                if (sender == ToDataGrid)
                {
                    o = ToDataGrid.CurrentItem;
                }
                // When a grid's current item is cleared to null, SelectedHardwareId keeps its
                // previous value rather than being reset.
                if (o != null)
                {
                    SelectedHardwareId = getCurrentHardwareId(o);
                }
            }
            // Each selection change recomputes all three buttons from both grids, no matter which
            // grid raised it.
            if (e.PropertyName == "GlobalSelectedItems")
            {
                if (FromDataGrid.SelectedItems.Count > 0)
                {
                    AddButton.IsEnabled = true;
                }
                else
                {
                    AddButton.IsEnabled = false;
                }

                if (ToDataGrid.SelectedItems.Count > 0)
                {
                    RemoveButton.IsEnabled = true;
                }
                else
                {
                    RemoveButton.IsEnabled = false;
                }

                // Reassign needs exactly one selected row in each grid. For example, two rows
                // selected in the from grid and one in the to grid enables Add and Remove but
                // disables Reassign.
                if (FromDataGrid.SelectedItems.Count == 1 && ToDataGrid.SelectedItems.Count == 1)
                {
                    ReassignButton.IsEnabled = true;
                }
                else
                {
                    ReassignButton.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Marking the event handled stops the routed double-click from travelling further up the
        /// tree; a subclass can override this to act on it.
        /// </summary>
        protected virtual void DataRow_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Marking the event handled suppresses the row's context menu unless a subclass overrides
        /// this.
        /// </summary>
        protected virtual void DataRow_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Empty hook run on Loaded; subclasses override it for setup that needs the control to be
        /// loaded.
        /// </summary>
        protected virtual void AddRemoveUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            
        }
        #endregion Event handling

        #region Datagrid preparation

        /// <summary>
        /// Creates one ColumnEx from the given field name, title, read-only flag and Additional
        /// text, and appends it to the grid. With isEnum set, the displayed value goes through
        /// StringTableValueConverter instead of being shown raw.
        /// </summary>
        protected void AddColumnToGrids(DataGridControl grid, string Fieldname, string caption, string additional, bool readOnly, bool isEnum = false)
        {
            ColumnEx column = new ColumnEx();
            column.FieldName = Fieldname;
            column.Title = caption;
            column.ReadOnly = readOnly;
            column.Additional = additional;
            if(isEnum)
            {
                // The display binding reuses the field name as its path and copies the read-only
                // flag, so the converted column still reads the same field.
                DataGridBindingInfo bindingInfo = new DataGridBindingInfo();
                bindingInfo.Converter = new StringTableValueConverter();
                bindingInfo.ReadOnly = readOnly;
                bindingInfo.Path = new PropertyPath(Fieldname);
                column.DisplayMemberBindingInfo = bindingInfo;
            }
            grid.Columns.Add(column);
        }

        /// <summary>
        /// Defining the columns for the datagrids
        /// </summary>
        protected void AssignCommonGridColumns(DataGridControl fromDataGrid, DataGridControl toDataGrid)
        {
            // The from grid gets five read-only columns and the to grid the same set minus
            // ApplicationNames. Only the SubmoduleType columns use the converter; captions come
            // from MessageBuilder keys.
            AddColumnToGrids(fromDataGrid, "ApplicationNames", MessageBuilder.BuildMessage("steColumnCaption_Hardware_ApplicationNames"), "application / application_name", true, false);
            AddColumnToGrids(fromDataGrid, "HardwareId", MessageBuilder.BuildMessage("steColumnCaption_Hardware_HardwareId"), "sys_hardware / hrdwr_id", true, false);
            AddColumnToGrids(fromDataGrid, "HardwareIdDecoded.SubmoduleType", MessageBuilder.BuildMessage("steColumnCaption_Hardware_HardwareId_SubmoduleType"), "sys_hardware / hrdwr_id", true, true);
            AddColumnToGrids(fromDataGrid, "HardwareIdDecoded.ChannelId", MessageBuilder.BuildMessage("steColumnCaption_Hardware_HardwareId_ChannelId"), "sys_hardware / channel", true, false);
            AddColumnToGrids(fromDataGrid, "HardwareIdDecoded.SignalName", MessageBuilder.BuildMessage("steColumnCaption_Hardware_HardwareId_SignalName"), "sys_hardware / hrdwr_id", true, false);
            AddColumnToGrids(toDataGrid, "HardwareId", MessageBuilder.BuildMessage("steColumnCaption_Hardware_HardwareId"), "sys_hardware / hrdwr_id", true, false);
            AddColumnToGrids(toDataGrid, "HardwareIdDecoded.SubmoduleType", MessageBuilder.BuildMessage("steColumnCaption_Hardware_HardwareId_SubmoduleType"), "sys_hardware / hrdwr_id", true, true);
            AddColumnToGrids(toDataGrid, "HardwareIdDecoded.ChannelId", MessageBuilder.BuildMessage("steColumnCaption_Hardware_HardwareId_ChannelId"), "sys_hardware / channel", true, false);
            AddColumnToGrids(toDataGrid, "HardwareIdDecoded.SignalName", MessageBuilder.BuildMessage("steColumnCaption_Hardware_HardwareId_SignalName"), "sys_hardware / hrdwr_id", true, false);
        }
        #endregion Datagrid preparation
    }
}
