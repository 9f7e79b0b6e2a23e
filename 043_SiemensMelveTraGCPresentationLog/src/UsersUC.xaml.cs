namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

    /// <summary>
    /// A user control to display and configure the GC-Users.
    /// </summary>
    public partial class UsersUC : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the UsersUC class.
        /// </summary>
        public UsersUC()
        {
            // Creates the NoContent label and the UsersGrid declared in UsersUC.xaml; no other
            // setup happens here.
            this.InitializeComponent();
        }
    }
}
