/*
 * Pairs a table name, fixed at construction, with a list of key names that callers fill in. The
 * public field and the ForeignKeys property return the same list instance.
 */
using System;
using System.Collections.Generic;

#pragma warning disable 1591

namespace Siemens.MelveTra.GC.DbAccess
{
	public class ForeignKeyInfo
	{
	  private string _foreignTableName = string.Empty;

    public List<string> _foreignKeys = new List<string>();

    public ForeignKeyInfo(string foreignTableName)
    {
      _foreignTableName = foreignTableName;
    }

    public string ForeignTableName
    {
      get { return _foreignTableName; }
    }

    public List<string> ForeignKeys
    {
      get { return _foreignKeys; }
    }
	}
}
#pragma warning restore 1591
