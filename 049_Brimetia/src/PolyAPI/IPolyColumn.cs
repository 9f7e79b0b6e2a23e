/*
 * Describes one result column by name, type, length and flags; PolyColumnFlags values are bits, so
 * one column can be primary, nullable and updateable at once.
 */
using System;

using Brimetia.Polyhedra;

namespace Brimetia.PolyAPI
{
    public interface IPolyColumn
    {
        string Name { get; set; }
        PolyDbType Type { get; set; }
        PolyColumnFlags Flags { get; set; }
        int Length { get; set; }
    }

    [Flags]
    public enum PolyColumnFlags
    {
        Primary = 0x01,
        Nullable = 0x02,
        Updateable = 0x04
    }
}
