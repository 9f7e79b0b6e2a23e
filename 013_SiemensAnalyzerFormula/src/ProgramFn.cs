/*
 * Parser function that starts a program on a stream: it takes application, stream and program
 * number from one to three arguments, checks that the program and stream exist in tables cached on
 * Formula, then writes the program number into the stream row's runevent column.
 */
using System;
using System.Data;

using Siemens.MelveTra.GC.DbAccess;
using Bestcode.MathParser;

namespace Siemens.Analyzer.Formula
{
    /// <summary>
    /// Implements the parser's IFunction and is registered as "Program" in Formula.CreateFunctions.
    /// </summary>
    class ProgramFn : IFunction
    {

        public System.IConvertible Run(Bestcode.MathParser.IParameter[] p)
        {
            string sql;

            // Without explicit arguments the application and stream of the formula being evaluated
            // are used.
            int app = Formula._currentApplication;
            int strm = Formula._currentStream;
            int rem = 0;

            //default Program,Stream,App
            if (p.Length == 3)
            {
                // Arguments are converted with invariant formatting; three arguments mean
                // application, stream and program.
                app = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                strm = p[1].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                rem = p[2].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else if (p.Length == 2)
            {
                // Two arguments override only the stream and keep the current application.
                strm = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                rem = p[1].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else if (p.Length == 1)
            {
                rem = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else
                throw (new Exception("ProgramFn requires 1 - 3 parameter."));

            // The program table is loaded once and reused by later calls.
            if (Formula._tblProgram == null)
            {
                SqlSelectBuilder _sqlSpec = new SqlSelectBuilder("program");

                _sqlSpec.AddSelectField("appcontext");
                _sqlSpec.AddSelectField("streamcontext");
                _sqlSpec.AddSelectField("id");
                _sqlSpec.AddSelectField("instance");

                Formula._tblProgram = Formula._dbconnection.CreateActiveTable(_sqlSpec);
            }

            // The program must belong to the target application: Program[3] in application 1 needs
            // a row with appcontext 1 and id 3.
            DataRow[] pgmRow = Formula._tblProgram.Select("appcontext = " + app + " and id =" + rem);

            if (pgmRow.Length < 1)
            {
                throw (new Exception("ProgramFn: no Program " + rem));
            }

            // The stream is checked against the stream table Formula loaded at connect time.
            DataRow[] strmRow = Formula._StreamTable.Select("application_id = " + app + " and stream_id =" + strm);

            if (strmRow.Length < 1)
            {
                throw (new Exception("ProgramFn: no Stream " + strm));
            }

            // For application 1, stream 2 and program 3 this reads "update stream set runevent = 3
            // where application_id = 1 and stream_id = 2".
            sql = "update " 
                + "stream"
                + " set " 
                + "runevent" + " = "
                + rem.ToString() 
                + " where " + "application_id" + " = " 
                + app.ToString() 
                + " and " + "stream_id" + " = " 
                + strm.ToString();
            
            Formula._dbconnection.ExecuteNonQuery(sql);

        
            // Returns 1.0 after the write; every failure is thrown instead.
            return 1.0;
        }


        /// <summary>
        /// Returns -1; Run enforces its own range of 1 to 3 arguments.
        /// </summary>
        public int GetNumberOfParams()
        {
            return (-1);
        }
    }

}
