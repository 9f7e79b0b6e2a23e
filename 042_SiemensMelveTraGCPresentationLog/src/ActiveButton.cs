namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Windows.Controls;

    /// <summary>
    /// A button that acts on the first click also inside a grid row that is not yet current (the
    /// grid here passes that click on as it is), with the look of a plain button.
    /// </summary>
    public class ActiveButton : Button
    {
    }
}
