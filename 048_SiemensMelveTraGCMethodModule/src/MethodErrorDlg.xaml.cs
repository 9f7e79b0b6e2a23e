using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using UiCommon;
using Siemens.MelveTra.GC.GcModel;
using UiCommon.Views;
using Siemens.MelveTra.GC.MethodModule;
using Common;

namespace Siemens.MelveTra.GC.MethodModule
{
    /// <summary>// 
    /// Interaction logic for MethodErrorDlg.xam
    /// </summary>
    public partial class MethodErrorDlg : WindowBase
    {
        /// <summary>
        /// The list box binds to this through DataContext = this; the list is taken as given, not
        /// copied.
        /// </summary>
        public List<MethodErrorInfo> ErrorInfo { get; private set; }              // Required -(this is error information, read binding)

        // Constructor
        public MethodErrorDlg(Window owner, string title, List<MethodErrorInfo> errorInfo)
        {
            InitializeComponent();

            //--- set parameters
            this.Owner = owner;                     // Required -(set your owner, it could be null)
            this.Title = title;                     // Required -(Dialog title)

            //--- initilize data members
            ErrorInfo = errorInfo;                                                                          // Required -(initilize meaningfull name can be anything)

            //--- Set's data context i.e. class which will be act as a view model
            this.DataContext = this;                //--- Required -(set's data context)
        }

        /// <summary>
        ///  This function will be called When Ok (applicable for Modal type dialog)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _btnOK_Click(object sender, RoutedEventArgs e)
        {
            //--- For Modal (Return true to close the dialog)
            DialogResult = true;                    // Required -(true in this case it will not be called in Modaless)

        }

        private void ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListBox listBox = sender as ListBox;

            // A double-click on empty space or a header leaves SelectedItem null; then the dialog
            // stays open and nothing is navigated.
            if (listBox.SelectedItem != null)
            {
                // Setting DialogResult only closes the dialog when it was opened with ShowDialog;
                // shown modeless, this line throws. Setting it before navigating means the tree
                // and SimDis item are selected while this dialog is going away.
                DialogResult = true;

                IAppNavService appNavService = ServiceManager.GetAppNavService();

                MethodErrorInfo errorInfo = listBox.SelectedItem as MethodErrorInfo;

                // Navigation takes the type and id from the entry; the tree selection is done for
                // every entry, SimDis or not.
                appNavService.SelectNavigationNode(errorInfo.ObjectType, errorInfo.ObjectId);

                // In case of SimDis UI, we neeed to navigate further to the child object item, which navigation service do not do
                if (errorInfo.ObjectType == typeof(SimDisSetup))
                    if (errorInfo.ChildObject != null)
                    {
                        // Only SimDisSetup entries that carry a child object get this second step;
                        // the tree node alone does not open the item inside the setup.
                        ISimDisService simdis = ServiceManager.GetSimDisService();

                        simdis.ShowSimDisObject(errorInfo.ChildObject);
                    }
            }
        }
    }
}
