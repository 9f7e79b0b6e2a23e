/*
 * Exposes a WPF FilterEventHandler that a CollectionViewSource can attach to decide which items it
 * shows.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using System;
using System.Windows.Data;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public interface ICollectionViewSourceFilter
    {
        FilterEventHandler FilterEventHandler { get; }
    }
}
