/*
 * Looks up one numeric peak result for formula evaluation and returns the value of a named column.
 * The row is chosen by application, stream, method, channel and peak index. Application and stream
 * default to the shared current values on Formula. The peak table is loaded from the database on
 * the first call and kept on Formula, so later calls filter the rows fetched at that time.
 */
using System;
using System.Data;
using Bestcode.MathParser;
using Siemens.MelveTra.GC.DbAccess;
using System.Globalization;

namespace Siemens.Analyzer.Formula
{
	class PeakResultFn : IFunction
	{

		public IConvertible Run(IParameter[] p)
		{
			int iApplicationID = Formula._currentApplication;
			int iStreamID = Formula._currentStream;
			int iChannel = 0;
			int iMethod = 0;
			int iIndex = 0;
			string iAttrib = "";
			double result = 0;


			// Argument order depends on the count. With four, the method comes first, then
			// channel, index and column name. Five and six put the stream, or the application then
			// the stream, in front. Example: (1, 3, 4, name) reads method 1, channel 3, peak index
			// 4 in the current application and stream.
			if (p.Length == 4)
			{
				iIndex  	= p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
				iChannel	= p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo); 
				iMethod 	= p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
				iAttrib		= p[3].GetValue().ToString();
			} 
			else if (p.Length == 5)
			{
				iStreamID	= p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo); 
				iMethod 	= p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
				iChannel    = p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
				iIndex  	= p[3].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
				iAttrib		= p[4].GetValue().ToString();
			}
			else if (p.Length == 6)
			{
				iApplicationID  = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
				iStreamID	    = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo); 
				iMethod 	    = p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
				iChannel        = p[3].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
				iIndex  	    = p[4].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
				iAttrib			= p[5].GetValue().ToString();
			}
			else
			{
				throw new Exception("PeakResFn requires 4-6 parameters.");
			}

			// The cached table holds the five key columns plus every name in
			// Formula._PeakResAttributes, and it is not reloaded here once set.
			if (Formula._tblResPeak == null)
			{
				SqlSelectBuilder sql = new SqlSelectBuilder("ezchrom_result_chrompeak");
				sql.AddSelectField("application_id");
				sql.AddSelectField("stream_id");
				sql.AddSelectField("method_id");
				sql.AddSelectField("channel");
				sql.AddSelectField("peak_index");
				foreach(string attr in Formula._PeakResAttributes)
				{
					sql.AddSelectField(attr);
				}
				Formula._tblResPeak = Formula._dbconnection.CreateActiveTable(sql);

			}

			// Only a key column or a configured attribute name can be requested; any other name
			// fails here, before filtering.
			if (!Formula._tblResPeak.Columns.Contains(iAttrib))
			{
				throw new Exception("PeakResFn does not contain column " + iAttrib);
			}
			DataRow[] rows;
			

			// The integer ids are concatenated into a DataTable filter expression that must match
			// all five key columns.
			rows = Formula._tblResPeak.Select("application_id = " + iApplicationID 
				+ " and  stream_id =" + iStreamID 
				+ " and method_id = " + iMethod 
				+ " and channel = " + iChannel 
				+ " and peak_index = " + iIndex );




			// Exactly one row must match; zero rows and several rows both raise the "no Peak
			// Result" error.
			if (rows.Length == 1)
			{
				if (rows[0].IsNull(iAttrib))
				{
					throw new Exception("PeakResFn: null value for peak result" + iIndex);
				}
				// The cell is turned into text and parsed back with double.Parse, which uses the
				// current culture.
				result = double.Parse(rows[0][iAttrib].ToString());
			}
			else
			{
				throw new Exception("PeakResFn: no Peak Result " + iIndex);
			}
			return result;
		}

		/// <summary>
		/// Returns -1 rather than a fixed count, because Run checks the count itself and accepts
		/// four to six.
		/// </summary>
		public int GetNumberOfParams() 
		{
			return -1;
		}
	}
}
