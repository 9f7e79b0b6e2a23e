using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
   /// <summary>
   /// Holds one analog output channel row. Each setter records its field through AddUsedField, even
   /// when the value is null or unchanged. Field initializers and getters never call it, so
   /// defaults alone mark no field as used.
   /// </summary>
   internal class DaoGcSysSneAo : DaoGcBase
   {
      /// <summary>
      /// Starts as "" rather than null, so ToString can call ToString on it when Hrdwr_id was never
      /// set. Assigning null afterwards removes that guarantee.
      /// </summary>
      private string _hrdwr_id = "";
      /// <summary>
      /// getter and setter for Hrdwr_id (VARCHAR)
      /// </summary>
      public string Hrdwr_id
      {
         get
         {
            return _hrdwr_id;
         }
         set
         {
            _hrdwr_id = value;
            // The value is stored first, then the lower-case column name is recorded. Every later
            // assignment calls AddUsedField again.
            AddUsedField("hrdwr_id");
         }
      }
      private int? _adhref = null;
      /// <summary>
      /// getter and setter for Adhref (INT)
      /// </summary>
      public int? Adhref
      {
         get
         {
            return _adhref;
         }
         set
         {
            _adhref = value;
            AddUsedField("adhref");
         }
      }
      private int? _status = null;
      /// <summary>
      /// getter and setter for Status (INT)
      /// </summary>
      public int? Status
      {
         get
         {
            return _status;
         }
         set
         {
            _status = value;
            AddUsedField("status");
         }
      }
      private bool? _exclusive = null;
      /// <summary>
      /// getter and setter for Exclusive (BIT)
      /// </summary>
      public bool? Exclusive
      {
         get
         {
            return _exclusive;
         }
         set
         {
            _exclusive = value;
            AddUsedField("exclusive");
         }
      }
      private int? _type = null;
      /// <summary>
      /// getter and setter for Type (INT)
      /// </summary>
      public int? Type
      {
         get
         {
            return _type;
         }
         set
         {
            _type = value;
            AddUsedField("type");
         }
      }
      private int? _chanformat = null;
      /// <summary>
      /// getter and setter for Chanformat (INT)
      /// </summary>
      public int? Chanformat
      {
         get
         {
            return _chanformat;
         }
         set
         {
            _chanformat = value;
            AddUsedField("chanformat");
         }
      }
      private DateTime? _timestamp = null;
      /// <summary>
      /// getter and setter for Timestamp (DATETIME)
      /// </summary>
      public DateTime? Timestamp
      {
         get
         {
            return _timestamp;
         }
         set
         {
            _timestamp = value;
            AddUsedField("timestamp");
         }
      }
      private double? _fracfs_value = null;
      /// <summary>
      /// getter and setter for Fracfs_value (FLOAT)
      /// </summary>
      public double? Fracfs_value
      {
         get
         {
            return _fracfs_value;
         }
         set
         {
            _fracfs_value = value;
            AddUsedField("fracfs_value");
         }
      }
      private int? _rawvalue = null;
      /// <summary>
      /// getter and setter for Rawvalue (INT)
      /// </summary>
      public int? Rawvalue
      {
         get
         {
            return _rawvalue;
         }
         set
         {
            _rawvalue = value;
            AddUsedField("rawvalue");
         }
      }
      private bool? _rampable = null;
      /// <summary>
      /// getter and setter for Rampable (BIT)
      /// </summary>
      public bool? Rampable
      {
         get
         {
            return _rampable;
         }
         set
         {
            _rampable = value;
            // Rampable appears only on outputs; the analog input key has no such field.
            AddUsedField("rampable");
         }
      }
      private int? _datatype = null;
      /// <summary>
      /// getter and setter for Datatype (INT)
      /// </summary>
      public int? Datatype
      {
         get
         {
            return _datatype;
         }
         set
         {
            _datatype = value;
            AddUsedField("datatype");
         }
      }
      /// <summary>
      /// Unlike _hrdwr_id, this field has no initializer, so Module_id reads null until it is set.
      /// </summary>
      private string _module_id;
      /// <summary>
      /// getter and setter for Module_id (CHAR)
      /// </summary>
      public string Module_id
      {
         get
         {
            return _module_id;
         }
         set
         {
            _module_id = value;
            AddUsedField("module_id");
         }
      }
      private int? _channel = null;
      /// <summary>
      /// getter and setter for Channel (INT)
      /// </summary>
      public int? Channel
      {
         get
         {
            return _channel;
         }
         set
         {
            _channel = value;
            AddUsedField("channel");
         }
      }
      private int? _pic_id = null;
      /// <summary>
      /// getter and setter for Pic_id (INT)
      /// </summary>
      public int? Pic_id
      {
         get
         {
            return _pic_id;
         }
         set
         {
            _pic_id = value;
            AddUsedField("pic_id");
         }
      }
      /// <summary>
      /// Reports only hrdwr_id. It dereferences _hrdwr_id, so it depends on that field not being
      /// null.
      /// </summary>
      public override string ToString()
      {
         return "DaoGcSysSneAo: hrdwr_id=" + _hrdwr_id.ToString() + ", ";
      }
   }
}
