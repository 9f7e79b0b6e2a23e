namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Windows.Controls;

    /// <summary>
    /// Text box for a value given in a unit, such as the network settings' monitor interval in
    /// minutes; the unit is named by the label beside it.
    /// </summary>
    public class UnitTextBox : TextBox
    {
    }
}
