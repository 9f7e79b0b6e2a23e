/*
 * Maps one row of the appai table onto typed properties, each reading and writing its column by
 * name through the inherited Field and SetField helpers. The static constructor registers the
 * table name, the field list and a property-to-column map. Parent and Buddy find related records
 * by scanning All for a matching application id or hardware id. The hardware id also feeds the
 * base class decoder.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
     public class MxAppAnalogInput : BOHardwareBase<MxAppAnalogInput>
    {
        /// <summary>
        /// Runs once, before the first instance is created or a static member declared here is
        /// read. The map is an inherited member, so reading it only through the base type does not
        /// trigger this constructor.
        /// </summary>
        static MxAppAnalogInput()
        {
            TableName = "appai";
            FieldNames = "*";
            // Twenty-three entries keyed by property name, and each column string must match the
            // one passed to Field and SetField. Names follow the column rather than a fixed rule,
            // so AvgValue maps to avg_value but Avgtimerref maps to avgtimerref.
            Property2FieldMap = new Dictionary<string, string>{
                        {"ApplicationId","application_id"},
                        {"Id","id"},
                        {"Name","name"},
                        {"IoStatus","io_status"},
                        {"Enable","enable"},
                        {"HrdwrId","hrdwr_id"},
                        {"Unittext","unittext"},
                        {"Value","value"},
                        {"Zero","zero"},
                        {"Fullscale","fullscale"},
                        {"Limitapp","limitapp"},
                        {"Limitref","limitref"},
                        {"Hrdwrapp","hrdwrapp"},
                        {"Hrdwrref","hrdwrref"},
                        {"AvgValue","avg_value"},
                        {"Numpoints","numpoints"},
                        {"Average","average"},
                        {"AvgOption","avg_option"},
                        {"AvgRate","avg_rate"},
                        {"Avgtimerref","avgtimerref"},
                        {"Avgresapp","avgresapp"},
                        {"Avgresstr","avgresstr"},
                        {"Avgresref","avgresref"},
            };
        }
        /// <summary>
        /// The new modifier hides the inherited static of the same name, and the static constructor
        /// assigns this field. "appai" is therefore seen only when the field is read through this
        /// type.
        /// </summary>
        public static new string TableName;
        public static new string FieldNames;   

		public MxApplication Parent()
		{ 
			// First returns the earliest application whose Id equals ApplicationId and throws if
			// none matches, so an orphaned row gives an exception rather than null.
			return All<MxApplication>().First(bo => bo.Id == ApplicationId);
		}
		
		public MxSysAnalogInput Buddy()
		{ 
			// Pairs this record with the system analog input that has the same hardware id, using
			// ordinal string equality. Two null ids also match, and First throws when no partner
			// exists.
			return All<MxSysAnalogInput>().First(bo => bo.HrdwrId == HrdwrId);
		}
  		
        #region Public Properties
       	/// <summary>
       	/// Overrides the abstract id that the base decoder reads. Load it before ModuleType,
       	/// PicNumber, ChannelId or IsControllerRelated is first read, since the decoder is built
       	/// once from whatever value it holds then.
       	/// </summary>
       	public override string HrdwrId
       	{
           get { return Field<string>("hrdwr_id"); }
           set { SetField<string>("hrdwr_id", value); }
       	}
       	/// <summary>
       	/// ApplicationId and Id are read as non-nullable Int32, unlike the optional numeric columns
       	/// below, and Parent depends on ApplicationId.
       	/// </summary>
       	public System.Int32 ApplicationId
       	{
           get { return Field<System.Int32>("application_id"); }
           set { SetField<System.Int32>("application_id", value); }
       	}
       	public System.Int32 Id
       	{
           get { return Field<System.Int32>("id"); }
           set { SetField<System.Int32>("id", value); }
       	}
       	public System.String Name
       	{
           get { return Field<System.String>("name"); }
           set { SetField<System.String>("name", value); }
       	}
       	public System.Int32? IoStatus
       	{
           get { return Field<System.Int32?>("io_status"); }
           set { SetField<System.Int32?>("io_status", value); }
       	}
       	public bool? Enable
       	{
           get { return Field<bool?>("enable"); }
           set { SetField<bool?>("enable", value); }
       	}
       	public System.String Unittext
       	{
           get { return Field<System.String>("unittext"); }
           set { SetField<System.String>("unittext", value); }
       	}
       	/// <summary>
       	/// Plain Field read, whereas the analog output record reads Value, Zero and Fullscale
       	/// through DoubleField.
       	/// </summary>
       	public System.Double? Value
       	{
           get { return Field<System.Double?>("value"); }
           set { SetField<System.Double?>("value", value); }
       	}
       	public System.Double? Zero
       	{
           get { return Field<System.Double?>("zero"); }
           set { SetField<System.Double?>("zero", value); }
       	}
       	public System.Double? Fullscale
       	{
           get { return Field<System.Double?>("fullscale"); }
           set { SetField<System.Double?>("fullscale", value); }
       	}
       	public System.Int32? Limitapp
       	{
           get { return Field<System.Int32?>("limitapp"); }
           set { SetField<System.Int32?>("limitapp", value); }
       	}
       	public System.Int32? Limitref
       	{
           get { return Field<System.Int32?>("limitref"); }
           set { SetField<System.Int32?>("limitref", value); }
       	}
       	public System.Int32? Hrdwrapp
       	{
           get { return Field<System.Int32?>("hrdwrapp"); }
           set { SetField<System.Int32?>("hrdwrapp", value); }
       	}
       	public System.Int32? Hrdwrref
       	{
           get { return Field<System.Int32?>("hrdwrref"); }
           set { SetField<System.Int32?>("hrdwrref", value); }
       	}
       	/// <summary>
       	/// The nine columns from AvgValue to Avgresref appear only on this input record, not on the
       	/// analog output record.
       	/// </summary>
       	public System.Double? AvgValue
       	{
           get { return Field<System.Double?>("avg_value"); }
           set { SetField<System.Double?>("avg_value", value); }
       	}
       	public System.Int32? Numpoints
       	{
           get { return Field<System.Int32?>("numpoints"); }
           set { SetField<System.Int32?>("numpoints", value); }
       	}
       	public bool? Average
       	{
           get { return Field<bool?>("average"); }
           set { SetField<bool?>("average", value); }
       	}
       	public System.Int32? AvgOption
       	{
           get { return Field<System.Int32?>("avg_option"); }
           set { SetField<System.Int32?>("avg_option", value); }
       	}
       	public System.Int32? AvgRate
       	{
           get { return Field<System.Int32?>("avg_rate"); }
           set { SetField<System.Int32?>("avg_rate", value); }
       	}
       	public System.Int32? Avgtimerref
       	{
           get { return Field<System.Int32?>("avgtimerref"); }
           set { SetField<System.Int32?>("avgtimerref", value); }
       	}
       	public System.Int32? Avgresapp
       	{
           get { return Field<System.Int32?>("avgresapp"); }
           set { SetField<System.Int32?>("avgresapp", value); }
       	}
       	public System.Int32? Avgresstr
       	{
           get { return Field<System.Int32?>("avgresstr"); }
           set { SetField<System.Int32?>("avgresstr", value); }
       	}
       	public System.Int32? Avgresref
       	{
           get { return Field<System.Int32?>("avgresref"); }
           set { SetField<System.Int32?>("avgresref", value); }
       	}  		
        #endregion
    }
}
