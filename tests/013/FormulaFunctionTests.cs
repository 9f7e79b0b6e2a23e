/*
 * Tests the formula editor's R, Hold, Run and Normalize functions through the parser against one
 * RtrdbStandIn server shared by the whole class. The constructor fills the form's static
 * connection, application table and results table, and selects application 1 and stream 1. It then
 * creates each function class by reflection and registers it under the name the formulas use.
 * Because the database is shared, changes such as the application mode carry over from one test to
 * the next, so the Normalize test works on a static copy of the results.
 */
using System;
using System.Data;
using Bestcode.MathParser;
using Siemens.MelveTra.GC.DbAccess;
using Tests.Stubs;
using Xunit;
using FormulaForm = Siemens.Analyzer.Formula.Formula;

namespace Tests.FormulaEditor
{
    /// <summary>
    /// The formula editor's functions, registered with the parser under the form's names, against
    /// the database stand-in (application 1, stream 1: results 1 = 95.125 and 2 = 3.5).
    /// </summary>
    public class FormulaFunctionTests : IClassFixture<RtrdbStandIn>, IDisposable
    {
        private readonly RtrdbConnection _connection;
        private readonly MathParser _parser = new MathParser();

        public FormulaFunctionTests(RtrdbStandIn standIn)
        {
            // IClassFixture gives every test in this class the same server instance.
            _connection = standIn.Connect();

            // What the form holds once connected and an application and stream are chosen.
            FormulaForm._dbconnection = _connection;
            FormulaForm._AppTable = _connection.CreateActiveTable("select application_id,application_name from application order by application_id");
            var results = new SqlSelectBuilder("result");
            foreach (string field in new[] { "application_id", "stream_id", "result_index", "result_name", "buffered_value", "value_units", "formula", "disableformula" })
                results.AddSelectField(field);
            FormulaForm._tblResults = _connection.CreateActiveTable(results);
            FormulaForm._currentApplication = 1;
            FormulaForm._currentStream = 1;

            // HOLD[] works below although the function is registered as Hold, so the parser
            // matches these names without regard to case.
            _parser.CreateFunc("R", Function("ResultFn"));
            _parser.CreateFunc("Hold", Function("HoldFn"));
            _parser.CreateFunc("Run", Function("RunFn"));
        }

        private static IFunction Function(string name)
        {
            // Activator.CreateInstance(Type) needs a public parameterless constructor on each
            // named function class.
            return (IFunction)Activator.CreateInstance(typeof(FormulaForm).Assembly.GetType("Siemens.Analyzer.Formula." + name));
        }

        private double Evaluate(string formula)
        {
            // Setting Expression and then reading Value is what parses and evaluates the formula.
            _parser.Expression = formula;
            return _parser.Value;
        }

        public void Dispose()
        {
            // The static connection is cleared before the connection is closed; the tables set in
            // the constructor stay on the form.
            FormulaForm._dbconnection = null;
            _connection.Close();
        }

        [Fact]
        public void ResultReadsTheBufferedValueOfTheCurrentOrGivenStream()
        {
            // One argument uses the current stream, so R[2] gives result 2 = 3.5. Three arguments
            // also name the application and stream, and since all three are 1 here, the call reads
            // result 1 = 95.125.
            Assert.Equal(3.5, Evaluate("R[2]"));
            Assert.Equal(95.125, Evaluate("R[1,1,1]"));
        }

        [Fact]
        public void AMissingResultIsTheFunctionsOwnErrorNotAParserException()
        {
            // Record.Exception returns what was thrown; the asserts require the function's own
            // message rather than a ParserException.
            Exception missing = Record.Exception(() => Evaluate("R(9)"));
            Assert.IsNotType<ParserException>(missing);
            Assert.Equal("RFn: no Result 9", missing.Message);
        }

        [Fact]
        public void RunAndHoldSetTheModeOfTheApplicationRow()
        {
            // Run and Hold both return 1.0 and write the application's mode, 7 for Run and 0 for
            // Hold.
            Assert.Equal(1.0, Evaluate("Run[1]"));
            Assert.Equal(7, _connection.ExecuteScalar("select mode from application where application_id = 1"));

            Assert.Equal(1.0, Evaluate("HOLD[]"));
            Assert.Equal(0, _connection.ExecuteScalar("select mode from application where application_id = 1"));

            // Assert.Throws needs exactly Exception, not a subclass, when Hold is given an
            // argument.
            Assert.Throws<Exception>(() => Evaluate("Hold[5]"));
        }

        [Fact]
        public void NormalizeCountsAPpmResultAsItsShareInPercent()
        {
            // A copy of the results, so that the normalized values stay out of the database.
            FormulaForm._tblResults = _connection.CreateStaticTable("select application_id, stream_id, result_index, buffered_value, value_units from result");
            DataRow ethane = FormulaForm._tblResults.Select("result_index = 2")[0];
            ethane["value_units"] = "vppm";
            ethane["buffered_value"] = 48750.0;
            _parser.CreateFunc("Normalize", Function("NormFn"));

            // Trace: 48750 vppm is 4.875 %, and added to result 1's 95.125 this makes 100. The
            // "replace" argument writes 4.875 back into the copied row.
            Assert.Equal(100.0, Evaluate("Normalize[1,2,\"replace\"]"), 6);
            Assert.Equal(4.875, (double)ethane["buffered_value"], 6);
        }
    }
}
