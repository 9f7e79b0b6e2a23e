using System;
using System.Collections.Generic;

#pragma warning disable 1591

namespace Siemens.MelveTra.GC.DbAccess
{
  /// <summary>
  /// Schema of one table as read from the database's attributes, tables, indexes and indexattrs
  /// tables: its own attributes (inherited ones stay with the parent table), primary keys and
  /// foreign relationships.
  /// </summary>
  public class TableInfo
  {
    private int _depth;
    private string _parentTable = string.Empty;
    private bool _persistence;
    private Dictionary<string, AttributeInfo> _attributeInfos = new Dictionary<string, AttributeInfo>();
    private List<string> _primaryKeys = new List<string>();
    private Dictionary<string, List<List<string>>> _foreignTableInfos = new Dictionary<string, List<List<string>>>();

    public int Depth { get { return _depth; } set { _depth = value; } }

    /// <summary>
    /// The table this one derives from; empty for a root table.
    /// </summary>
    public string ParentTable { get { return _parentTable; } set { _parentTable = value; } }

    public bool Persistence { get { return _persistence; } set { _persistence = value; } }

    /// <summary>
    /// The table's own attributes by name, in schema order.
    /// </summary>
    public Dictionary<string, AttributeInfo> AttributeInfos { get { return _attributeInfos; } }

    public List<string> PrimaryKeys { get { return _primaryKeys; } }

    /// <summary>
    /// For each foreign table, its relationships, each the list of attributes that form it.
    /// </summary>
    public Dictionary<string, List<List<string>>> ForeignTableInfos { get { return _foreignTableInfos; } }

    public bool IsForeignKey(string attribute)
    {
      return GetAssociatedForeignKeys(attribute) != null;
    }

    /// <summary>
    /// The foreign table a relationship of the attribute refers to, or an empty string.
    /// </summary>
    public string GetForeignTableName(string foreignKey)
    {
      foreach (KeyValuePair<string, List<List<string>>> foreignTable in _foreignTableInfos)
      {
        foreach (List<string> relationship in foreignTable.Value)
        {
          if (relationship.Contains(foreignKey))
            return foreignTable.Key;
        }
      }
      return string.Empty;
    }

    /// <summary>
    /// All attributes of the relationship the attribute belongs to, or null if it is in none.
    /// </summary>
    public List<string> GetAssociatedForeignKeys(string foreignKey)
    {
      foreach (List<List<string>> relationships in _foreignTableInfos.Values)
      {
        foreach (List<string> relationship in relationships)
        {
          if (relationship.Contains(foreignKey))
            return relationship;
        }
      }
      return null;
    }

    public List<string> GetPersistentAttributes()
    {
      List<string> attributes = new List<string>();
      foreach (KeyValuePair<string, AttributeInfo> attribute in _attributeInfos)
      {
        if (attribute.Value.persistence)
          attributes.Add(attribute.Key);
      }
      return attributes;
    }

    public List<string> GetAllAttributes(bool showHidden)
    {
      List<string> attributes = new List<string>();
      foreach (KeyValuePair<string, AttributeInfo> attribute in _attributeInfos)
      {
        if (showHidden || !attribute.Value.ishidden)
          attributes.Add(attribute.Key);
      }
      return attributes;
    }
  }
}
#pragma warning restore 1591
