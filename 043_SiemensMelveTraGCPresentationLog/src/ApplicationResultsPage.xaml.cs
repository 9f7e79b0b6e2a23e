/*
 * Hosts ResultStateUserControl and ResultConfigUserControl and keeps their selected stream id and
 * result id in step through this page's own two dependency properties. The constructor binds each
 * child's property two-way to the matching page property, so a change made in one child passes
 * through the page to the other. Navigation reaches the page through Activate, which takes an
 * Argument and sets the stream id, so both children follow.
 */
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.Windows.Data;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class ApplicationResultsPage : UserControl, INavigationAware
    {
        /// <summary>
        /// The stream id starts at -2 and the result id at 0 until a binding or Activate sets them.
        /// </summary>
        public static readonly DependencyProperty selectedStreamIdProperty = DependencyProperty.Register("SelectedStreamId", typeof(int), typeof(ApplicationResultsPage), new UIPropertyMetadata(-2));
        public static readonly DependencyProperty selectedResultIdProperty = DependencyProperty.Register("SelectedResultId", typeof(int), typeof(ApplicationResultsPage), new UIPropertyMetadata(0));

        public int SelectedStreamId
        {
            get { return (int)GetValue(selectedStreamIdProperty); }
            set { SetValue(selectedStreamIdProperty, value); }
        }

        public int SelectedResultId
        {
            get { return (int)GetValue(selectedResultIdProperty); }
            set { SetValue(selectedResultIdProperty, value); }
        }

        public ApplicationResultsPage()
        {
            InitializeComponent();

            // All four bindings use this page as source with TwoWay mode, so the children can
            // write back as well as read.
            Binding resultGridConfigSelectedStreamIdBinding = new Binding();
            resultGridConfigSelectedStreamIdBinding.Source = this;
            resultGridConfigSelectedStreamIdBinding.Path = new PropertyPath("SelectedStreamId");
            resultGridConfigSelectedStreamIdBinding.Mode = BindingMode.TwoWay;
            ResultStateUserControl.SetBinding(ResultStateUserControl.selectedStreamIdProperty, resultGridConfigSelectedStreamIdBinding);

            Binding resultGridConfigSelectedResultIdBinding = new Binding();
            resultGridConfigSelectedResultIdBinding.Source = this;
            resultGridConfigSelectedResultIdBinding.Path = new PropertyPath("SelectedResultId");
            resultGridConfigSelectedResultIdBinding.Mode = BindingMode.TwoWay;
            ResultStateUserControl.SetBinding(ResultStateUserControl.selectedResultIdProperty, resultGridConfigSelectedResultIdBinding);

            Binding resultConfigGridSelectedStreamIdBinding = new Binding();
            resultConfigGridSelectedStreamIdBinding.Source = this;
            resultConfigGridSelectedStreamIdBinding.Path = new PropertyPath("SelectedStreamId");
            resultConfigGridSelectedStreamIdBinding.Mode = BindingMode.TwoWay;
            ResultConfigUserControl.SetBinding(ResultConfigUserControl.selectedStreamIdProperty, resultConfigGridSelectedStreamIdBinding);

            Binding resultGridSelectedResultIdBinding = new Binding();
            resultGridSelectedResultIdBinding.Source = this;
            resultGridSelectedResultIdBinding.Path = new PropertyPath("SelectedResultId");
            resultGridSelectedResultIdBinding.Mode = BindingMode.TwoWay;
            ResultConfigUserControl.SetBinding(ResultConfigUserControl.selectedResultIdProperty, resultGridSelectedResultIdBinding);
        }

        /// <summary>
        /// A null argument passes the type check and then changes nothing; any object that is not
        /// an Argument throws NotSupportedException.
        /// </summary>
        public void Activate(object argumentAsObject)
        {
            Argument argument;
            if (argumentAsObject != null && !(argumentAsObject is Argument))
            {
                throw new System.NotSupportedException();
            }

            argument = (Argument)argumentAsObject;
            if (argument != null && argument != null)
            {
                SelectedStreamId = argument.StreamId;
            }
        }

        #region Class Argument
        /// <summary>
        /// Read-only carrier of the stream id that Activate applies.
        /// </summary>
        public class Argument
        {
            private readonly int _streamId;

            public int StreamId { get { return _streamId; } }

            public Argument(int appId, int streamId)
            {
                _streamId = streamId;
            }
        }
        #endregion
    }
}
