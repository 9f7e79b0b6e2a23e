/*
 * A plain holder for one attribute's description: a type string and six flags (not_null,
 * persistence, isarray, ishidden, isprimary, isforeign). The constructor sets all seven values
 * together. Each value can be read and replaced afterwards through a property of the same name.
 * Nothing is checked, so type may be null if a caller passes null.
 */
using System;

#pragma warning disable 1591

namespace Siemens.MelveTra.GC.DbAccess
{
  public class AttributeInfo
  {
    private string _type = string.Empty;
    private bool _not_null;
    private bool _persistence;
    private bool _isarray;
    private bool _ishidden;
    private bool _isprimary;
    private bool _isforeign;

    public AttributeInfo(string type,
                         bool not_null,
                         bool persistence,
                         bool isarray,
                         bool ishidden,
                         bool isprimary,
                         bool isforeign)
    {
      _type = type;
      _not_null = not_null;
      _persistence = persistence;
      _isarray = isarray;
      _ishidden = ishidden;
      _isprimary = isprimary;
      _isforeign = isforeign;
    }

    public string type { get { return _type; } set { _type = value; } }

    public bool not_null { get { return _not_null; } set { _not_null = value; } }

    public bool persistence { get { return _persistence; } set { _persistence = value; } }

    public bool isarray { get { return _isarray; } set { _isarray = value; } }

    public bool ishidden { get { return _ishidden; } set { _ishidden = value; } }

    public bool isprimary { get { return _isprimary; } set { _isprimary = value; } }

    public bool isforeign { get { return _isforeign; } set { _isforeign = value; } }
  }
}
#pragma warning restore 1591
