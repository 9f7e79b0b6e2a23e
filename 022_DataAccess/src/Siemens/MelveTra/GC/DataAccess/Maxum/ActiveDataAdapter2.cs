/*
 * Active-mode data adapter that, after base handling of a delta, posts ApplyDeltas to the
 * synchronization context captured at construction.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using Brimetia.PolyProvider;
    using System.Threading;

    public class ActiveDataAdapter2 : PolyDataAdapter
    {
        /// <summary>
        /// Read once when the adapter is built, so build it on the thread that should apply the
        /// deltas.
        /// </summary>
        private SynchronizationContext ctx = SynchronizationContext.Current;

        public ActiveDataAdapter2()
        {
            QueryMode = PolyQueryMode.Active;
        }

        protected override void OnDeltaAvailable(PolyDeltaAvailableEventargs e)
        {
            base.OnDeltaAvailable(e);

            ctx.Post((arg) => {
                ApplyDeltas();
            }, null);
        }
    }
}
