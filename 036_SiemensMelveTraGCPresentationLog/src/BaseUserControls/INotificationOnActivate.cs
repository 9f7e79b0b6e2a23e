using System;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// Interface for activate notification
    /// </summary>
    public interface INotificationOnActivate
    {
        /// <summary>
        /// Takes no arguments; implementers read any state they need themselves.
        /// </summary>
        void OnActivate();
    }
}
