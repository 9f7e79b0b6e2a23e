/*
 * Event payload carrying one sequence entry state; the public field holds exactly the reference
 * the constructor received, unchanged.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcSequenceEntryStateEventArgs : EventArgs
    {
        public IDtoGcSequenceEntryState state;

        public DtoGcSequenceEntryStateEventArgs(IDtoGcSequenceEntryState state)
        {
            this.state = state;
        }
    }
}
