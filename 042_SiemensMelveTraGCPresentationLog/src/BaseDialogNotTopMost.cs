namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// A dialog like <see cref="BaseDialog"/> that is not made topmost when it is shown: it keeps
    /// the Topmost value it has (false unless the caller sets it).
    /// </summary>
    public class BaseDialogNotTopMost : BaseDialog
    {
        protected override bool ShowTopmost
        {
            get { return false; }
        }
    }
}
