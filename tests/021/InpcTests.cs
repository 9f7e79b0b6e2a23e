using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;
using Xunit;

namespace Tests.CommonUtilities
{
    public class InpcTests
    {
        [Fact]
        public void SetterRaisesOnlyWhenTheValueChanges()
        {
            var executables = new ExternalExecutables();
            var raised = new List<string>();
            executables.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            executables.ExternalHmiPath = "/opt/gc/HMI/WorkstationHMI.exe";
            executables.ExternalHmiPath = "/opt/gc/HMI/WorkstationHMI.exe";
            executables.ExternalHmiPath = null;

            Assert.Equal(new[] { "ExternalHmiPath", "ExternalHmiPath" }, raised);
            Assert.Null(executables.ExternalHmiPath);
        }
    }
}
