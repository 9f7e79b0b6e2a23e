/*
 * Contract for disposable objects that carry a NeedRefresh flag, which callers can read and set,
 * and expose an Activate method.
 */
using System;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public interface IRefreshOnActivate : IDisposable
    {
        bool NeedRefresh { get; set; }
        void Activate();

    }
}
