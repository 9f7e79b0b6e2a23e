/*
 * Maps one row of the appao table onto typed properties in the same way as the analog input
 * record, with a Readback column in place of the averaging columns. Four double properties read
 * through DoubleField with a numeric argument instead of plain Field. Their setters still write
 * through SetField.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
     public class MxAppAnalogOutput : BOHardwareBase<MxAppAnalogOutput>
    {
        static MxAppAnalogOutput()
        {
            TableName = "appao";
            FieldNames = "*";
            // Fifteen entries keyed by property name, and each column string must match the one
            // used in the accessors below.
            Property2FieldMap = new Dictionary<string, string>{
                        {"ApplicationId","application_id"},
                        {"Id","id"},
                        {"Name","name"},
                        {"IoStatus","io_status"},
                        {"Enable","enable"},
                        {"HrdwrId","hrdwr_id"},
                        {"Unittext","unittext"},
                        {"Value","value"},
                        {"Readback","readback"},
                        {"Zero","zero"},
                        {"Fullscale","fullscale"},
                        {"Limitapp","limitapp"},
                        {"Limitref","limitref"},
                        {"Hrdwrapp","hrdwrapp"},
                        {"Hrdwrref","hrdwrref"},
            };
        }
        /// <summary>
        /// Hides the inherited static, and the static constructor sets this field, so "appao" is
        /// seen only through this type.
        /// </summary>
        public static new string TableName;
        public static new string FieldNames;

        /// <summary>
        /// Throws through First when no application has this Id. If several match, the first one
        /// found wins.
        /// </summary>
        public MxApplication Parent() { return All<MxApplication>().First(bo => bo.Id == ApplicationId); }
        
        /// <summary>
        /// Matches system analog outputs by ordinal hardware id equality and throws when none
        /// matches.
        /// </summary>
        public MxSysAnalogOutput Buddy() { return All<MxSysAnalogOutput>().First(bo => bo.HrdwrId == HrdwrId); }
  		
        #region Public Properties
       	/// <summary>
       	/// Must be set before ModuleType or IsControllerRelated is first read, because the base
       	/// decoder is built once from this value.
       	/// </summary>
       	public override string HrdwrId
       	{
           get { return Field<string>("hrdwr_id"); }
           set { SetField<string>("hrdwr_id", value); }
       	}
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
       	public System.Double? Value
       	{
           // Passes 3 to DoubleField, where Readback, Zero and Fullscale pass 2. The setter stores
           // the value unchanged through SetField, so a write and the next read go through
           // different paths.
           get { return DoubleField("value",3); }             
           set { SetField<System.Double?>("value", value); }
       	}
       	public System.Double? Readback
       	{
           get { return DoubleField("readback", 2); }
           set { SetField<System.Double?>("readback", value); }
       	}
       	public System.Double? Zero
       	{
           get { return DoubleField("zero", 2); }
           set { SetField<System.Double?>("zero", value); }
       	}
       	public System.Double? Fullscale
       	{
           get { return DoubleField("fullscale", 2); }
           set { SetField<System.Double?>("fullscale", value); }
       	}
       	/// <summary>
       	/// The remaining integer columns use plain nullable Field reads, as on the input record.
       	/// </summary>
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
        #endregion
    }
}
