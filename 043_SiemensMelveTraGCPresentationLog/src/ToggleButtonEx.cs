/*
 * Sets a toggle button's checked state as part of a group, so that the other buttons in the list
 * are cleared first. The Group extension method wraps a button and its list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class ToggleButtonGroup
    {
        public List<ToggleButton> Group { get; set; }
        public ToggleButton ToggleButton { get; set; }
        public bool? Checked
        {
            get { return ToggleButton.IsChecked; }

            set
            {
                // The chosen button may also be in Group. Because the clear runs first, that
                // button keeps the new value and every other button ends up false.
                Group.ForEach(tb => tb.IsChecked = false);
                ToggleButton.IsChecked = value;
            }
        }
    }

    public static class ToggleButtonEx
    {
        public static ToggleButtonGroup Group(this ToggleButton tb, List<ToggleButton> group)
        {
            return new ToggleButtonGroup { Group = group, ToggleButton = tb };
        }
    }

    

}
