/*
 * Marker object that Member.Eval returns when a name resolves to nothing.
 */
using System;

namespace Siemens.MelveTra.GC.Reporting
{
    public class Nil
    {
        public Nil()
        {
        }
    }
}
