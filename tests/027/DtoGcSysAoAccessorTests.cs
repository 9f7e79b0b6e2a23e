using System;
using System.Linq;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;
using Tests.Stubs;
using Xunit;

namespace Tests.DataAccess
{
    /// <summary>
    /// 027's analog output accessor of the data access assembly, against the database stand-in,
    /// whose sys_ao holds channel 11-1-1-2-1 at half of full scale.
    /// </summary>
    public class DtoGcSysAoAccessorTests : IDisposable
    {
        private readonly RtrdbStandIn _standIn = new RtrdbStandIn();

        public void Dispose()
        {
            _standIn.Dispose();
        }

        private static IDtoGcSysAoAccessor Accessor(RtrdbConnection connection)
        {
            var accessor = (IDtoGcSysAoAccessor)Lookup.CreateObject(typeof(IDtoGcSysAoAccessor), "GcDA.Maxum.5.2.dll");
            accessor.SetConnection(connection);
            return accessor;
        }

        [Fact]
        public void AnalogOutputsAreListedWithTheirFractionOfFullScaleOrWithoutOne()
        {
            _standIn.Execute("insert into sys_ao (hrdwr_id, status, type, chanformat, timestamp, datatype) "
                + "values ('11-1-1-2-2', 0, 2, 0, '2024-01-01 08:05:00.000', 1)");
            using (RtrdbConnection connection = _standIn.Connect())
            {
                var outputs = Accessor(connection).QueryList(new DtoGcSysAoCriteria()).ToDictionary(o => o.HardwareId);

                Assert.Equal(0.5, outputs["11-1-1-2-1"].FractionFullScale);
                IDtoGcSysAo empty = outputs["11-1-1-2-2"];
                Assert.Null(empty.FractionFullScale);
                Assert.Equal(new DateTime(2024, 1, 1, 8, 5, 0), empty.Timestamp);
            }
        }

        [Fact]
        public void AnalogOutputIsWrittenWithItsFractionOfFullScaleOrWithoutOne()
        {
            using (RtrdbConnection connection = _standIn.Connect())
            {
                IDtoGcSysAoAccessor accessor = Accessor(connection);
                var output = (DtoGcSysAo)accessor.QueryList(new DtoGcSysAoCriteria()).Single(o => o.HardwareId == "11-1-1-2-1");

                output.FractionFullScale = 0.75;
                Assert.True(accessor.UpdateObject(output));
                Assert.Equal(0.75, Convert.ToDouble(connection.ExecuteScalar("select fracfs_value from sys_ao where hrdwr_id = '11-1-1-2-1'")));

                output.FractionFullScale = null;
                Assert.True(accessor.UpdateObject(output));
                Assert.Equal(DBNull.Value, connection.ExecuteScalar("select fracfs_value from sys_ao where hrdwr_id = '11-1-1-2-1'") ?? DBNull.Value);
            }
        }
    }
}
