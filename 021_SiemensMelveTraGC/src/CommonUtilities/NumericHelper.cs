using System;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public class NumericHelper
    {
        /// <summary>
        /// return next lowest id outside excluded range
        /// </summary>
        /// <param name="iList">input list must not reflect the excluded range!</param>
        /// <param name="minId">minimum return value</param>
        /// <param name="excludedRangeMinId">excluded range min</param>
        /// <param name="excludedRangeMaxId">excluded range max</param>
        public static int GetNextLowestIdOutsideExcludedRange(List<Int32> iList, Int32 minId, Int32 excludedRangeMinId, Int32 excludedRangeMaxId)
        {
            // Sorts the caller's list in place.
            iList.Sort();
            int retval = minId;
            int offset = 0;

            // Walks upward from minId while the sorted values are consecutive. Duplicates end the
            // run early.
            for (int i = offset; i < iList.Count; i++)
            {
                if (iList[i] != retval)
                {
                    break;
                }
                retval++;
                offset = i;
            }
            offset++;
            if (retval >= excludedRangeMinId && retval <= excludedRangeMaxId)
            {
                // If the gap found lies in the excluded range, the search restarts just above it.
                // Example: ids 1..5, min 1, range 6..9 gives 10.
                retval = excludedRangeMaxId + 1;
                for (int i = offset; i < iList.Count; i++)
                {
                    if (iList[i] > excludedRangeMaxId)
                    {
                        if (iList[i] != retval)
                        {
                            break;
                        }
                        retval++;
                    }
                    offset = i;
                }
            }
            return retval;
        }

        /// <summary>
        /// Returns the first gap at or above minId, or -1 when that gap exceeds maxId. Example: ids
        /// 1,2,3, min 1, max 3 gives -1.
        /// </summary>
        public static int GetNextLowestIdInsideRange(List<Int32> iList, Int32 minId, Int32 maxId)
        {
            Int32 retval = -1;

            iList.Sort();
            int nextMin = minId;
            foreach (int item in iList)
            {
                if (item != nextMin)
                {
                    break;
                }
                nextMin++;
            }
            if (nextMin > maxId)
            {
                nextMin = retval;
            }

            return nextMin;
        }
    }
}
