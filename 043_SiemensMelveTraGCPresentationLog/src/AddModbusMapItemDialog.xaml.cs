/*
 * Dialog whose only logic is the OK button: pressing it sets DialogResult to true and closes the
 * window, so a true result marks confirmation to the caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Events;


using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.Model;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class AddModbusMapItemDialog : BaseDialog
    {
        public AddModbusMapItemDialog()
        {
            InitializeComponent();
            OkButton.Click += OkButton_Click;
        }
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }
    }
}
