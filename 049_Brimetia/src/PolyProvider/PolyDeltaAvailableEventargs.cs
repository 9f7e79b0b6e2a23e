using System;

namespace Brimetia.PolyProvider
{
    /// <summary>
    /// Parameters for PolyDeltaAvailable event
    /// </summary>
    public class PolyDeltaAvailableEventargs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="adapter">Associated PolyDataAdapter</param>
        internal PolyDeltaAvailableEventargs(PolyDataAdapter adapter)
        {
            // Lets a handler shared by several adapters tell which one has deltas waiting.
            m_adapter = adapter;
        }

        /// <summary>
        /// Get the PolyDataAdapter associated with the event
        /// </summary>
        public PolyDataAdapter Adapter
        {
            get { return m_adapter; }
        }

        private PolyDataAdapter m_adapter;
    }
}
