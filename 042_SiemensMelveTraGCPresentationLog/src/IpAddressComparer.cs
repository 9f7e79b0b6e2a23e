/*
 * Orders addresses ascending by the unsigned integer IpAddressHelper returns for each, 32-bit for
 * IPAddress and 64-bit for AdhAwareAddress. The non-generic Compare handles only pairs of
 * AdhAwareAddress.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    public class IpAddressComparer: IComparer, IComparer<AdhAwareAddress>, IComparer<IPAddress>
    {
        public int Compare(IPAddress x, IPAddress y)
        {
            uint itemX = IpAddressHelper.ConvertToUInt32(x);
            uint itemY = IpAddressHelper.ConvertToUInt32(y);

            if (itemX == itemY) return 0;
            // Example: if x converts to 1 and y to 2, y is larger, so the result is -1 and x sorts
            // first.
            if (itemY > itemX) return -1; else return 1;
        }

        public int Compare(AdhAwareAddress x, AdhAwareAddress y)
        {
            ulong itemX = IpAddressHelper.ConvertToUInt64(x);
            ulong itemY = IpAddressHelper.ConvertToUInt64(y);

            if (itemX == itemY) return 0;
            if (itemY > itemX) return -1; else return 1;
        }

        public int Compare(object x, object y)
        {
            if (x is AdhAwareAddress && y is AdhAwareAddress)
                return Compare(x as AdhAwareAddress, y as AdhAwareAddress);

            // Any other pair, including mixed types or null, compares as equal.
            return 0;
        }
    }
}
