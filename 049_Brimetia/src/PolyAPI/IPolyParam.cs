/*
 * One statement parameter; QueryMsg.AddParams sends Value only for non-output parameters and Name
 * only when non-null.
 */
using System;

using Brimetia.Polyhedra;

namespace Brimetia.PolyAPI
{
    public interface IPolyParam
    {
        string Name { get; set; }
        PolyDbType Type { get; set; }
        object Value { get; set; }
        int Length { get; set; }

        bool OutputColumn { get; }
    }
}
