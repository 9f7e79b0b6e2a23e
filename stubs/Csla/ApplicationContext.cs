// Replacement for the CSLA .NET 3.x framework (not served here): the user the business objects
// authorize against.
using System.Security.Principal;
using System.Threading;

namespace Csla
{
    public static class ApplicationContext
    {
        /// <summary>The current user: the principal of the calling thread.</summary>
        public static IPrincipal User
        {
            get { return Thread.CurrentPrincipal; }
            set { Thread.CurrentPrincipal = value; }
        }
    }
}
