/*
 * Supplies the time handler the rest of the code should use, and falls back to a no-op handler
 * when none has been assigned. DummyTimeHandler returns every time unchanged in both directions,
 * ignores settings updates and has nothing to release, so callers always get a usable handler.
 */
using System;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public class TimeHandlerProvider : ITimeHandlerProvider {
        private ITimeHandler _timeHandler = null;
        /// <summary>
        /// Created once per provider, so repeated reads without a real handler return the same
        /// instance.
        /// </summary>
        private ITimeHandler _dummy = new DummyTimeHandler();

        public ITimeHandler CurrentTimeHandler
        {
            get
            {
                if (_timeHandler == null)
                {
                    return _dummy;
                }
                else
                {
                    return _timeHandler;
                }
            }
            set
            {
                // Assigning null makes the getter return the dummy again.
                _timeHandler = value;
            }
        }
    }

    public class DummyTimeHandler : ITimeHandler, IDisposable
    {
        #region ITimeHandler Members

        public DateTime ConvertToDisplayTime(DateTime dt, TimeHandlerConversionMode mode)
        {
            return dt;
        }

        public DateTime ConvertToInternalTime(DateTime dt, TimeHandlerConversionMode mode)
        {
            return dt;
        }

        public string LocalTimeMode
        {
            get { return "(Dummy)"; }
        }

        public void UpdateTimeHandler(object settings)
        {

        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            
        }

        #endregion
    }
}
