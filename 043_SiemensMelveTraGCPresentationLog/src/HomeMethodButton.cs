/*
 * A button with no members of its own, styled through a theme style keyed to this type instead of
 * Button's.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    using System.Windows.Controls;

    public class HomeMethodButton : Button
    {
        static HomeMethodButton() {
            DefaultStyleKeyProperty.OverrideMetadata(
            typeof(HomeMethodButton), new FrameworkPropertyMetadata(typeof(HomeMethodButton)));
        }
    }
}
