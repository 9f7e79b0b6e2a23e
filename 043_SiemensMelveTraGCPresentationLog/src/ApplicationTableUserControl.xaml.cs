/*
 * Drives the table of applications for the current analyzer. It keeps the shared WindowContext's
 * current application in step with the grid's current row or with a double-clicked row. It also
 * wires four routed commands (add, delete, enable toggle, in-service toggle) to handlers on this
 * control. Each CanExecute handler only ever sets CanExecute to true when its conditions hold, so
 * it otherwise stays false. All handlers read the analyzer from the WindowContext singleton, not
 * from the DataContext. Add opens a dialog seeded with the next id and the ids in use, and delete
 * asks for confirmation before removing the selected rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Xceed.Wpf.DataGrid;
using Csla.Core;
using System.Collections;
using Xceed.Wpf.DataGrid.Views;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for ApplicationTableUserControl.xaml
    /// </summary>
    public partial class ApplicationTableUserControl : UserControl
    {
        #region dependency properties

        /// <summary>
        /// Defaults to true through the registered UIPropertyMetadata; nothing in this class reads
        /// it.
        /// </summary>
        public bool IsViewOnly
        {
            get { return (bool)GetValue(IsViewOnlyProperty); }
            set { SetValue(IsViewOnlyProperty, value); }
        }

        public static readonly DependencyProperty IsViewOnlyProperty =
            DependencyProperty.Register("IsViewOnly", typeof(bool), typeof(ApplicationTableUserControl), new UIPropertyMetadata(true));

        #endregion

        #region Commands

        /// <summary>
        /// These commands are static and shared by every instance, but each instance attaches its
        /// own handlers in initCommands, so a command routed to a given control acts on that
        /// control's grid.
        /// </summary>
        public static RoutedCommand AddApplicationCommand = new RoutedCommand();
        public static RoutedCommand DeleteApplicationCommand = new RoutedCommand();
        public static RoutedCommand EnableApplicationCommand = new RoutedCommand();
        public static RoutedCommand ToggleInServiceApplicationCommand = new RoutedCommand();

        #endregion

        #region constructor

        public ApplicationTableUserControl()
        {
            InitializeComponent();

            // The commands only execute or report CanExecute once a CommandBinding on this element
            // or an ancestor handles them, so the bindings are added during construction.
            this.initCommands();
        }

        #endregion

        /// <summary>
        /// Runs when the grid view's current item changes. It maps the summary row to the full
        /// GcApplication through the row's parent analyzer and makes that application current in
        /// the shared context. Rows that are not GcApplicationInfo, and ids with no matching
        /// application, are ignored.
        /// </summary>
        private void View_CurrentChanged(object sender, EventArgs e)
        {
            Xceed.Wpf.DataGrid.DataGridCollectionView view = sender as Xceed.Wpf.DataGrid.DataGridCollectionView;
            if (view != null)
            {
                GcApplicationInfo current = view.CurrentItem as GcApplicationInfo;
                if (current != null)
                {
                    // The cast to GcBusinessBase exposes ParentAnalyzer, so this lookup uses the
                    // analyzer that owns the row rather than WindowContext.CurrentAnalyzer.
                    GcApplication app = ((GcBusinessBase<GcApplicationInfo>)current).ParentAnalyzer.GetApplicationById(current.Id);
                    if (app != null)
                    {
                        WindowContext context = WindowContext.Instance;
                        context.SetCurrentApplication(app);
                    }
                }
            }
        }

        #region private methods

        /// <summary>
        /// Removing the local DataContext value makes the control inherit the DataContext from its
        /// parent again.
        /// </summary>
        private void clearDataBinding()
        {
            this.ClearValue(FrameworkElement.DataContextProperty);
        }

        #endregion private methods

        /// <summary>
        /// Double-clicking a row makes its application current, looked up by id in the context's
        /// current analyzer; only a DataContext whose runtime type is exactly GcApplicationInfo,
        /// not a subclass, is recognised.
        /// </summary>
        void DataRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataRow row = sender as DataRow;
            if (row != null)
            {
                WindowContext context = WindowContext.Instance;
                GcApplication app = null;
                GcApplicationInfo appInfo = null;
                if (row.DataContext.GetType() == typeof(GcApplicationInfo))
                {
                    appInfo = (GcApplicationInfo)row.DataContext;
                }

                app = context.CurrentAnalyzer.GetApplicationById(appInfo.Id);
                if (app != null)
                {
                    context.SetCurrentApplication(app);
                }
            }
        }

        #region commands

        /// <summary>
        /// Each binding pairs a routed command with an Executed and a CanExecute handler; adding
        /// them to this control's CommandBindings scopes them to this control and its children.
        /// </summary>
        private void initCommands()
        {
            // Add
            var addCmdBinding = new CommandBinding(AddApplicationCommand,
                Exec_AddApplicationCmdExecuted,
                Exec_AddApplicationCmdCanExecute);

            // Delete
            var deleteCmdBinding = new CommandBinding(DeleteApplicationCommand,
                Exec_DeleteApplicationCmdExecuted,
                Exec_DeleteApplicationCmdCanExecute);

            // Enable
            var stateCommandBinding = new CommandBinding(EnableApplicationCommand,
                Exec_EnableApplicationCmdExecuted,
                Exec_EnableApplicationCmdCanExecute);

            // In Service
            var inServiceCommandBinding = new CommandBinding(ToggleInServiceApplicationCommand,
                Exec_ToggleInServiceApplicationCmdExecuted,
                Exec_ToggleInServiceApplicationCmdCanExecute);

            // Collect all commands
            this.CommandBindings.Add(addCmdBinding);
            this.CommandBindings.Add(deleteCmdBinding);
            this.CommandBindings.Add(stateCommandBinding);
            this.CommandBindings.Add(inServiceCommandBinding);
        }

        /// <summary>
        /// Returns without a dialog when no analyzer is loaded, since the next id and the existing
        /// ids both come from that analyzer's ApplicationInfoList.
        /// </summary>
        private void Exec_AddApplicationCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            WindowContext context = WindowContext.Instance;
            if (context == null || context.CurrentAnalyzer == null)
            {
                return;
            }

            AddApplicationDialog dialog = new AddApplicationDialog();
            // Seeds the dialog with the id from FindNextId and gives it the full list of ids
            // already in use as ExistingIds.
            dialog.ApplicationId = context.CurrentAnalyzer.ApplicationInfoList.FindNextId().ToString();
            dialog.ExistingIds = context.CurrentAnalyzer.ApplicationInfoList.Select(p => p.Id).ToList();
            bool? result = dialog.ShowDialog(Application.Current.MainWindow);
            // ShowDialog returns a nullable bool; only an explicit true adds the application,
            // while null or false leaves the list unchanged.
            if (result.HasValue && result.Value == true)
            {
                int? newAppId = dialog.GetApplicationId();
                if (newAppId != null)
                {
                    // GetApplicationId is called a second time here; its first result served only
                    // for the null check.
                    context.CurrentAnalyzer.ApplicationInfoList.AddNewApplication(dialog.GetApplicationId().Value);
                }
            }
        }

        private void Exec_AddApplicationCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            WindowContext context = WindowContext.Instance;
            if (context != null && context.CurrentAnalyzer != null)
            {
                e.CanExecute = true;
            }
        }

        private void Exec_DeleteApplicationCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            WindowContext context = WindowContext.Instance;
            if (context != null && context.CurrentAnalyzer != null)
            {
                MessageDialog.MessageDialogType type = MessageDialog.MessageDialogType.OkCancel;
                MessageBoxResult mresult = MessageDialog.Show(type, "steMessage_ApplicationDelete_Main", "steMessage_ApplicationDelete_Detail");
                if (mresult == MessageBoxResult.OK)
                {
                    // Selected items are copied into a separate list first, because removing
                    // applications from the source list changes the grid's SelectedItems, which
                    // would otherwise be enumerated while it changes.
                    List<GcApplicationInfo> app2Delete = new List<GcApplicationInfo>();
                    IList selectedApps = this.ApplicationGrid.SelectedItems;
                    foreach (GcApplicationInfo appInfo in selectedApps)
                    {
                        app2Delete.Add(appInfo);
                    }

                    foreach (GcApplicationInfo deleteApp in app2Delete)
                    {
                        context.CurrentAnalyzer.ApplicationInfoList.Remove(deleteApp);
                    }
                }
            }
        }

        /// <summary>
        /// Enabled only when an analyzer is loaded and at least one row is selected, matching the
        /// delete handler, which removes every selected row.
        /// </summary>
        private void Exec_DeleteApplicationCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            WindowContext context = WindowContext.Instance;
            if (context != null && context.CurrentAnalyzer != null && this.ApplicationGrid.SelectedItems.Count > 0)
            {
                e.CanExecute = true;
            }
        }

        /// <summary>
        /// Flips each selected application's enabled state by passing the negation of
        /// State.Enabled, e.g. an enabled application gets SetEnable(false); CanExecute limits this
        /// to a single selected row.
        /// </summary>
        private void Exec_EnableApplicationCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            IList selectedApps = this.ApplicationGrid.SelectedItems;
            foreach (GcApplicationInfo appInfo in selectedApps)
            {
                appInfo.Application.SetEnable(!appInfo.State.Enabled);
            }
        }

        /// <summary>
        /// Allowed only for exactly one selected row that is not new (IsNew false); with zero or
        /// several selected rows, CanExecute keeps its default of false.
        /// </summary>
        private void Exec_EnableApplicationCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            WindowContext context = WindowContext.Instance;
            if (context != null && context.CurrentAnalyzer != null && this.ApplicationGrid.SelectedItems.Count == 1)
            {
                GcApplicationInfo appInfo = this.ApplicationGrid.SelectedItem as GcApplicationInfo;
                if (appInfo.IsNew)
                {
                    e.CanExecute = false;
                    return;
                }
                e.CanExecute = true;
            }
        }

        /// <summary>
        /// Same toggle pattern as the enable command, reading State.InService and calling
        /// SetInService with its negation.
        /// </summary>
        private void Exec_ToggleInServiceApplicationCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            IList selectedApps = this.ApplicationGrid.SelectedItems;
            foreach (GcApplicationInfo appInfo in selectedApps)
            {
                appInfo.Application.SetInService(!appInfo.State.InService);
            }
        }

        /// <summary>
        /// Same rule as the enable command: exactly one selected application that is not new.
        /// </summary>
        private void Exec_ToggleInServiceApplicationCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            WindowContext context = WindowContext.Instance;
            if (context != null && context.CurrentAnalyzer != null && this.ApplicationGrid.SelectedItems.Count == 1)
            {
                GcApplicationInfo appInfo = this.ApplicationGrid.SelectedItem as GcApplicationInfo;
                if (appInfo.IsNew)
                {
                    e.CanExecute = false;
                    return;
                }
                e.CanExecute = true;
            }
        }


        #endregion commands
    }
}
