/*
 * Reads the saved value of one row of Formula._tblResults, selected the same way as the buffered
 * lookup. Application and stream fall back to Formula's current values.
 */
using System;
using System.Globalization;
using Bestcode.MathParser;


namespace Siemens.Analyzer.Formula
{
	class SavedResultFn : IFunction
	{

		public IConvertible Run(IParameter[] p)
		{
			int iApplicationID = Formula._currentApplication;
			int iStreamID = Formula._currentStream;
			int iIndex = 0;
			double result = 0;

			// Leading arguments are optional. (2, 7) reads result index 7 of stream 2 in the
			// current application, and three arguments also set the application.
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
				throw new Exception("SRFn requires 1 - 3 parameters.");
			}



			System.Data.DataRow[] rows;
			rows = Formula._tblResults.Select("application_id = " + iApplicationID 
				+ " and  stream_id =" + iStreamID + " and result_index = " + iIndex);

			
			// The lookup succeeds only for a single matching row with a non-null saved_value;
			// every other case throws.
			if (rows.Length == 1)
			{
				if (rows[0].IsNull("saved_value"))
				{
					throw new Exception("SRFn: null value for result " + iIndex);
				}
				result = double.Parse(rows[0]["saved_value"].ToString());
			}
			else
			{
				throw new Exception("SRFn: no Result " + iIndex);
			}

			return result;
		}

		/// <summary>
		/// Variable arity is reported as -1, and Run enforces one to three arguments.
		/// </summary>
		public int GetNumberOfParams() 
		{
			return -1;
		}
	}
}
