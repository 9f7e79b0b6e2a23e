/*
 * Event payload carrying one IDtoGcSnePic instance, stored unchanged in the public state field.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcSnePicEventArgs : EventArgs
    {
        public IDtoGcSnePic state;

        public DtoGcSnePicEventArgs(IDtoGcSnePic state)
        {
            this.state = state;
        }
    }
}
