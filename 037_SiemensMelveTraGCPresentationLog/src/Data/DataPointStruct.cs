/*
 * Stores one two-dimensional point as single-precision X and Y values, copied by value on
 * assignment.
 */
using System;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart.Data
{
    public struct DataPointStruct
    {
        public float X;
        public float Y;

        public DataPointStruct(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }
    }
}
