using System;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public static class Constants
    {
        /// <summary>
        /// Sentinel values for retention time: RT_NONE marks "no time" and RT_MAX acts as an upper
        /// bound, both far outside any real retention time.
        /// </summary>
        public static readonly Double RT_NONE = -1.0e12;
        public static readonly Double RT_MAX = 1.0e12;

    //
    //  Reformulated error codes
    //
	    //  no error
        public static readonly int RFCERR_NONE = 0;
	    //  heptane wasn't found in data
	    public static readonly int RFCERR_NOHEPTANE = 1;
	    //  reference component has zero area
	    public static readonly int RFCERR_REFNOAREA = 2;
	    //  reference peak has zero mole percent (factors can only be calc before calib)
	    public static readonly int RFCERR_REFNOMOLPC = 3;
	    //  reference component molecular weight not specified
	    public static readonly int RFCERR_REFNOMOLWT = 4;
	    //  reference component density not specified
	    public static readonly int RFCERR_REFNODENS = 5;
	    //  reference component response factor can't be zero
	    public static readonly int RFCERR_REFNORF = 6;
	    //  n-parafins are less than four
	    public static readonly int RFCERR_MINPARAFFIN = 7;
	    //  unable to do linear regression for n-parafin rf
	    public static readonly int RFCERR_LINEARREGR = 8;
	    //  no peaks in peak table
	    public static readonly int RFCERR_NOPEAK = 9;
	    //  component molecular weight not specified
	    public static readonly int RFCERR_PKNOMOLWT = 10;
	    //  component density not specified
	    public static readonly int RFCERR_PKNODENS = 11;
	    //  total component liquid vol pc not 100%
	    public static readonly int RFCERR_LVOLNOT100 = 12;
	    //  peak mole percent property not calculated
	    public static readonly int RFCERR_MOLPCPROP = 13;
	    //  composition incomplete due to failed rf analysis
	    public static readonly int RFCERR_PCINCOMP = 14;

        /// <summary>
        /// Atomic weights of carbon and hydrogen. For example, heptane C7H16 gives 7 * 12.011 + 16
        /// * 1.0079 = 100.2034.
        /// </summary>
        public static readonly Double ATOMIC_WT_C = 12.011;
    	public static readonly Double ATOMIC_WT_H = 1.0079;
    }
}
