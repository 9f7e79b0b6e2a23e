/*
 * Handles the alarm grid's buttons for acknowledging or clearing alarms: a single row, the grid's
 * selection, or every alarm of the analyzer that the shared WindowContext currently holds. A
 * single-row acknowledgement goes straight to the alarm object. Selection-based actions pass a
 * list to GcAlarmInfoAcknowledgeCommand, with a flag that chooses acknowledge (false) or clear
 * (true). The all-alarm actions call the current analyzer's alarm list. Selection actions and
 * clear-all run inside a WaitCursorContext scope, so the busy cursor shows until the call returns.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for AlarmInfoUserControl.xaml
    /// </summary>
    public partial class AlarmInfoUserControl : UserControl
    {
        private Logging log = Logging.GetInstance();

        public AlarmInfoUserControl()
        {
            InitializeComponent();
            Loaded += AlarmInfoUserControl_Loaded;
            Unloaded += AlarmInfoUserControl_Unloaded;
        }

        void AlarmInfoUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            WindowContext context = WindowContext.Instance;
        }

        void AlarmInfoUserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The button sits inside a grid row, so the sender's DataContext is that row's alarm; an
        /// alarm already acknowledged is skipped, which makes repeated clicks harmless.
        /// </summary>
        private void Acknowledge_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement row = sender as FrameworkElement;
            if (row != null && row.DataContext != null)
            {
                GcAlarmInfo item = row.DataContext as GcAlarmInfo;
                if (item != null && item.Acknowledged == false)
                {
                    item.AcknowledgeAlarm();
                }
            }
        }

        /// <summary>
        /// Copies the grid's selected items into an interface-typed list, casting each to
        /// GcAlarmInfo, so a selected item of another type throws InvalidCastException; an empty
        /// selection still calls the command, with an empty list.
        /// </summary>
        private void AcknowledgeSelection_Click(object sender, RoutedEventArgs e)
        {
            List<IDtoGcAlarmInfo> selectedAlarms = new List<IDtoGcAlarmInfo>();
            for (int i = 0; i < AlarmInfoGrid.SelectedItems.Count; i++)
            {
                GcAlarmInfo alarm = null;
                alarm = (GcAlarmInfo)AlarmInfoGrid.SelectedItems[i];
                selectedAlarms.Add(alarm);
            }

            if (selectedAlarms != null)
            {
                using (new WaitCursorContext())
                {
                    // The second argument false requests acknowledgement, whereas
                    // ClearSelection_Click passes true to clear the same kind of list.
                    GcAlarmInfoAcknowledgeCommand.Execute(selectedAlarms, false, false);
                }
            }
        }
        
        /// <summary>
        /// Does nothing when no analyzer is current; unlike the selection and clear actions, it
        /// runs without a wait cursor.
        /// </summary>
        private void AcknowledgeAll_Click(object sender, RoutedEventArgs e)
        {
            WindowContext context = WindowContext.Instance;
            GcAlarmInfoList alarmInfoList = context.CurrentAnalyzer != null ? context.CurrentAnalyzer.AlarmInfoList : null;
            if (alarmInfoList != null)
            {
                alarmInfoList.AcknowledgeAllAlarms();
            }
        }

        private void ClearSelection_Click(object sender, RoutedEventArgs e)
        {
            List<IDtoGcAlarmInfo> selectedAlarms = new List<IDtoGcAlarmInfo>();
            for (int i = 0; i < AlarmInfoGrid.SelectedItems.Count; i++)
            {
                GcAlarmInfo alarm = null;
                alarm = (GcAlarmInfo)AlarmInfoGrid.SelectedItems[i];
                selectedAlarms.Add(alarm);
            }

            if (selectedAlarms != null)
            {
                using (new WaitCursorContext())
                {
                    // Same collection step as AcknowledgeSelection_Click, but the second argument
                    // true asks the command to clear the selected alarms instead of acknowledging
                    // them.
                    GcAlarmInfoAcknowledgeCommand.Execute(selectedAlarms, true, false);
                }
            }
        }

        private void ClearAll_Click(object sender, RoutedEventArgs e)
        {
            ClearAllImpl();
        }

        /// <summary>
        /// The analyzer is looked up before the wait cursor appears, so with no current analyzer
        /// the wait-cursor scope is still entered, but nothing is cleared.
        /// </summary>
        private void ClearAllImpl()
        {
            WindowContext context = WindowContext.Instance;
            GcAlarmInfoList alarmInfoList = context.CurrentAnalyzer != null ? context.CurrentAnalyzer.AlarmInfoList : null;
            
            using (new WaitCursorContext())
            {
                if (alarmInfoList != null)
                {
                    alarmInfoList.ClearAllAlarms();
                }
            }
        }
    }
}
