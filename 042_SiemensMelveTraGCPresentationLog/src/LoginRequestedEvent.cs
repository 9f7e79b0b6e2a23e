namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using Microsoft.Practices.Composite.Presentation.Events;

    /// <summary>
    /// Published by <see cref="ContextMediator.Login"/> before it connects to an analyzer; a
    /// subscriber asks for the credentials and sets Cancel when the user declines.
    /// </summary>
    public class LoginRequestedEvent : CompositePresentationEvent<LoginRequestedEventArgument>
    {
    }

    /// <summary>
    /// The analyzer a login is requested for, and whether the login was cancelled.
    /// </summary>
    public class LoginRequestedEventArgument
    {
        public LoginRequestedEventArgument(string ipAddress)
        {
            IpAddress = ipAddress;
        }

        public string IpAddress { get; private set; }

        public bool Cancel { get; set; }
    }
}
