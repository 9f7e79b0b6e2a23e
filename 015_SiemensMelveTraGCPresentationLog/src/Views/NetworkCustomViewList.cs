/*
 * Wraps one list of NetworkCustomView items, which callers fill and read in place.
 */
using System;
using System.Collections.Generic;
namespace Siemens.MelveTra.GC.PresentationLogic.Views
{
    public class NetworkCustomViewList
    {
        public List<NetworkCustomView> Items
        {
            get
            {
                return _items;
            }
        }
        /// <summary>
        /// Assigned once at construction, so Items never returns null; the getter hands out this
        /// same instance.
        /// </summary>
        List<NetworkCustomView> _items = new List<NetworkCustomView>();
    }

}
