using System;


namespace Siemens.MelveTra.GC.CommonUtilities {
    public static class DateTimeHelper {

    	/// <summary>
		/// This function removes the milliseconds from a time. It 
		/// rounds the time if the milliseconds is more than the max
		/// value of a half seconds.
		/// </summary>
		public static TimeSpan RoundMilliseconds(this TimeSpan down_date_delta )
		{
			// Ticks modulo TicksPerSecond keeps the sign of the span, so a negative span gives a
			// negative sub-second part and Remaining exceeds one second.
			Int64 MillisecondsOnly = down_date_delta.Ticks%TimeSpan.TicksPerSecond;
			Int64 Remaining = TimeSpan.TicksPerSecond - MillisecondsOnly;

			// Exactly half a second rounds up. Example: 1.5 s gives 5,000,000 ticks each way, so
			// the else branch returns 2 s.
			if( Math.Abs(MillisecondsOnly) < Math.Abs(Remaining) )
			{
				down_date_delta = new TimeSpan(down_date_delta.Ticks - MillisecondsOnly);
			}
			else
			{
				down_date_delta = new TimeSpan(down_date_delta.Ticks + Remaining );
			}

			return down_date_delta;
		}

        /// <summary>
        /// Returns the duration without its sign, e.g. -3 s becomes 3 s.
        /// </summary>
        public static TimeSpan Abs(this TimeSpan timespan) {
            return new TimeSpan(Math.Abs(timespan.Ticks));
        }
	}


}
