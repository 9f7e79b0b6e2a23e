namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using Csla.Wpf;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Microsoft.Practices.Composite.Events;
    using Unity;

    /// <summary>
    /// Control that pushes changes to a viewmodel/view caused by switching from advanced to basic view to the corresponding view.
    /// </summary>
    public class VisibilitySetter : DataDecoratorBase
    {
        #region Constants
        /// <summary>
        /// Default GridLength for columns with width equals zero, if it's not set differently by Tag-Property
        /// </summary>
        private static GridLength _oneStarGridLength = new GridLength(1, GridUnitType.Star);
        #endregion Constants

        #region Implementation
        public VisibilitySetter()
        {
            // The singleton holds the setter only while its view is loaded, so a closed view is
            // released; a view shown again subscribes again and catches up on a change it missed.
            Loaded += (s, e) =>
            {
                ContextMediator.Instance.PostConnectionChanged += new EventHandler(Instance_PostConnectionChanged);
                this.Refresh();
            };
            Unloaded += (s, e) => ContextMediator.Instance.PostConnectionChanged -= new EventHandler(Instance_PostConnectionChanged);

            IEventAggregator eventAggregator = UnityProvider.Container.Resolve<IEventAggregator>();
            ViewModeChangedEvent eventForViewModeChanged = eventAggregator.GetEvent<ViewModeChangedEvent>();
            eventForViewModeChanged.Subscribe(ViewModeChangedAction);
        }

        /// <summary>
        /// Call the refresh method when a view mode will change.
        /// </summary>
        /// <param name="arg">
        /// The arg has no use for this.</param>
        private void ViewModeChangedAction(ViewModeChangedArgument arg)
        {
            this.Refresh();
        }

        /// <summary>
        /// Handles the PostConnectionChanged event of the Instance control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Instance_PostConnectionChanged(object sender, EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// This method is called on change of the data object.
        /// </summary>
        protected override void DataObjectChanged()
        {
            this.Refresh();
        }

        /// <summary>
        /// Starts a recursion to find all changes required. That means that we search for visiblity constraints
        /// and perform the necessary work (related to switching from advanced to basic view) on such.
        /// </summary>
        public void Refresh()
        {
            this.FindConstraintsOnChilds();
        }

        /// <summary>
        /// Finds the constraints on childs.
        /// </summary>
        protected void FindConstraintsOnChilds()
        {
            this.FindConstraint(this);
        }

        /// <summary>
        /// Finds the constraint.
        /// </summary>
        /// <param name="visual">The visual.</param>
        private void FindConstraint(DependencyObject visual)
        {
            // A visibility constraint is in focus
            // This should be the first thing to do!!! If we rather start with standardRemovalStuff and the visual itself 
            // has been deleted (i.e. not in view anymore), we don't come down to the deeper layers of the visual tree 
            // that has been deleted from view (which is called
            // the logical tree!).
            foreach (var obj in LogicalTreeHelper.GetChildren(visual))
            {
                // Logical-tree children can be strings or other non-dependency objects; these are
                // skipped.
                DependencyObject currentObj = obj as DependencyObject;
                if (null != currentObj)
                {
                    // Every logical descendant is visited, not only those with a constraint, so
                    // the cost grows with the size of the whole subtree.
                    VisibilityConstraints.VisibilityConstraint currentConstraint = VisibilityConstraints.GetConstraint(currentObj);
                    if (VisibilityConstraints.VisibilityConstraint.Default != currentConstraint)
                    {
                        this.FoundConstraint(currentObj, currentConstraint);
                    }

                    // recursion   
                    this.FindConstraint(currentObj);
                }
            }
        }

        protected virtual void FoundConstraint(DependencyObject obj, VisibilityConstraints.VisibilityConstraint basicMode)
        {
            if (obj is UIElement)
            {
                FoundUiElement(basicMode, obj as UIElement);
            }
            // Not an else: an object could match both checks.
            if (obj is DefinitionBase)
            {
                FoundDefinition(basicMode, obj as DefinitionBase);   
            }
        }

        private void FoundDefinition(VisibilityConstraints.VisibilityConstraint basicMode, DefinitionBase e)
        {
            if (e is ColumnDefinition)
            {
                // Only column definitions are handled; row definitions with a constraint are
                // ignored.
                bool? isForcedCollapsed = VisibilityConstraints.IsForcedCollapsed(e);

                // if we have gotten a value (i.e. true or false), no matter what, we will change
                // the forced collapse property so that the view will show the appropriate columns
                if (isForcedCollapsed != null)
                {
                    if (e is ColumnDefinition)
                    {
                        HandleColumnDefinition(e as ColumnDefinition, isForcedCollapsed);
                    }
                }    
            }
        }

        /// <summary>
        /// Collapse- or expand Width of the <paramref name="definition"/>
        /// </summary>
        /// <param name="definition">The column definition.</param>
        /// <param name="forceCollapsed">Whether the column is to be collapsed.</param>
        private static void HandleColumnDefinition(ColumnDefinition definition, bool? forceCollapsed)
        {
            // Save old Width
            if (null == VisibilityConstraints.GetData(definition))
            {
                // Stores the current width only on the first visit, so a later collapse does not
                // overwrite it with 0.
                VisibilityConstraints.SetData(definition, definition.Width);
            }

            // Get default Width (not set -> * -> 1, set -> Tag)
            GridLength oldWidth = VisibilitySetter._oneStarGridLength;
            // The width restored on expand comes from Tag when it is a GridLength, otherwise 1*.
            // The width saved in Data is not used here.
            if (definition.Tag is GridLength)
            {
                oldWidth = (GridLength)definition.Tag;
            }

            // Collapse
            if (forceCollapsed.Value)
            {
                // A zero-pixel width hides the column but keeps its place in the grid.
                definition.Width = new GridLength(0);
            }
            // Expand
            else
            {
                definition.Width = oldWidth;
            }
        }

        /// <summary>
        /// This method is executed for each UI element which has been found with a visibility constraint applied to it.
        /// </summary>
        /// <param name="constraint">The constraint which has been found.</param>
        /// <param name="e">The UI element to the related found constraint.</param>
        private static void FoundUiElement(VisibilityConstraints.VisibilityConstraint constraint, UIElement e)
        {
            // LayoutGridRows have no IsEnabled property
            if (e is LayoutGridRow)
            {
                // Leaves rows untouched, since the code below would set IsEnabled on them.
                return;
            }

            // Collapse
            bool? isForcedCollapsed = VisibilityConstraints.IsForcedCollapsed(e);
            if (isForcedCollapsed != null)
            {
                // A non-null result here is always false, so the element is made visible.
                SetRead(e, isForcedCollapsed.Value);
            }

            // Read-only
            bool? isForcedReadOnly = VisibilityConstraints.IsForcedReadOnly(e);
            if (isForcedReadOnly != null)
            {
                SetWrite(e, isForcedReadOnly.Value);
            }
        }

        private static void SetWrite(UIElement e, bool forceReadOnly)
        {
            // Uses reflection so any control with a public IsReadOnly, such as a TextBox, can be
            // handled without naming its type.
            var propInfo = (e.GetType().GetProperty("IsReadOnly",
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy));

            if (propInfo != null)
            {
                // Throws if a type exposes IsReadOnly with a non-bool type or without a setter.
                propInfo.SetValue(e, forceReadOnly, null);

                // disable is more important than read only, necessary for correct
                // combobox disabling
                if (e is ComboBox)
                {
                    ComboBox cb = e as ComboBox;
                    // A combo box ignores IsReadOnly for its drop-down, so it is also disabled.
                    cb.IsEnabled = !forceReadOnly;
                }
            }
            else
            {
                // Controls without IsReadOnly are disabled instead, which also blocks focus and
                // their children.
                e.IsEnabled = !forceReadOnly;    
            }
        }

        private static void SetRead(UIElement e, bool forceCollapsed)
        {
            e.Visibility = forceCollapsed ? Visibility.Collapsed : Visibility.Visible;
        }
        #endregion Implementation
    }
}
