/*
 * Shows the navigation steps of the shared WindowContext in a tree and turns user selections into
 * navigation. A CollectionViewSource is bound one-way to NavigationViews/Steps on
 * WindowContext.Instance. InitData hands its view to the tree on construction, on Loaded and on
 * OnActivate. Button clicks, tree selection changes and current-item changes all lead to
 * ActivateStep, which records the step on the current navigation view, selects it and runs its
 * node command. The _inSync flag is set during InitData and SyncCurrentNode, so selections made by
 * those programmatic refreshes are not stored with the navigation service.
 */
using System;
using System.ComponentModel;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Practices.Composite.UnityExtensions;
using Unity;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// Interaction logic for NavigationUserControl.xaml
    /// </summary>
    public partial class NavigationUserControl :INotificationOnActivate
    {
        #region Private
        
        private ICollectionView _view;
        private ITreeNodeVm _activeStep;
        private CollectionViewSource _cvs = new CollectionViewSource();
        /// <summary>
        /// While true, ActivateStep skips StoreNavigationStep, marking the selection as
        /// programmatic rather than user-driven.
        /// </summary>
        private bool _inSync;
        #endregion

        public NavigationUserControl()
        {
            InitializeComponent();
            Loaded += NavigationUserControl_Loaded;

            var binding = new Binding();
            binding.Source = WindowContext.Instance;
            // The slash selects Steps on the current item of the NavigationViews collection, so
            // the tree follows whichever navigation view is current.
            binding.Path = new PropertyPath("NavigationViews/Steps");
            binding.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(_cvs, CollectionViewSource.SourceProperty, binding);

            NavigationTree.SelectedItemChanged += NavigationTreeSelectedItemChanged;

            InitData();
        }

        void NavigationUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            InitData();
        }

        public void OnActivate()
        {
            InitData(); 
        }

        private void InitData()
        {
            _inSync = true;
            // ItemsSource is reset only when the collection view instance has changed, while Init
            // on the current navigation view runs on every call.
            if (_view != _cvs.View)
            {
                _view = _cvs.View;
                NavigationTree.ItemsSource = _view;
            }

            if (WindowContext.Instance.CurrentNavigationView != null)
            {
                WindowContext.Instance.CurrentNavigationView.Init();
            }

            _inSync = false;
        }

        private void ActivateStep(ITreeNodeVm step)
        {
            CS3Trace trace = this.CS3Trace();

            if (step == null)
                return;

            // same 
            if (_activeStep == step)
                return;

            // Without a current navigation view there is nowhere to record the path, so the step
            // is ignored.
            var context = WindowContext.Instance;
            if (context == null || context.CurrentNavigationView == null)
            {
                return;
            }

            context.CurrentNavigationView.StoreCurrentPath(step);
            var mainPresenterService =
                UnityProvider.Container.Resolve<IMainPresenterService>();
            // StoreCurrentPath always runs, but the navigation service records the step only for
            // user-driven selections.
            if (!_inSync)
            {
                mainPresenterService.NavigationService.StoreNavigationStep(context.CurrentNavigationView, step);
            }
            trace.Info(selected => step);

            if (_view != null)
            {
                _view.MoveCurrentTo(step);
            }
            step.IsSelected = true;
            var navigationStep = step as INavigationStep;
            if (navigationStep != null)
            {
                // The node command runs only if it exists and accepts the node's argument.
                if (navigationStep.NodeCommand != null &&
                    navigationStep.NodeCommand.CanExecute(navigationStep.NodeArgument))
                {
                    navigationStep.NodeCommand.Execute(navigationStep.NodeArgument);
                }
            }
        }

        //F체r Views mit Treenavigation
        public virtual void NavigationTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Info();

            // The wait cursor stays for the whole activation, including any node command.
            using (new WaitCursorContext())
            {
                var step = NavigationTree.SelectedValue as ITreeNodeVm;
                if (step != null)
                {
                    ActivateStep(step);
                }
            }
        }

        private void View_CurrentChanged(object sender, EventArgs e)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Info();

            using (new WaitCursorContext())
            {
                var view = sender as CollectionView;
                var step = view.CurrentItem as ITreeNodeVm;
                // A null current item is logged at high level and still passed on; ActivateStep
                // returns at once for null.
                if (step == null)
                {
                    trace.InfoHigh(nulled => "View_CurrentItem");
                }
                ActivateStep(step);
            }
        }

        private void NavButton_Click(object sender, RoutedEventArgs e)
        {
            var navButton = sender as FrameworkElement;
            var selectedStep = navButton.DataContext as ITreeNodeVm;
            ActivateStep(selectedStep);
        }

        private void NavButton_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var navButton = sender as FrameworkElement;
            var selectedStep = navButton == null ? null : (navButton.DataContext as ITreeNodeVm);
            // Marking the event handled suppresses the menu when the button has no step or the
            // step has no context menu.
            e.Handled = (selectedStep == null) || (selectedStep.ContextMenu == null);
        }

        private void NavigationTree_Loaded(object sender, RoutedEventArgs e)
        {
            SyncCurrentNode();
        }

        /// <summary>
        /// Markiert den aktuellen Knoten im Navigations-Tree selektiert
        /// </summary>
        private void SyncCurrentNode()
        {
            // _inSync wraps the reselection, so any ActivateStep reached through SelectNode or
            // ForceCurrentLogicalPathChanged does not store a new navigation step.
            var view = WindowContext.Instance.CurrentNavigationView;
            if (view != null)
            {
                _inSync = true;
                var node = view.FindNode(view.CurrentNodeId);
                view.SelectNode(node);

                view.ForceCurrentLogicalPathChanged();

                _inSync = false;
            }

        }
    }
}
