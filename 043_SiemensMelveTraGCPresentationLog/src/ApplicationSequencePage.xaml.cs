using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for ApplicationSequencePage.xaml
    /// </summary>
    public partial class ApplicationSequencePage : UserControl
    {
        #region Construction 

      

        /// <summary>
        /// constructor
        /// </summary>
        public ApplicationSequencePage()
        {
            this.InitializeComponent();
            // The handler is virtual so derived pages can act once the control is loaded. In WPF,
            // Loaded can fire again when the control re-enters the visual tree.
            this.Loaded += this.DefineSequenceControl_Loaded;   
        }

     

        #endregion Construction

        #region Control events


        /// <summary>
        /// Event that occurs after the control on the screen is loaded
        /// </summary>
        /// <param name="sender">
        /// Sender of the event
        /// </param>
        /// <param name="e">
        /// Event parameters
        /// </param>
        protected virtual void DefineSequenceControl_Loaded(object sender, RoutedEventArgs e)
        {
           

        }


        #endregion Control events

    }
}
