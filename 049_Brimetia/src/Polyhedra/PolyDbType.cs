/*
 * Type codes that message builders cast to bytes for value type fields.
 */
using System;

namespace Brimetia.Polyhedra
{
    public enum PolyDbType
    {
        Null = 0,
        Integer = 1,
        Char = 2,
        Float = 3,
        Boolean = 6,
        Binary = 7,
        DateTime = 8,
    }
}
