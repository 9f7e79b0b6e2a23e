using System;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Practices.Composite;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;

using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.Model;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    ///  Limits is a User Control presenting limits and limit users. This genereal page enables users to add, delete and modifiy limits.
    /// </summary>
    public partial class LimitsUC 
    {
        /// <summary>
        /// This part of the class only builds the tree defined in the XAML. Data and commands must
        /// reach the control from outside, for example through bindings.
        /// </summary>
        public LimitsUC()
        {
            InitializeComponent();
        }

    }
}
