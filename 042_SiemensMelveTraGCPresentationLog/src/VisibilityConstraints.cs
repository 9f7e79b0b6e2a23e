namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Windows;
    using System.ComponentModel;
    using System.Windows.Controls;
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// Container for attached properties, which can be used in WPF UI Elements.
    /// </summary>
    public class VisibilityConstraints : DependencyObject
    {
        #region Public Members
 
        /// <summary>
        /// This enum contains constraints that can be used in combination with the "basic-view-settings".
        /// </summary>
        public enum VisibilityConstraint
        {
            /// <summary>
            /// Exists only to make it easier to not explicily set a constraint setting.
            /// </summary>
            Default = 0,
            
            /// <summary>
            /// This element will be not visible in basic view if set.
            /// </summary>
            CollapsedInBasicView = 0x001,

            /// <summary>
            /// This element will be read only in basic view if set.
            /// </summary>
            ReadOnlyInBasicView = 0x002,

            /// <summary>
            /// This element will get optional in basic view if set.
            /// </summary>
            OptionalInBasicView = 0x003
        }

        /// <summary>
        /// Identifies the attached visibility constraint property.
        /// </summary>
        public static readonly DependencyProperty ConstraintProperty =
           DependencyProperty.RegisterAttached("VisibilityConstraint", typeof(VisibilityConstraint), typeof(VisibilityConstraints), new UIPropertyMetadata(VisibilityConstraint.Default), IsValidConstraintProperty);

        /// <summary>
        /// Gets the constraint.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>value of attached property</returns>
        public static VisibilityConstraint GetConstraint(DependencyObject obj)
        {
            return (VisibilityConstraint)obj.GetValue(VisibilityConstraints.ConstraintProperty);
        }

        /// <summary>
        /// Sets the Constraint
        /// </summary>
        /// <param name="obj">The object to be set.</param>
        /// <param name="value">The value to be set</param>
        public static void SetConstraint(DependencyObject obj, VisibilityConstraint value)
        {
            obj.SetValue(VisibilityConstraints.ConstraintProperty, value);
        }

        // Required in order to keep the definitions (since they are reused for forth and back switching
        // between the two sets (advanced and basic view).
        public static readonly DependencyProperty VisibilityDataProperty =
           DependencyProperty.RegisterAttached("VisibilityData", typeof(object), typeof(VisibilityConstraints), new PropertyMetadata(null));

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>attached property value</returns>
        public static object GetData(DependencyObject obj)
        {
            return obj.GetValue(VisibilityConstraints.VisibilityDataProperty);
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetData(DependencyObject obj, object value)
        {
            obj.SetValue(VisibilityConstraints.VisibilityDataProperty, value);
        }
        #endregion Public Members

        #region Implementation
        /// <summary>
        /// Determines whether [is valid constraint property] [the specified o].
        /// </summary>
        /// <param name="o">The o.</param>
        /// <returns><c>true</c> if the value is a visibility constraint.</returns>
        private static bool IsValidConstraintProperty(object o)
        {
            // just to be save
            if (null == o)
            {
                return false;
            }
            
            // Besides real enum values, anything whose text parses as a constraint name or number
            // passes. TryParse accepts any integer, even one that matches no member.
            if (o is VisibilityConstraint)
            {
                return true;
            }

            VisibilityConstraint associatedValue;
            if (Enum.TryParse(o.ToString(), out associatedValue))
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Checks if forced is collapsed.
        /// </summary>
        /// <param name="obj">The obj to be checked.</param>
        /// <returns>False - a constraint is set.<br/>
        ///          Null - no constraint is set.
        /// </returns>
        public static bool? IsForcedCollapsed(DependencyObject obj)
        {
            VisibilityConstraint constraint = GetConstraint(obj);
            // Any constraint other than Default gives false, so the caller shows or enables the
            // element and never collapses it.
            if (VisibilityConstraint.Default != constraint)
            {
                return false;
            }

            return null;
        }

        /// <summary>
        /// Same rule as IsForcedCollapsed: false when any constraint is set, null when none is.
        /// </summary>
        public static bool? IsForcedReadOnly(UIElement obj)
        {
            VisibilityConstraint constraint = GetConstraint(obj);
            if (VisibilityConstraint.Default != constraint)
            {
                return false;
            }

            return null;
        }
        
        /// <summary>
        /// Checks if forced is optional
        /// </summary>
        /// <param name="obj">The object to be checked.</param>
        /// <returns>False if a constraint is set, null otherwise.</returns>
        public static bool? IsForcedOptional(DependencyObject obj)
        {
            VisibilityConstraint constraint = GetConstraint(obj);
            if (VisibilityConstraint.Default != constraint)
            {
                return false;
            }

            return null;
        }
        #endregion Implementation
    }
}
