using System;
using System.Threading;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.UserControls;
using Tests.Stubs;
using Xunit;

namespace Tests.UserControls
{
    /// <summary>
    /// What 043's analyzer pages show and change, on an analyzer read from the database stand-in:
    /// the external result page's choices of one item (its view model runs without WPF) saved
    /// with the analyzer, the system info's flash status reset.
    /// </summary>
    public class AnalyzerPagesTests : IDisposable
    {
        private readonly RtrdbStandIn _standIn = new RtrdbStandIn();

        public void Dispose()
        {
            _standIn.Dispose();
        }

        [Fact]
        public void ExternalResultTakesTheFirstStreamAndResultOfTheChosenApplication()
        {
            GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");
            analyzer.BeginEdit();
            GcExternalResult result = analyzer.ExternalResultList.AddItem();
            var vm = new ExternalResultVM { Model = result };

            vm.ResultApplication = "1";
            Assert.Equal(1, result.ResultStream);
            Assert.Equal(new int?[] { 1, 2 }, vm.TargetReferenceIds);
            Assert.Equal(1, result.ResultReference);
            Assert.True(result.IsValid);

            vm.ResultApplication = "";
            Assert.Null(result.ResultStream);
            Assert.Null(result.ResultReference);

            vm.ResultApplication = "1";
            analyzer = analyzer.SaveEx();
            using (RtrdbConnection connection = _standIn.Connect())
            {
                Assert.Equal(2L, Convert.ToInt64(connection.ExecuteScalar("select count(*) from extresult where resapp = 1 and resstrm = 1 and resref = 1")));
            }
        }

        [Fact]
        public void FlashResetOfTheSystemInfoClearsTheAnalyzersFlashStatus()
        {
            // The system state is a live query: its changes are posted to this thread's context.
            SynchronizationContext.SetSynchronizationContext(new PumpContext());
            try
            {
                using (RtrdbConnection connection = _standIn.Connect())
                {
                    Assert.True(connection.ExecuteNonQuery("update system_info set flash_status = 1 where id = 1"));
                    GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");

                    // As SystemInfoUserControl's reset command does.
                    analyzer.SystemSettings.FlashStatusReset(analyzer, FlashStatusType.UnknownOrComplete);

                    Assert.Equal(0L, Convert.ToInt64(connection.ExecuteScalar("select flash_status from system_info where id = 1")));
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(null);
            }
        }
    }
}
