/*
 * Code-behind for the overview user control. On each Loaded event it asks the XAML-declared
 * view-model provider to refresh. It then re-applies the binding paths of the two default-setting
 * combo boxes, so they show current data whenever the control enters the visual tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    /// <summary>
    /// Interaction logic for ApplicationOverviewUserControl.xaml
    /// </summary>
    public partial class ApplicationOverviewUserControl : UserControl
    {
        public ApplicationOverviewUserControl()
        {
            InitializeComponent();
            Loaded += ApplicationOverviewUserControl_Loaded;
        }

        /// <summary>
        /// Loaded can fire more than once, for example after the control is removed and added
        /// again, so this refresh runs on every load.
        /// </summary>
        private void ApplicationOverviewUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ObjectDataProvider provider = TryFindResource("VM") as ObjectDataProvider;
            // The refresh runs only when resource "VM" resolves to an ObjectDataProvider whose
            // Data is already the overview view-model; otherwise the step is skipped and only the
            // combo boxes are touched.
            if (provider != null)
            {
                ApplicationOverviewUserControlVM instance = provider.Data as ApplicationOverviewUserControlVM;
                if (instance != null)
                {
                    provider.Refresh();
                }
            }
            RefreshComboBox(DefaultValidationSettingCombo);
            RefreshComboBox(DefaultCalibrationSettingCombo);
        }

        /// <summary>
        /// Forces the combo box to re-evaluate how it displays and selects its items without
        /// changing the configured paths.
        /// </summary>
        private static void RefreshComboBox(ComboBox comboBox)
        {
            string keepValue = comboBox.SelectedValuePath;
            string keepDisplay = comboBox.DisplayMemberPath;
            // Each path is cleared before it is restored so that both dependency properties really
            // change; assigning the same string again would not count as a change and would not
            // re-apply the paths to the items.
            comboBox.SelectedValuePath = string.Empty;
            comboBox.DisplayMemberPath = string.Empty;
            comboBox.SelectedValuePath = keepValue;
            comboBox.DisplayMemberPath = keepDisplay;
        }
    }
}
