#region Usings

using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Siemens.MelveTra.GC.DbAccess;
using Bestcode.MathParser;
using System.Globalization;
#endregion


namespace Siemens.Analyzer.Formula
{
    /// <summary>
    /// Formula function Remote.Program, which writes three values into one analyzer row.
    /// </summary>
    class RemPgmFn : IFunction
    {
        public System.IConvertible Run(Bestcode.MathParser.IParameter[] p)
        {
            // All four arguments are required. No value is taken from the current application or
            // stream.
            int appCont=0, streamCont=0, progId=0, rem=0;
            string _sql;
            

            //	Remote.Program(AppCont, StreamCont, ProgramId, rem)
	        
            if (p.Length == 4)
            {
                appCont = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
	            streamCont = p[1].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
	            progId = p[2].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
	            rem = p[3].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else
                throw (new Exception("RemPgmFn requires 4 parameters."));

	        // The values are stored in order: the second argument into hae_app, the third into
	        // hae_strm, the fourth into hae_evt. The first argument selects the analyzer through
	        // anlz_id. For example, (2, 5, 3, 1) sets hae_app=5, hae_strm=3 and hae_evt=1 where
	        // anlz_id=2.
	        _sql = "update analyzer set hae_app = " + streamCont.ToString() + ",hae_strm = " + progId.ToString() + ",hae_evt=" + rem.ToString() + " where anlz_id = " + appCont.ToString();
            
	        // The values are written without first checking that the analyzer row exists. A
	        // missing anlz_id simply updates no rows.
	        Formula._dbconnection.ExecuteNonQuery(_sql);

              
	        return 1.0;
        }



        /// <summary>
        /// \brief
        ///   Getter method for the number of parameters of the function.
        /// </summary>
        /// <returns> The number of parameters of the function. </returns>
        public int  GetNumberOfParams()
        {
 	        // -1 marks a variable argument count. The exact count of 4 is enforced in Run.
 	        return (-1);
        }
    }


    /// <summary>
    /// Implementation of the function _RUN_
    /// </summary>
    class RunFn : IFunction
    {

        /// <summary>
        /// \brief
        ///   Runs the function.
        /// </summary>
        /// <param name="p">
        ///   0-1 parameters.
        /// </param>
        /// <returns>
        ///   The numerical value of the function.
        /// </returns>
        /// <remarks>
        ///   0 - 1 Parameter:
        ///   
        ///   0 - The application to be set to fulfilled mode.
        /// </remarks>
        public System.IConvertible Run(Bestcode.MathParser.IParameter[] p)
        {

            // With no argument, the application currently being evaluated is used.
            int app = Formula._currentApplication;;
            string _sql;
           

            if (p.Length == 1)
            {
                app = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else if (p.Length > 1)
            {
                throw (new Exception("RunFn requires 0-1 parameters"));	
            }


            // check application

            DataRow[] appRow = Formula._AppTable.Select("application_id = " + app);

            // Exactly one matching application row is required. Zero matches, or duplicate
            // matches, raise an error before any write happens.
            if (appRow.Length != 1)
                throw (new Exception("RunFn: no application " + app));


            // Mode value 7 is the one this function writes. HoldFn writes 0 to the same column.
            _sql = "update application set mode = 7 where application_id = " + app;

            Formula._dbconnection.ExecuteNonQuery(_sql);

            return 1.0;
        }
        


        /// <summary>
        /// \brief
        ///   Getter method for the number of parameters of the function.
        /// </summary>
        /// <returns>
        ///   The number of parameters of the function.
        /// </returns>
        public int  GetNumberOfParams()
        {
 	        return (-1);
        }
    }


    /// <summary>
    /// Implementation of the function _HOLD_
    /// </summary>
    class HoldFn : IFunction
    {

        /// <summary>
        /// \brief
        ///   Runs the function.
        /// </summary>
        /// <param name="p">
        ///   0-1 parameters.
        /// </param>
        /// <returns>
        ///   The numerical value of the function.
        /// </returns>
        /// <remarks>
        ///   0 - 1 Parameter:
        ///   
        ///   0 - The application to be set to hold mode.
        /// </remarks>
        public System.IConvertible Run(Bestcode.MathParser.IParameter[] p)
        {

            // With no argument, the application currently being evaluated is used.
            int app = Formula._currentApplication;;
            string _sql;
           

            if (p.Length == 1)
            {
                app = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else if (p.Length > 1)
            {
                throw (new Exception("HoldFn requires 0-1 parameters"));	
            }


            // check application

            DataRow[] appRow = Formula._AppTable.Select("application_id = " + app);

            // Exactly one matching application row is required. Otherwise an error is raised
            // before the database is changed.
            if (appRow.Length != 1)
                throw (new Exception("HoldFn: no application " + app));


            // Mode value 0 is the one this function writes. RunFn writes 7 to the same column.
            _sql = "update application set mode = 0 where application_id = " + app;

            Formula._dbconnection.ExecuteNonQuery(_sql);

            return 1.0;
        }
        


        /// <summary>
        /// \brief
        ///   Getter method for the number of parameters of the function.
        /// </summary>
        /// <returns>
        ///   The number of parameters of the function.
        /// </returns>
        public int  GetNumberOfParams()
        {
 	        return (-1);
        }
    }


    /// <summary>
    /// Implementation of the function _INSERVICE_
    /// </summary>
    class InserviceFn : IFunction
    {

        /// <summary>
        /// \brief
        ///   Runs the function.
        /// </summary>
        /// <param name="p">
        ///   0-1 parameters.
        /// </param>
        /// <returns>
        ///   The numerical value of the function.
        /// </returns>
        /// <remarks>
        ///   0 - 1 Parameter:
        ///   
        ///   0 - The application to be set to in service mode.
        /// </remarks>
        public System.IConvertible Run(Bestcode.MathParser.IParameter[] p)
        {

            // With no argument, the application currently being evaluated is used.
            int app = Formula._currentApplication;;
            string _sql;
           

            if (p.Length == 1)
            {
                app = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else if (p.Length > 1)
            {
                throw (new Exception("InserviceFn requires 0-1 parameters"));	
            }


            // check application

            DataRow[] appRow = Formula._AppTable.Select("application_id = " + app);

            // Exactly one matching application row is required before the inservice flag is
            // changed.
            if (appRow.Length != 1)
                throw (new Exception("InserviceFn: no application " + app));


            // This sets only the inservice flag. The mode column written by RunFn and HoldFn is
            // left unchanged.
            _sql = "update application set inservice = true where application_id = " + app;

            Formula._dbconnection.ExecuteNonQuery(_sql);

            return 1.0;
        }
        


        /// <summary>
        /// \brief
        ///   Getter method for the number of parameters of the function.
        /// </summary>
        /// <returns>
        ///   The number of parameters of the function.
        /// </returns>
        public int  GetNumberOfParams()
        {
 	        return (-1);
        }
    }


    /// <summary>
    /// Implementation of the function _OUTSERVICE_
    /// </summary>
    class OutserviceFn : IFunction
    {

        /// <summary>
        /// \brief
        ///   Runs the function.
        /// </summary>
        /// <param name="p">
        ///   0-1 parameters.
        /// </param>
        /// <returns>
        ///   The numerical value of the function.
        /// </returns>
        /// <remarks>
        ///   0 - 1 Parameter:
        ///   
        ///   0 - The application to be set to out of service mode.
        /// </remarks>
        public System.IConvertible Run(Bestcode.MathParser.IParameter[] p)
        {

            // With no argument, the application currently being evaluated is used.
            int app = Formula._currentApplication;;
            string _sql;
           

            if (p.Length == 1)
            {
                app = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else if (p.Length > 1)
            {
                throw (new Exception("OutserviceFn requires 0-1 parameters"));	
            }


            // check application

            DataRow[] appRow = Formula._AppTable.Select("application_id = " + app);

            // Exactly one matching application row is required before the inservice flag is
            // cleared.
            if (appRow.Length != 1)
                throw (new Exception("OutserviceFn: no application " + app));


            // This is the counterpart of InserviceFn. It only clears the flag and leaves mode
            // untouched.
            _sql = "update application set inservice = false where application_id = " + app;

            Formula._dbconnection.ExecuteNonQuery(_sql);

            return 1.0;
        }
        


        /// <summary>
        /// \brief
        ///   Getter method for the number of parameters of the function.
        /// </summary>
        /// <returns>
        ///   The number of parameters of the function.
        /// </returns>
        public int  GetNumberOfParams()
        {
 	        return (-1);
        }
    }


    /// <summary>
    /// Implementation of the function _LIMIT_
    /// </summary>
    class LimitFn : IFunction
    {

        /// <summary>
        /// \brief
        ///   Runs the function.
        /// </summary>
        /// <param name="p">
        ///   1-2 parameters.
        /// </param>
        /// <returns>
        ///   The numerical value of the function.
        /// </returns>
        /// <remarks>
        ///   1 - 2 Parameter:
        ///   
        ///   0 - The application of the limit - Optional
        ///   1 - The limit reference
        /// </remarks>
        public System.IConvertible Run(Bestcode.MathParser.IParameter[] p)
        {

            // With one argument, the limit is taken from the current application. With two, the
            // first argument names the application that owns the limit.
            int app = Formula._currentApplication; ;
            int _ref = 0;
            string _sql, _oldApp, _oldRef;

            if (p.Length == 2)
            {
                app = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                _ref = p[1].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else if (p.Length == 1)
            {
                _ref = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else
            {
                throw (new Exception("LimitFn requires 1 - 2 parameters."));
            }


            // The current row's limit settings are saved first, so the temporary limit below is
            // used only for this one check.
            _oldApp = Formula._currentRow["limitapp"].ToString();
            _oldRef = Formula._currentRow["limitref"].ToString();

            // The limit fields are set on the current result row before the checklimit message is
            // sent, so the check runs against the requested application and reference.
            Formula._currentRow["limitapp"] = app;
            Formula._currentRow["limitref"] = _ref;


            // The result is always addressed by the current application, stream and result_index.
            // The app argument selects only which limit applies, not which result is checked.
            _sql = "send 'checklimit' to result where application_id =" + Formula._currentApplication.ToString() + " and stream_id = " + Formula._currentStream + " and result_index = " + Formula._currentRow["result_index"].ToString();

            Formula._dbconnection.ExecuteNonQuery(_sql);

            // An empty saved value means the row had no limit before. In that case the database
            // columns are reset to null instead of restoring a number.
            if (_oldApp != "")
            {
                // A non-empty saved limitapp is parsed back as an integer. limitref is parsed
                // alongside it, so both fields must have held numbers together.
                Formula._currentRow["limitapp"] = int.Parse(_oldApp);
                Formula._currentRow["limitref"] = int.Parse(_oldRef);
            }
            else
            {
                _sql = "Update result set limitapp=null,limitref=null where application_id =" + Formula._currentApplication.ToString() + " and stream_id = " + Formula._currentStream + " and result_index = " + Formula._currentRow["result_index"].ToString();
                Formula._dbconnection.ExecuteNonQuery(_sql);
                Formula._currentRow["limitapp"] = DBNull.Value;
                Formula._currentRow["limitref"] = DBNull.Value;
            }

            return 1.0;
        }



        /// <summary>
        /// \brief
        ///   Getter method for the number of parameters of the function.
        /// </summary>
        /// <returns>
        ///   The number of parameters of the function.
        /// </returns>
        public int GetNumberOfParams()
        {
            return (-1);
        }
    }


    /// <summary>
    /// Implementation of the function _AO_
    /// </summary>
    class AOFn : IFunction
    {

        /// <summary>
        /// \brief
        ///   Runs the function.
        /// </summary>
        /// <param name="p">
        ///   1-3 parameters.
        /// </param>
        /// <returns>
        ///   The numerical value of the function.
        /// </returns>
        /// <remarks>
        ///   1 - 3 Parameter:
        ///   
        ///   0 - Application to set
        ///   1 - AO ID
        ///   2 - Value
        /// </remarks>
        public System.IConvertible Run(Bestcode.MathParser.IParameter[] p)
        {
            // With one argument, the current application is used. With one or two arguments, the
            // value comes from the current row's buffered_value.
            int app = Formula._currentApplication;
            int ao_id = 0;
            string _sql, val = string.Empty;
            SqlSelectBuilder _sqlSpec;

            if (p.Length == 3)
            {
                app = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                ao_id = p[1].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                // The value is formatted through FormatNumber, so it is written into the SQL text
                // as an invariant-culture number.
                val = FormatNumber(p[2].GetValue());
            }
            else if (p.Length == 2)
            {
                app = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                ao_id = p[1].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                val = FormatNumber(Formula._currentRow["buffered_value"]);
            }
            else if (p.Length == 1)
            {
                ao_id = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                val = FormatNumber(Formula._currentRow["buffered_value"]);
            }
            else
                throw (new Exception("AOFn requires 1 - 3 parameters."));


            // The appao table is created once, on first use, and cached on Formula for later
            // calls.
            if (Formula._tblAppao == null)
            {
                _sqlSpec = new SqlSelectBuilder("appao");

                _sqlSpec.AddSelectField("application_id");
                _sqlSpec.AddSelectField("id");
                _sqlSpec.AddSelectField("value");

                Formula._tblAppao = Formula._dbconnection.CreateActiveTable(_sqlSpec);
            }
   
            
            DataRow[] rows = Formula._tblAppao.Select("application_id = " + app + " and id =" + ao_id);
            
            // Exactly one AO row must match. Zero or duplicate matches fall through to the error
            // below, and nothing is written.
            if (rows.Length == 1)
            {

                _sql = "update appao set value = " + val + " where application_id = " + app.ToString() + " and id = " + ao_id.ToString();

                Formula._dbconnection.ExecuteNonQuery(_sql);

                return 1.0;
            }

            throw(new Exception("AOFn: no AO " + ao_id));
        }

        private static string FormatNumber(object value)
        {
            // The "R" round-trip format keeps every significant digit, and the invariant culture
            // keeps '.' as the decimal point. For example, 0.1 is written as "0.1", never "0,1". A
            // value that cannot be converted to a double throws here.
            return Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture);
        }
        


        /// <summary>
        /// \brief
        ///   Getter method for the number of parameters of the function.
        /// </summary>
        /// <returns>
        ///   The number of parameters of the function.
        /// </returns>
        public int  GetNumberOfParams()
        {
 	        return (-1);
        }
    }


    /// <summary>
    /// Implementation of the function _DO_
    /// </summary>
    class DOFn : IFunction
    {

        /// <summary>
        /// \brief
        ///   Runs the function.
        /// </summary>
        /// <param name="p">
        ///   2-3 parameters.
        /// </param>
        /// <returns>
        ///   The numerical value of the function.
        /// </returns>
        /// <remarks>
        ///   2 - 3 Parameter:
        ///   
        ///   0 - Application to set - Optional
        ///   1 - DO ID
        ///   2 - Value
        /// </remarks>
        public System.IConvertible Run(Bestcode.MathParser.IParameter[] p)
        {
            // With two arguments, the current application is used. Unlike AOFn, the value argument
            // is always required.
            int app = Formula._currentApplication;
            int do_id = 0, val = 0;
            string _sql;
            
            bool myVal = false;


            if (p.Length == 3)
            {
                app = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                do_id = p[1].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                val = p[2].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else if (p.Length == 2)
            {
                do_id = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                val = p[1].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else
                throw (new Exception("DOFn requires 2 - 3 parameters."));


            // The appdo table is created once, on first use, and cached on Formula.
            if (Formula._tblAppdo == null)
            {
                SqlSelectBuilder _sqlSpec = new SqlSelectBuilder("appdo");

                _sqlSpec.AddSelectField("application_id");
                _sqlSpec.AddSelectField("id");
                _sqlSpec.AddSelectField("value");

                Formula._tblAppdo = Formula._dbconnection.CreateActiveTable(_sqlSpec);
            }


            DataRow[] rows = Formula._tblAppdo.Select("application_id = " + app + " and id =" + do_id);

            if (rows.Length == 1)
            {
                // Only 1 switches the output on. Every other integer, including 2 or -1, writes
                // False.
                if (val == 1)
                    myVal = true;

                // bool.ToString gives "True" or "False", and that text is placed directly into the
                // update statement.
                _sql = "update appdo set value = " + myVal.ToString() + " where application_id = " + app.ToString() + " and id = " + do_id.ToString();

                Formula._dbconnection.ExecuteNonQuery(_sql);

                return 1.0;
            }

            throw(new Exception("DOFn: no DO " + do_id));
        }
        

        /// <summary>
        /// \brief
        ///   Getter method for the number of parameters of the function.
        /// </summary>
        /// <returns>
        ///   The number of parameters of the function.
        /// </returns>
        public int  GetNumberOfParams()
        {
 	        return (-1);
        }
    }


    /// <summary>
    /// Implementation of the function ALARM
    /// </summary>
    class AlarmFn : IFunction
    {

        /// <summary>
        /// \brief
        ///   Runs the function.
        /// </summary>
        /// <param name="p">
        ///   2-4 parameters.
        /// </param>
        /// <returns>
        ///   The numerical value of the function.
        /// </returns>
        /// <remarks>
        ///   2 - 4 Parameter:
        ///   Alarm(AppCont, StreamCont, AlarmCode, Param).
        /// </remarks>
        public System.IConvertible Run(Bestcode.MathParser.IParameter[] p)
        {
            // Omitted arguments fall back in order: with three arguments the stream is current,
            // and with two both application and stream are current.
            int appcont = Formula._currentApplication;
            int streamcont = Formula._currentStream;
            int alarm = 0;
            string val="";

            string _sql;

            if (p.Length == 4)
            {
                appcont = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                streamcont = p[1].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                alarm = p[2].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                // The parameter is kept as text, not converted to a number, so any value is logged
                // as it prints.
                val = p[3].GetValue().ToString();
            }
            else if (p.Length == 3)
            {
                appcont = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                alarm = p[1].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                val = p[2].GetValue().ToString();
            }
            else if (p.Length == 2)
            {
                alarm = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                val = p[1].GetValue().ToString();
            }
            else
                throw (new Exception("AlarmFn requires 2 - 4 parameters."));


	        // Single quotes in the parameter are doubled so the text stays inside its SQL string
	        // literal. The post time and cycle time are fixed values in this statement.
	        _sql = "insert into alarm_log (post_time,alarm_code,appcontext,streamcontext,cycle_time,param3) values('01-JAN-2001 00:00:00.0', " + alarm.ToString() + "," + appcont.ToString() + "," + streamcont.ToString() + ",0,'" + val.Replace("'", "''") + "')";

	        Formula._dbconnection.ExecuteNonQuery(_sql);

	        return 1.0;
        }
        


        /// <summary>
        /// \brief
        ///   Getter method for the number of parameters of the function.
        /// </summary>
        /// <returns>
        ///   The number of parameters of the function.
        /// </returns>
        public int  GetNumberOfParams()
        {
 	        return (-1);
        }
    }


    /// <summary>
    /// Implementation of the function _CSq_
    /// </summary>
    class ChangeSequenceFn : IFunction
    {

        /// <summary>
        /// \brief
        ///   Runs the function.
        /// </summary>
        /// <param name="p">
        ///   1-2 parameters.
        /// </param>
        /// <returns>
        ///   The numerical value of the function.
        /// </returns>
        /// <remarks>
        ///   1 - 2 Parameter:
        ///   CSQ(AppCont, Seq).
        /// </remarks>
        public System.IConvertible Run(Bestcode.MathParser.IParameter[] p)
        {
            // With one argument, the sequence applies to the current application.
            int app = Formula._currentApplication;
            int seq = 0;
            string _sql;
            

            if (p.Length == 2)
            {
                app = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
                seq = p[1].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else if (p.Length == 1)
            {
                seq = p[0].GetValue().ToInt32(System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else
                throw (new Exception("ChangeSequenceFn requires 1 - 2 parameters."));


            // check application

            DataRow[] appRow = Formula._AppTable.Select("application_id = " + app);

            // Exactly one matching application row is required before the sequence is changed.
            if (appRow.Length != 1)
                throw (new Exception("ChangeSequenceFn: no application " + app));
            

            // active_app is set to the same application the row is selected by, together with the
            // new sequence.
            _sql = "update application set active_app=" + app + ", active_sequence = " + seq + " where application_id = " + app;

            Formula._dbconnection.ExecuteNonQuery(_sql);

           
            return 1.0;
        }
        


        /// <summary>
        /// \brief
        ///   Getter method for the number of parameters of the function.
        /// </summary>
        /// <returns>
        ///   The number of parameters of the function.
        /// </returns>
        public int  GetNumberOfParams()
        {
 	        return (-1);
        }
    }
}
