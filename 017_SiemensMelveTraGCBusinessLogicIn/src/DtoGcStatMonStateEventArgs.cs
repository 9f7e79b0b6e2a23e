using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Event arguments to deliver the Statmon state for opc and remote
    /// </summary>
    public class DtoGcStatMonStateEventArgs : EventArgs
    {
        /// <summary>
        /// The state delivered to subscribers. It may be read after the event is raised.
        /// </summary>
        public IDtoGcStatMonState state;
        public DtoGcStatMonStateEventArgs(IDtoGcStatMonState state)
        {
            this.state = state;
        }
    }
}
