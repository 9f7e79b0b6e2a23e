/*
 * Read-only record of an application id, a method id and a calibration level; the constructor sets
 * all three and the private setters keep them fixed.
 */
using System;

namespace Common
{
    public class AnalysisInfo
    {
        public AnalysisInfo(int appId, int metId, int calLevel)
        {
            this.ApplicationId = appId;
            this.MethodId = metId;
            this.CalibrationLevel = calLevel;           
        }

        public int ApplicationId { get; private set; }
        public int MethodId { get; private set; }
        public int CalibrationLevel { get; private set; }
    }
}
