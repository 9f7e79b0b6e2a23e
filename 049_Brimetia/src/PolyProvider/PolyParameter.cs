using System;
using System.Data;
using System.Data.Common;
using Brimetia.PolyAPI;

namespace Brimetia.PolyProvider
{
  /// <summary>
  /// Represents a parameter to a <see cref="PolyConnection"/>, and optionally, 
  /// its mapping to <see cref="T:System.Data.DataSet"/> columns.
  /// </summary>
  /// <remarks>
  /// <para>
  /// This class, when doing type mapping, maps the following types defined in the
  /// <see cref="System.Data.DbType"/> enumeration to types in the
  /// <see cref="Brimetia.Polyhedra.PolyDbType"/> enumeration; any other type is rejected:
  /// </para>
  /// <list type="table">
  /// <listheader>
  /// <term>System.Data.DbType</term>
  /// <description>Polyhedra Type</description>
  ///</listheader>
  ///<item>
  /// <term>DbType.Binary</term>
  /// <description>PolyDbType.Binary</description>
  ///</item>
  ///<item>
  /// <term>DbType.Boolean</term>
  /// <description>PolyDbType.Boolean</description>
  ///</item>
  ///<item>
  /// <term>DbType.DateTime</term>
  /// <description>PolyDbType.DateTime</description>
  ///</item>
  ///<item>
  /// <term>DbType.Double</term>
  /// <description>PolyDbType.Float</description>
  ///</item>
  ///<item>
  /// <term>DbType.Int32</term>
  /// <description>PolyDbType.Integer</description>
  ///</item>
  ///<item>
  /// <term>DbType.String</term>
  /// <description>PolyDbType.Char</description>
  ///</item>
  ///</list>
  /// <para>
  /// If the <see cref="PolyParameter.Value"/> is set to <see langword='null'/>, 
  /// this class assumes you are trying to pass in <see cref="DBNull.Value"/>.
  /// </para>
  /// </remarks>
  /// <seealso cref="PolyParameterCollection"/>
  /// <seealso cref="PolyDbType"/>
  /// <seealso cref="DbType"/>
  /// <seealso href="http://msdn.microsoft.com/library/en-us/cpguide/html/cpconusingparameterquery.asp">Configuring Parameters and Parameter Data Types</seealso>
  public class PolyParameter : DbParameter, IPolyParam
  {
    #region Fields

    /// <summary>
    /// Indexed by the numeric value of PolyDbType, so the order must follow that enum's values. The
    /// nine entries cover values 0 to 8.
    /// </summary>
    private static DbType[] m_dbTypes = new DbType[]
    {  DbType.AnsiString,
       DbType.Int32,
       DbType.String,
       DbType.Double,
       DbType.AnsiString,
       DbType.AnsiString,
       DbType.Boolean,
       DbType.Binary,
       DbType.DateTime
    };

    string m_name;
    string m_sourceColumn;
    /// <summary>
    /// Char is the default, the same value ResetDbType restores.
    /// </summary>
    Brimetia.Polyhedra.PolyDbType m_type = Brimetia.Polyhedra.PolyDbType.Char;
    object m_value;
    bool m_isNullable = true;
    int m_size;
    DataRowVersion m_version = DataRowVersion.Current;
    ParameterDirection m_direction = ParameterDirection.Input;
    bool m_sourceNullable = true;
    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="PolyParameter"/> class.
    /// </summary>
    public PolyParameter()
    {
    }
    
    public PolyParameter( string name, Brimetia.Polyhedra.PolyDbType type )
    {
      m_name = name;
      m_type = type;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Resets the <see cref="DbType"/> property to its original settings.
    /// </summary>
    public override void ResetDbType()
    {
      m_type = Brimetia.Polyhedra.PolyDbType.Char;
    }

    #endregion

    #region Public Properties

    public override DbType DbType
    {
      get
      {
        // PolyType's setter does no checking. A type whose value falls outside the table throws
        // IndexOutOfRangeException here.
        return m_dbTypes[ (int)m_type ];
      }
      set
      {
        // Only these six DbType values are accepted. Any other, including AnsiString, throws
        // InvalidCastException.
        switch ( value )
        {
          case DbType.Int32 :
            m_type = Brimetia.Polyhedra.PolyDbType.Integer;
            break;
          case DbType.String :
            m_type = Brimetia.Polyhedra.PolyDbType.Char;
            break;
          case DbType.Double :
            m_type = Brimetia.Polyhedra.PolyDbType.Float;
            break;
          case DbType.Boolean :
            m_type = Brimetia.Polyhedra.PolyDbType.Boolean;
            break;
          case DbType.DateTime :
            m_type = Brimetia.Polyhedra.PolyDbType.DateTime;
            break;
          case DbType.Binary :
            m_type = Brimetia.Polyhedra.PolyDbType.Binary;
            break;
          default :
            throw new InvalidCastException( "Polyhedra does not support the DbType " + value );
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the parameter is input-only, 
    /// output-only, bidirectional, or a stored procedure return value parameter.
    /// </summary>
    /// <value>One of the <see cref="ParameterDirection"/> values.</value>
    public override ParameterDirection Direction
    {
      get
      {
        return m_direction;
      }
      set
      {
        m_direction = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the parameter accepts null values.
    /// </summary>
    public override bool IsNullable
    {
      get
      {
        return m_isNullable;
      }
      
      set
      {
        m_isNullable = value;
      }
    }

    /// <summary>
    /// Gets or sets the name of the <see cref="PolyParameter"/>.
    /// </summary>
    public override string ParameterName
    {
      get
      {
        return m_name;
      }
      
      set
      {
        m_name = value;
      }
    }

    /// <summary>
    /// Gets or sets the name of the source column that is mapped to the 
    /// <see cref="T:System.Data.DataSet"/> and used for loading or returning the 
    /// <see cref="Value"/>.
    /// </summary>
    public override string SourceColumn
    {
      get
      {
        return m_sourceColumn;
      }
      
      set
      {
        m_sourceColumn = value;
      }
    }

    /// <summary>
    /// Gets or sets the <see cref="T:System.Data.DataRowVersion"/> to use when loading 
    /// <see cref="Value"/>.
    /// </summary>
    public override DataRowVersion SourceVersion
    {
      get
      {
        return m_version;
      }
      
      set
      {
        m_version = value;
      }
    }

    /// <summary>
    /// Gets or sets the value of the parameter.
    /// </summary>
    public override object Value
    {
      get
      {
        return m_value;
      }
      
      set
      {
        // Stored as given, with null left as null. PolyMsg.Value writes null and DBNull
        // identically.
        m_value = value;
      }
    }

    /// <summary>
    /// Gets or sets the maximum size, in characters, of the data within the column.
    /// </summary>
    public override int Size
    {
      get
      {
        return m_size;
      }
      
      // No range check is made. IPolyParam.Length reads and writes this value, so GetParameters
      // stores the length reported by the server here.
      set
      {
        m_size = value;
      }
    }

    public Brimetia.Polyhedra.PolyDbType PolyType
    {
      get
      {
        return m_type;
      }
      
      set
      {
        m_type = value;
      }
    }

    /// <summary>
    /// Gets or sets whether the source column is nullable. This allows 
    /// <see cref="T:System.Data.Common.DbCommandBuilder"/> to correctly generate 
    /// Update statements for nullable columns.
    /// </summary>
    public override bool SourceColumnNullMapping
    {
      get
      {
        return m_sourceNullable;
      }
      
      set
      {
        m_sourceNullable = value;
      }
    }

    #endregion

    #region IPolyParam Implementation
    
    string IPolyParam.Name
    {  get
      { return ParameterName; }
      set
      { ParameterName = value; }
    }
    
    Brimetia.Polyhedra.PolyDbType IPolyParam.Type
    {  get
      { return PolyType; }
      set
      { PolyType = value; }
    }
    
    object IPolyParam.Value
    {  get
      { return Value; }
      set
      { Value = value; }
    }
    
    int IPolyParam.Length
    {  get
      { return Size; }
      set
      { Size = value; }
    }
    
    /// <summary>
    /// Output, InputOutput and ReturnValue all count as output.
    /// </summary>
    bool IPolyParam.OutputColumn
    {  get
      { return ( Direction != ParameterDirection.Input ); }
    }

    #endregion
  }
}
