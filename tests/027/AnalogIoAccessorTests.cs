/*
 * Tests the analog input and output accessors that Lookup loads from GcDA.Maxum.5.2.dll, each
 * bound to a connection of an RtrdbStandIn database. Listing turns each sys_ai or sys_ao row into
 * a DTO; FractionFullScale is null when the row has no fracfs_value. UpdateObject writes either a
 * number or null back to that column. A test adds any extra row before it connects. xUnit makes a
 * new instance for each test, so each test has its own database, released by Dispose.
 */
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
    /// 027's analog input and output accessors of the data access assembly, against the database
    /// stand-in, whose sys_ai holds channel 11-1-1-1-1 at a quarter of full scale and whose sys_ao
    /// holds channel 11-1-1-2-1 at half of full scale.
    /// </summary>
    public class AnalogIoAccessorTests : IDisposable
    {
        /// <summary>
        /// A field initializer, so each test instance opens its own RtrdbStandIn, and Dispose
        /// releases it.
        /// </summary>
        private readonly RtrdbStandIn _standIn = new RtrdbStandIn();

        public void Dispose()
        {
            _standIn.Dispose();
        }

        /// <summary>
        /// Both helpers bind the new accessor to the test's connection before returning it, so
        /// every query and update below goes through that connection.
        /// </summary>
        private static IDtoGcSysAiAccessor AiAccessor(RtrdbConnection connection)
        {
            var accessor = (IDtoGcSysAiAccessor)Lookup.CreateObject(typeof(IDtoGcSysAiAccessor), "GcDA.Maxum.5.2.dll");
            accessor.SetConnection(connection);
            return accessor;
        }

        private static IDtoGcSysAoAccessor AoAccessor(RtrdbConnection connection)
        {
            var accessor = (IDtoGcSysAoAccessor)Lookup.CreateObject(typeof(IDtoGcSysAoAccessor), "GcDA.Maxum.5.2.dll");
            accessor.SetConnection(connection);
            return accessor;
        }

        [Fact]
        public void AnalogInputsAreListedWithTheirFractionOfFullScaleOrWithoutOne()
        {
            // The insert leaves out fracfs_value. FractionFullScale of 11-1-1-1-2 should therefore
            // be null, while its scan, timestamp and type columns check that the other fields are
            // still read.
            _standIn.Execute("insert into sys_ai (hrdwr_id, status, type, chanformat, timestamp, datatype, scanenable, scanrate) "
                + "values ('11-1-1-1-2', 0, 1, 0, '2024-01-01 08:05:00.000', 1, 1, 500)");
            using (RtrdbConnection connection = _standIn.Connect())
            {
                // Keyed by HardwareId so each channel can be looked up by its string; ToDictionary
                // throws if two rows share an id.
                var inputs = AiAccessor(connection).QueryList(new DtoGcSysAiCriteria()).ToDictionary(i => i.HardwareId);

                Assert.Equal(0.25, inputs["11-1-1-1-1"].FractionFullScale);
                IDtoGcSysAi empty = inputs["11-1-1-1-2"];
                Assert.Null(empty.FractionFullScale);
                Assert.Equal(500, empty.Scanrate);
                Assert.Equal(true, empty.Scanenable);
                Assert.Equal(new DateTime(2024, 1, 1, 8, 5, 0), empty.Timestamp);
                // The new row's DataType is checked against the seeded row's, not against a
                // literal.
                Assert.Equal(inputs["11-1-1-1-1"].DataType, empty.DataType);
            }
        }

        [Fact]
        public void AnalogInputIsWrittenWithItsFractionOfFullScaleOrWithoutOne()
        {
            using (RtrdbConnection connection = _standIn.Connect())
            {
                IDtoGcSysAiAccessor accessor = AiAccessor(connection);
                // Cast to the concrete DtoGcSysAi, the type whose FractionFullScale is assigned
                // below.
                var input = (DtoGcSysAi)accessor.QueryList(new DtoGcSysAiCriteria()).Single(i => i.HardwareId == "11-1-1-1-1");

                input.FractionFullScale = 0.75;
                Assert.True(accessor.UpdateObject(input));
                // The column is read straight from sys_ai, not through the accessor, so the check
                // sees what UpdateObject stored and not the DTO's own value.
                Assert.Equal(0.75, Convert.ToDouble(connection.ExecuteScalar("select fracfs_value from sys_ai where hrdwr_id = '11-1-1-1-1'")));

                input.FractionFullScale = null;
                Assert.True(accessor.UpdateObject(input));
                // The ?? turns a null scalar into DBNull.Value, so the check passes whether
                // ExecuteScalar gives null or DBNull for an empty column.
                Assert.Equal(DBNull.Value, connection.ExecuteScalar("select fracfs_value from sys_ai where hrdwr_id = '11-1-1-1-1'") ?? DBNull.Value);
            }
        }

        [Fact]
        public void AnalogOutputsAreListedWithTheirFractionOfFullScaleOrWithoutOne()
        {
            // Unlike the sys_ai row, this insert has no scan columns and no fracfs_value, so only
            // the empty fraction and the timestamp are checked.
            _standIn.Execute("insert into sys_ao (hrdwr_id, status, type, chanformat, timestamp, datatype) "
                + "values ('11-1-1-2-2', 0, 2, 0, '2024-01-01 08:05:00.000', 1)");
            using (RtrdbConnection connection = _standIn.Connect())
            {
                var outputs = AoAccessor(connection).QueryList(new DtoGcSysAoCriteria()).ToDictionary(o => o.HardwareId);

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
                IDtoGcSysAoAccessor accessor = AoAccessor(connection);
                var output = (DtoGcSysAo)accessor.QueryList(new DtoGcSysAoCriteria()).Single(o => o.HardwareId == "11-1-1-2-1");

                // The same round trip as for inputs: first a number, then null, each read back
                // from fracfs_value in sys_ao.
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
