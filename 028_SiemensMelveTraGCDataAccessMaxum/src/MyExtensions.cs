/*
 * Extension helpers for arrays, sequences and data rows: array concatenation, joining values into
 * strings, an integer maximum with a fallback for empty input, and reading primary-key values and
 * column names from a DataRow or from an IBO through its DR row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess{
	public static class MyExtensions{
		/// <summary>
		/// A null value yields 0, and halves round to even, so 2.5 gives 2.
		/// </summary>
		public static int ToInt32(this double? d){return Convert.ToInt32(d);}
		/// <summary>
		/// Builds and returns a new array; the input array is left unchanged.
		/// </summary>
		public static T[] AddRange<T>(this T[] v, IEnumerable<T> vToAdd){
			var l=new List<T>(v);
			l.AddRange(vToAdd);
			return l.ToArray();
		}
		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action){foreach (var x in source) action(x);}

		public static string StrJoin<T>(this IEnumerable<T> v, string sep){var vs= v.Select(x=>x.ToString());return string.Join(sep, vs);}
		public static string StrJoin(this IEnumerable<string> v, string sep){return string.Join(sep, v);}
		public static int Max<T>(this IEnumerable<T> v, Func<T,int> func, int defaultValue){
			// Returns defaultValue on an empty sequence instead of throwing.
			return v.Any() ? v.Max(x=>func(x)) : defaultValue;
		}

		public static object[] PrimKey(this DataRow dr){
			// Values follow the table's PrimaryKey column order; a table without a primary key
			// gives an empty array.
			return dr.Table.PrimaryKey.Select(k=>dr[k.Ordinal]).ToArray();
		}
		public static object[] PrimKey(this IBO ibo){return PrimKey(ibo.DR);}
		public static string[] PrimKeyFields(this IBO ibo){
			return ibo.DR.Table.PrimaryKey.Select(k=>k.ColumnName).ToArray();
		}
		public static string PrimKeyString(this IBO ibo){
			var dr = ibo.DR;
			// Produces text such as "Id=5, Line=2".
			var vs = dr.Table.PrimaryKey.Select(k=> string.Format("{0}={1}", k.ColumnName, dr[k.Ordinal])).ToArray();
			return string.Join(", ", vs);
		}
	}
}
