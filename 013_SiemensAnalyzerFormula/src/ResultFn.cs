/*
 * Reads the buffered value of one row of Formula._tblResults, chosen by application, stream and
 * result index. Application and stream default to Formula's current values.
 */
using System;
using System.Globalization;
using Bestcode.MathParser;



namespace Siemens.Analyzer.Formula
{
	class ResultFn : IFunction
	{

		public IConvertible Run(IParameter[] p)
		{
			int iApplicationID = Formula._currentApplication;
			int iStreamID = Formula._currentStream;
			int iIndex = 0;

			// Arguments drop from the left. Three give application, stream and index, two give
			// stream and index, and one gives only the index, so ResultFn(5) reads index 5 of the
			// current stream.
			if (p.Length == 3)
			{
				iApplicationID  = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
				iStreamID = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo); 
				iIndex = p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
			} 
			else if (p.Length == 2)
			{
				iStreamID = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo); 
				iIndex = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
			}
			else if (p.Length == 1)
			{
				iIndex = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
			}
			else
			{
				throw new Exception("ResultFn requires 1 - 3 parameters.");
			}

			System.Data.DataRow[] rows;
			rows = Formula._tblResults.Select("application_id = " + iApplicationID 
				+ " and  stream_id =" + iStreamID + " and result_index = " + iIndex);

			double result = 0;
			// A missing row, duplicate matches or a null buffered_value each throw instead of
			// returning a number.
			if (rows.Length == 1)
			{
				if (rows[0].IsNull("buffered_value"))
				{
					throw new Exception("RFn: null value for result " + iIndex);
				}
				result = double.Parse(rows[0]["buffered_value"].ToString());
			}
			else
			{
				throw new Exception("RFn: no Result " + iIndex);
			}

			return result;
		}

		/// <summary>
		/// -1 because Run accepts one to three arguments and validates the count itself.
		/// </summary>
		public int GetNumberOfParams() 
		{
			return -1;
		}
	}
}
