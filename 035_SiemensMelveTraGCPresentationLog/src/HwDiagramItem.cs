/*
 * Turns a WPF Button into a hardware diagram item that carries four string dependency properties
 * (Header, Id, Unit, Value), so XAML can bind, style and animate them. The CLR properties only
 * forward to GetValue and SetValue.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    /// <summary>
    /// PALLAS hardwarediagram item base class.
    /// </summary>
    public class HwDiagramItem : Button
    {
        /// <summary>
        /// Identifies the <see cref="Header"/> property.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header",
            typeof(string), typeof(HwDiagramItem), new UIPropertyMetadata("Header"));
       
        /// <summary>
        /// Identifies the <see cref="Id"/> property
        /// </summary>
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register("Id", typeof(string),
            typeof(HwDiagramItem), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Unit and Value are registered without metadata, so both default to null, while Header
        /// defaults to "Header" and Id to an empty string.
        /// </summary>
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(string),
            typeof(HwDiagramItem));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string),
            typeof(HwDiagramItem));
        #region property security
        /// <summary>
        /// Bindings and XAML set the dependency property directly and skip these accessors, so
        /// logic added inside them would not run in those cases.
        /// </summary>
        public string Header
        {
            // The cast holds because every property here is registered with type string.
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
        public string Id
        {
            get { return (string)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }
        public string Unit
        {
            get { return (string)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }
        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="HwDiagramItem"/> class.
        /// </summary>
        public HwDiagramItem()
            : base()
        {
        }
        #endregion
    }
}
