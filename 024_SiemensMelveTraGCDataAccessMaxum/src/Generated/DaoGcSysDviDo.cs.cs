/*
 * Holds one digital-output row as plain fields behind properties. Each setter stores the value and
 * then reports the lowercase column name through AddUsedField, so the object can track which
 * columns a caller assigned. Getters only read the fields and report nothing. ToString shows just
 * the hardware id.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
   internal class DaoGcSysDviDo : DaoGcBase
   {
      #region Properties
      /// <summary>
      /// Starts as an empty string rather than null, so ToString on a freshly built object can call
      /// ToString on it.
      /// </summary>
      private string _hrdwr_id = "";
      public string Hrdwr_id
      {
         get { return _hrdwr_id; }
         // Each setter stores the value first and then reports the column. The column is reported
         // on every assignment, even when the value is null or unchanged, so "used" means assigned
         // rather than non-empty.
         set 
         { 
            _hrdwr_id = value ;
            AddUsedField("hrdwr_id");
         }
      }
      /// <summary>
      /// Nullable fields start with no value. Reading a property before its setter runs returns
      /// null, not zero or false.
      /// </summary>
      private System.Nullable<System.Int32> _adhref = new System.Nullable<System.Int32>();
      public System.Nullable<System.Int32> Adhref
      {
         get { return _adhref; }
         set 
         { 
            _adhref = value ;
            AddUsedField("adhref");
         }
      }
      private System.Nullable<System.Int32> _status = new System.Nullable<System.Int32>();
      public System.Nullable<System.Int32> Status
      {
         get { return _status; }
         set 
         { 
            _status = value ;
            AddUsedField("status");
         }
      }
      private System.Nullable<System.Boolean> _exclusive = new System.Nullable<System.Boolean>();
      public System.Nullable<System.Boolean> Exclusive
      {
         get { return _exclusive; }
         set 
         { 
            _exclusive = value ;
            AddUsedField("exclusive");
         }
      }
      private System.Nullable<System.Int32> _type = new System.Nullable<System.Int32>();
      public System.Nullable<System.Int32> Type
      {
         get { return _type; }
         set 
         { 
            _type = value ;
            AddUsedField("type");
         }
      }
      private System.Nullable<System.Int32> _chanformat = new System.Nullable<System.Int32>();
      public System.Nullable<System.Int32> Chanformat
      {
         get { return _chanformat; }
         set 
         { 
            _chanformat = value ;
            AddUsedField("chanformat");
         }
      }
      private System.Nullable<System.DateTime> _timestamp = new System.Nullable<System.DateTime>();
      public System.Nullable<System.DateTime> Timestamp
      {
         get { return _timestamp; }
         set
         {
            _timestamp = value;
            AddUsedField("timestamp");
         }
      }
      private System.Nullable<System.Boolean> _value = new System.Nullable<System.Boolean>();
      public System.Nullable<System.Boolean> Value
      {
         get { return _value; }
         set 
         { 
            _value = value ;
            AddUsedField("value");
         }
      }
      /// <summary>
      /// The pulse fields follow the same store-then-report pattern under their own column names,
      /// and they stay null until set.
      /// </summary>
      private System.Nullable<System.Int32> _pulse_duration = new System.Nullable<System.Int32>();
      public System.Nullable<System.Int32> Pulse_duration
      {
          get { return _pulse_duration; }
          set
          {
              _pulse_duration = value;
              AddUsedField("pulse_duration");
          }
      }

      private System.Nullable<System.Int32> _pulse_polarity_neg = new System.Nullable<System.Int32>();
      public System.Nullable<System.Int32> Pulse_polarity_neg
      {
          get { return _pulse_polarity_neg; }
          set
          {
              _pulse_polarity_neg = value;
              AddUsedField("pulse_polarity_neg");
          }
      }

      private System.Nullable<System.Int32> _dotimerref = new System.Nullable<System.Int32>();
      public System.Nullable<System.Int32> Dotimerref
      {
         get { return _dotimerref; }
         set
         {
            _dotimerref = value;
            AddUsedField("dotimerref");
         }
      }
      private System.Nullable<System.Int32> _scanrate = new System.Nullable<System.Int32>();
      public System.Nullable<System.Int32> Scanrate
      {
         get { return _scanrate; }
         set 
         { 
            _scanrate = value ;
            AddUsedField("scanrate");
         }
      }
      private System.Nullable<System.Int32> _dvi_id = new System.Nullable<System.Int32>();
      public System.Nullable<System.Int32> Dvi_id
      {
          get { return _dvi_id; }
          set
          {
              _dvi_id = value;
              AddUsedField("dvi_id");
          }
      }
      #endregion 
      /// <summary>
      /// Calls the base constructor explicitly and sets no field, so no column has been reported by
      /// a setter yet.
      /// </summary>
      public DaoGcSysDviDo(): base()
      {
      }

      /// <summary>
      /// Only hrdwr_id appears in the text. For Hrdwr_id set to "A1" the result is "DaoGcSysDviDo:
      /// hrdwr_id=A1, " with the trailing comma and space kept.
      /// </summary>
      public override string ToString() {
          return "DaoGcSysDviDo: " + "hrdwr_id=" + _hrdwr_id.ToString() + ", ";
      }
   }
}
