/*
 * Dialog that lets the user pick a limit bearer and a limit, and builds a GcLimitedItem from them
 * when OK is pressed. The bearer list comes from GcLimitBearerList.GetList for the current
 * Appliction and Type. It is rebuilt on Loaded and whenever Type changes, but only once Appliction
 * is non-null. OK first asks for confirmation when the chosen bearer already carries a limit,
 * because that limit will be removed. The caller sets Appliction, and optionally Type, before the
 * dialog loads and reads Result after it closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Practices.Composite.Presentation.Events;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.Model;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class AddLimitedItemDialog : BaseDialog
    {
        /// <summary>
        /// Stays null until OK is confirmed, so a null Result tells the caller the dialog was
        /// closed without adding an item.
        /// </summary>
        private GcLimitedItem _result;

        public AddLimitedItemDialog()
        {
            InitializeComponent();

            // Default to selecting Results
            Type = GcLimitedItemType.Result;

            // Setting Type to its default Result in the constructor raises no property change, and
            // Appliction is still null then, so the first list is built here on Loaded.
            Loaded += AddLimitedItemDialog_Loaded;
            OkButton.Click += OkButton_Click;
        }

        #region Dependency Properties
        public static readonly DependencyProperty ApplictionProperty = DependencyProperty.Register("Appliction", typeof(GcApplication), typeof(AddLimitedItemDialog), new UIPropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty LimitBearerListProperty = DependencyProperty.Register("LimitBearerList", typeof(GcLimitBearerList), typeof(AddLimitedItemDialog), new UIPropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty LimitBearerProperty = DependencyProperty.Register("LimitBearer", typeof(GcLimitBearer), typeof(AddLimitedItemDialog), new UIPropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// Defaults to Result, matching the constructor; WPF requires this metadata default to be a
        /// GcLimitedItemType.
        /// </summary>
        public static readonly DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(GcLimitedItemType), typeof(AddLimitedItemDialog), new UIPropertyMetadata(GcLimitedItemType.Result));
        public static readonly DependencyProperty LimitProperty = DependencyProperty.Register("Limit", typeof(IGcLimitBase), typeof(AddLimitedItemDialog), new UIPropertyMetadata((PropertyChangedCallback)null));
        #endregion

        #region Public Properties
        public GcApplication Appliction
        {
            get { return (GcApplication)GetValue(ApplictionProperty); }
            set { SetValue(ApplictionProperty, value); }
        }

        /// <summary>
        /// Written only by updateLimitBearerList in this class.
        /// </summary>
        private GcLimitBearerList LimitBearerList
        {
            get
            {
                return (GcLimitBearerList)GetValue(LimitBearerListProperty);
            }
            set
            {
                SetValue(LimitBearerListProperty, value);
            }
        }

        public GcLimitBearer LimitBearer
        {
            get { return (GcLimitBearer)GetValue(LimitBearerProperty); }
            set { SetValue(LimitBearerProperty, value); }
        }
        public GcLimitedItemType Type
        {
            get { return (GcLimitedItemType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }
        public IGcLimitBase Limit
        {
            get { return (IGcLimitBase)GetValue(LimitProperty); }
            set { SetValue(LimitProperty, value); }
        }
        public GcLimitedItem Result
        {
            get
            {
                return _result;
            }
        }
        #endregion

        #region Private Event Handlers
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Confirmation Dialog
            if (LimitBearer != null && LimitBearer.CurrentLimit != null)
            {
                // Both labels are formatted as "(Id) Name", so a limit with Id 3 named Max becomes
                // "(3) Max".
                string message = MessageBuilder.BuildMessage(
                    "steMessage_AddLimitedItemDialog_ThisWillRemoveLimit",
                    "This will remove limit '{0}' from '{1}' destination.",
                    string.Format("({0}) {1}", LimitBearer.CurrentLimit.Id, LimitBearer.CurrentLimit.Name),
                    string.Format("({0}) {1}", LimitBearer.Id, LimitBearer.Name));

                MessageBoxResult roleUpdateConfimationResult = MessageBox.Show(
                    this,
                    message,
                    MessageBuilder.BuildMessage("steCaption_MainWindow", "Gas Chromatograph Portal"),
                    MessageBoxButton.OKCancel);

                // Cancelled
                if (roleUpdateConfimationResult == MessageBoxResult.Cancel)
                {
                    // Cancel leaves the dialog open and Result unchanged, so the user can pick
                    // another bearer.
                    return;
                }
            }

            // Result is built from the current selection only after any confirmation, and then the
            // dialog closes.
            _result = GcLimitedItem.BuildLimitedItem(LimitBearer, Limit);
            this.Close();
        }

        private void AddLimitedItemDialog_Loaded(object sender, RoutedEventArgs e)
        {
            if (Appliction != null)
            {
                updateLimitBearerList(Type);
            }
        }
        #endregion

        #region Event Handlers for When Properties Change
        /// <summary>
        /// Runs for every dependency property change; only a Type change triggers a rebuild, and
        /// base runs first so normal WPF handling still happens.
        /// </summary>
        protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Update the type of limits available
            if (e.Property == TypeProperty)
            {
                GcLimitedItemType newType = (GcLimitedItemType)e.NewValue;
                updateLimitBearerList(newType);
            }
        }

        private void updateLimitBearerList(GcLimitedItemType newType)
        {
            if (Appliction != null)
            {
                // Assigning a new list raises a LimitBearerList change that refreshes bindings on
                // it; nothing happens while Appliction is null.
                LimitBearerList = GcLimitBearerList.GetList(Appliction, newType);
            }
        }
        #endregion
    }
}
