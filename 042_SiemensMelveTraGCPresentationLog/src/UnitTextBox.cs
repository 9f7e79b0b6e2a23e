namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Windows.Controls;

    /// <summary>
    /// Text box for a value in a fixed unit (the unit stands in the caption beside it).
    /// </summary>
    public class UnitTextBox : TextBox
    {
    }
}
