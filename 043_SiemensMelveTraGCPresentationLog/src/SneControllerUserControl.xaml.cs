/*
 * Provides the WPF editor for the analyzer's list of SNE controllers, where the analyzer is bound
 * two-way to WindowContext.Instance.CurrentAnalyzer. Add and Delete routed commands change that
 * list and move the picker's current item. The Id of the object shown in PropViewer is bound
 * two-way into CurrentSneId. Each change of that Id runs SetPropViewerById, which picks the set of
 * properties PropViewer shows; the Loaded handler applies it once more after loading the property
 * lists.
 */
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic.UserControls;
using Siemens.MelveTra.GC.Model;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for SneControllerUserControl.xaml
    /// </summary>
    public partial class SneControllerUserControl : UserControl
    {
        public static RoutedCommand AddCommand = new RoutedCommand("AddCommand",  typeof(SneControllerUserControl));
        public static RoutedCommand DeleteCommand = new RoutedCommand("DeleteCommand", typeof(SneControllerUserControl));

        public SneControllerUserControl()
        {
            InitializeComponent();
            // XAML bindings resolve against the control's own properties, such as CurrentAnalyzer.
            DataContext = this;

            this.Loaded += new RoutedEventHandler((sender, e) =>
                {
                    // Runs on Loaded rather than in the constructor; the property set is then
                    // applied for whatever Id is current at that point.
                    PropViewResources.GetPropViewList(this, "SneControllerProperties");
                    SetPropViewerById(this, CurrentSneId);
                });

            this.CommandBindings.Add(new CommandBinding(AddCommand, (sender, e) =>
            {
                // The new item is selected in the picker and, when ItemsSource is a collection
                // view, also made current there, so PropViewer switches to it.
                var newI = CurrentAnalyzer.SneControllerList.AddItem();
                objectPicker.SelectedItem = newI;
                this.objectPicker.CurrentItem = newI;
                if (this.objectPicker != null && this.objectPicker.ItemsSource != null)
                {
                    var view = this.objectPicker.ItemsSource as System.ComponentModel.ICollectionView;
                    if (view != null)
                        view.MoveCurrentTo(newI);
                }

            }, (sender, e) =>
            {
                // Adding is enabled only while an analyzer is bound; the handler dereferences
                // CurrentAnalyzer.
                e.CanExecute = (CurrentAnalyzer != null);
            })); 
            
            this.CommandBindings.Add(new CommandBinding(DeleteCommand, (sender, e) =>
            {
                // The selection is copied to an array first, so the loop does not enumerate
                // SelectedItems while removals change it.
                GcSneController[] objectsToDelete = objectPicker.SelectedItems.Cast<GcSneController>().ToArray();
                foreach (var b in objectsToDelete)
                {
                    CurrentAnalyzer.SneControllerList.Remove(b);
                }
                var view = this.objectPicker.ItemsSource as System.ComponentModel.ICollectionView;
                // After deletion the last remaining item becomes current, so PropViewer shows an
                // existing controller.
                if (view != null)
                    view.MoveCurrentToLast();

            }, (sender, e) =>
            {
                // Delete is enabled only when at least one item is selected.
                e.CanExecute = (objectPicker.SelectedItems.Count > 0);
            }));

            // TwoWay keeps this control and the shared window context pointing at the same
            // analyzer.
            Binding b2 = new Binding("CurrentAnalyzer")
                {
                    Source = WindowContext.Instance,
                    Mode = BindingMode.TwoWay
                };
            BindingOperations.SetBinding(this, currentAnalyzerProperty, b2);

            // This reverse link is what drives the property-set choice: whenever PropViewer shows
            // another object, its Id arrives in CurrentSneId.
            Binding b3 = new Binding("PropObject.Id")
            {
                Source = this.PropViewer,
                Mode = BindingMode.TwoWay
            };
            BindingOperations.SetBinding(this, CurrentSneIdProperty, b3);
        }

        private static readonly DependencyProperty currentAnalyzerProperty = DependencyProperty.Register("CurrentAnalyzer",
                                                                                 typeof(GcAnalyzer), typeof(SneControllerUserControl));
        public GcAnalyzer CurrentAnalyzer
        {
            get { return (GcAnalyzer)GetValue(currentAnalyzerProperty); }
            set
            {
                SetValue(currentAnalyzerProperty, value);
            }
        }

        /// <summary>
        /// The change callback reapplies the property set for every new Id value, including null.
        /// </summary>
        public static readonly DependencyProperty CurrentSneIdProperty = DependencyProperty.Register(
          "CurrentSneId", typeof(int?), typeof(SneControllerUserControl),
          new FrameworkPropertyMetadata { PropertyChangedCallback = (dobj, e) =>
                                               {
                                                   var uc = (SneControllerUserControl)dobj;
                                                   SetPropViewerById(uc, (int?) e.NewValue);
                                               } });
        public int? CurrentSneId
        {
            get { return (int?)GetValue(CurrentSneIdProperty); }
            set { SetValue(CurrentSneIdProperty, value); }
        }

        /// <summary>
        /// A null Id clears VisibleProperties. An Id of 0 while the selected picker item is IsNew
        /// shows only the "SneAddressOnly" set. Every other case shows the full
        /// "SneControllerProperties" set. For example, a freshly added controller with Id 0 shows
        /// just its address, while a controller with Id 5 shows all properties.
        /// </summary>
        private static void SetPropViewerById(SneControllerUserControl uc, int? sneControllerId)
        {
            //New SneC
            bool newSneC = false;
            GcSneController selected = uc.objectPicker.SelectedItem as GcSneController;
            if (selected != null && selected.IsNew)
            {
                newSneC = true;
            }

            if (!sneControllerId.HasValue)
            {
                uc.PropViewer.VisibleProperties = null;
                return;
            }

            // An Id of 0 alone is not enough; an item that is not new falls through to the full
            // set.
            if (sneControllerId.Value == 0)
            {
                if (newSneC)
                {
                    var sneAddress = uc.Resources["SneAddressOnly"] as IEnumerable<PropView>;
                    uc.PropViewer.VisibleProperties = sneAddress;
                    return;
                }
            }
                    
            {
                var visibleProps = uc.Resources["SneControllerProperties"] as IEnumerable<PropView>;
                uc.PropViewer.VisibleProperties = visibleProps;
            }
        }
    }
}
