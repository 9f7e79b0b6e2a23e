/*
 * Fills the about box with the product version, the license state, the current user name, the
 * SystemManagerInstallation version and a list of licensed modules with their customer ids. The
 * constructor runs these steps after InitializeComponent, because each one writes into named
 * controls. Module rows come from reading the stored key for each id in a fixed set of SwKey
 * application ids and decoding it through SwKeyWrapper. A separate button writes a dump of the
 * process's loaded modules to a CSV file in the user data folder and opens the file explorer with
 * that file selected.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Siemens.MelveTra.Common.SwKeyDotNet;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CommonUtilities;
using ESwKeyApp = Siemens.MelveTra.Common.SwKeyDotNet.SwKeyWrapper.ESwKeyApp;

namespace Siemens.MelveTra.GC.PresentationLogic.Dialogs
{
    public partial class AboutDialog : BaseDialogNotTopMost
    {
        /// <summary>
        /// Per-module values gathered in InitModuleListBox before they are turned into text blocks.
        /// </summary>
        internal class LoadedModule
        {
            public string ModuleName
            {
                get;
                set;
            }

            public string CustomerId
            {
                get;
                set;
            }

            public string LicenseText
            {
                get;
                set;
            }
        }

        public AboutDialog()
        {
            InitializeComponent();
            // dynamically load assembly version 
            ProductVersion = FileHelper.GetCompleteVersionInfo();

            DisplayLicenseInformation();

            // Shows the name of the CSLA application context's current user identity.
            UsernameTextBlock.Text = Csla.ApplicationContext.User.Identity.Name;
            
            // get SystemManager version
            var smInst = new SystemManagerInstallation();
            SystemManagerVersionTextBox.Text = smInst.Version.ToString();

            InitModuleListBox();
        }

        private void LoadedModulesButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // create dump file
                string fileName = FileHelper.GetUserDataPath() + "\\ModuleDump.csv";
                // FileMode.Create overwrites any earlier dump with the same name, so each click
                // leaves only the latest dump.
                using (var fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    using (var sr = new System.IO.StreamWriter(fs))
                    {
                        // write module dump info
                        ProcessModuleDump.DumpToStream(sr);
                    }
                }

                // open explorer with marked file
                ExternalExecutables.LaunchProgram(LaunchProgramType.ExplorerSelectFile, fileName);
            }
            catch (Exception ex)
            {
                // Any failure while creating or writing the file, or while launching the explorer,
                // is shown as an error dialog instead of leaving the click handler.
                MessageDialog.ShowError(ex);
            }
            // for debug purpose, because marked file
            // remains in use - GC should release the 
            // file reference
            System.GC.Collect();
        }


        private void InitModuleListBox()
        {
            // A fixed list of seven application ids, checked in this order, which is also the
            // display order of the rows.
            var smLicenseIds = new List<ESwKeyApp>() { ESwKeyApp.ESWKEY_APP_DESKTOP,       
                                               ESwKeyApp.ESWKEY_APP_EXPORTWIZARD, ESwKeyApp.ESWKEY_APP_ODBC, 
                                               ESwKeyApp.ESWKEY_APP_PLTCONFIG, ESwKeyApp.ESWKEY_APP_WEB,
                                               ESwKeyApp.ESWKEY_APP_BLOCK_CHART_IT, ESwKeyApp.ESWKEY_APP_BATCH_OPT};
            var loadedModulesList = new List<LoadedModule>();
            string key;
            // rawKey, customerInfo and licenseText are declared once outside the loop and passed
            // by ref, so each module's calls write into the same variables.
            string rawKey = null;
            string customerInfo = null;
            string licenseText = null;
            foreach (var smLicenseId in smLicenseIds)
            {
                SwKeyWrapper.DNGetSwKeyReg((int)smLicenseId, out key);
                // Ids with no stored key, or only a blank one, are skipped and get no row.
                if (!string.IsNullOrWhiteSpace(key))
                {
                    SwKeyWrapper.DNCodeToSwKey(key, ref rawKey);

                    // appName
                    var appName = SwKeyWrapper.DNGetSwKeyAppName((int)smLicenseId);
                    // serialNumber
                    var serialNo = SwKeyWrapper.DNGetSwKeyCustomer(key, ref customerInfo);
                    // A zero return from the customer lookup makes the customer column show an
                    // empty string.
                    if (serialNo == 0)
                    {
                        customerInfo = string.Empty;
                    }
                    // license
                    SwKeyWrapper.DNFormatSwKeyLicense(key, ref licenseText);

                    loadedModulesList.Add(new LoadedModule() { ModuleName = appName, CustomerId = customerInfo, LicenseText = licenseText });
                }
            }

            // Each module adds one text block to each of the two stack panels, so the rows line up
            // by index: the n-th name sits beside the n-th customer id.
            foreach (var loadedModule in loadedModulesList)
            {
                ModuleStackPanel.Children.Add(new System.Windows.Controls.TextBlock() { Text = loadedModule.ModuleName });
                SerialStackPanel.Children.Add(new System.Windows.Controls.TextBlock() { Text = loadedModule.CustomerId });
            }
        }

        public string ProductVersion
        {
            set
            {
                 ProductVersionTextBox.Text = value;
            }
        }

        /// <summary>
        /// Reads the current SwKey state and shows its state text and licensee.
        /// </summary>
        private void DisplayLicenseInformation()
        {
            var licenseDialogData = SwKeyTest.GetCurrentState();
            LicenceStateTextBox.Text = licenseDialogData.StateInfo;
            LicensedToTextBox.Text = licenseDialogData.Licensee;
        }
    }
}
