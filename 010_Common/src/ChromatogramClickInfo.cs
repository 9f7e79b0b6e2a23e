/*
 * Read-only record of an application id, a detector id and an X/Y point on a plot, all four set
 * once by the constructor.
 */
using System;

namespace Common
{
    public class ChromatogramClickInfo
    {
        public ChromatogramClickInfo(int appId, int detId, double x, double y)
        {
            this.ApplicationId = appId;
            this.DetectorId = detId;
            this.X = x;
            this.Y = y;
        }

        public int ApplicationId { get; private set; }
        public int DetectorId { get; private set; }
        public double X { get; private set; }
        public double Y { get; private set; }
    }
}
