/*
 * Dialog that holds an analyzer id, an application id and a stream id, each defaulting to 0, for
 * the OPC datapoint being edited. It has no Click handler and binds the standard Close command
 * instead. Any control in the dialog that issues ApplicationCommands.Close therefore sets
 * DialogResult to true and closes the window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.Model;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary> Shows a dialog window where the user can enter the new master application for the selected OPC datapoint. </summary>
    public partial class AddOpcDialog : BaseDialog
    {
        public AddOpcDialog()
        {
            InitializeComponent();
            // The binding catches Close wherever it is raised inside this window, so each use of
            // this command, whatever button issues it, reports a positive result.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close,
                                                    (sender, e) =>
                                                    {
                                                        DialogResult = true;
                                                        this.Close();
                                                    })
                );
        }

        #region Dependency properties

        /// <summary>
        /// The default is the int 0 because WPF rejects metadata defaults that do not match the
        /// registered type; the field is private, so the value is reached through the CLR wrapper.
        /// </summary>
        private static readonly DependencyProperty analyzerIdProperty = DependencyProperty.Register("AnalyzerId", typeof(int), typeof(AddOpcDialog), new UIPropertyMetadata(0));
        public int AnalyzerId
        {
            get { return (int)GetValue(analyzerIdProperty); }
            set { SetValue(analyzerIdProperty, value); }
        }
        private static readonly DependencyProperty applicationIdProperty = DependencyProperty.Register("ApplicationId", typeof(int), typeof(AddOpcDialog), new UIPropertyMetadata(0));
        public int ApplicationId
        {
            get { return (int)GetValue(applicationIdProperty); }
            set { SetValue(applicationIdProperty, value); }
        }
        private static readonly DependencyProperty streamIdProperty = DependencyProperty.Register("StreamId", typeof(int), typeof(AddOpcDialog), new UIPropertyMetadata(0));
        public int StreamId
        {
            get { return (int)GetValue(streamIdProperty); }
            set { SetValue(streamIdProperty, value); }
        }
        #endregion
    }
}
