/*
 * Builds a selection key for the GcAppdo table through write-only properties. Each setter hands
 * AddProperty a column name spelled exactly like the property, together with the assigned value.
 * Nothing is stored in this class and no property can be read back. AddProperty is therefore
 * called once per assignment, in the order the properties are set.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;

	//
	// Class for the primary key of GcAppdo table
	//
	internal class DaoGcAppdoPrimaryKey : SelectionKeyBase
	{
		/// <summary>
		/// Application_id and Id take plain int, so a caller must supply a number. The other
		/// value-type columns are nullable, so null can be handed to AddProperty as a value.
		/// </summary>
		public int		Application_id	{ set { AddProperty("Application_id",value); } }
		public int		Id	{ set { AddProperty("Id",value); } }
		public int?		Ezid	{ set { AddProperty("Ezid",value); } }
		public String		Name	{ set { AddProperty("Name",value); } }
		public int?		Io_status	{ set { AddProperty("Io_status",value); } }
		public bool?		Enable	{ set { AddProperty("Enable",value); } }
		public String		Hrdwr_id	{ set { AddProperty("Hrdwr_id",value); } }
		public bool?		Value	{ set { AddProperty("Value",value); } }
		public bool?		Readback	{ set { AddProperty("Readback",value); } }
		public String		Text0	{ set { AddProperty("Text0",value); } }
		public String		Text1	{ set { AddProperty("Text1",value); } }
		public int?		Limitapp	{ set { AddProperty("Limitapp",value); } }
		public int?		Limitref	{ set { AddProperty("Limitref",value); } }
		public int?		Hrdwrapp	{ set { AddProperty("Hrdwrapp",value); } }
		public int?		Hrdwrref	{ set { AddProperty("Hrdwrref",value); } }
		public int?		Auto_offtime	{ set { AddProperty("Auto_offtime",value); } }
		public int?		Timerref	{ set { AddProperty("Timerref",value); } }
		public bool?		Startupvalue	{ set { AddProperty("Startupvalue",value); } }
		public bool?		Use_startupvalue	{ set { AddProperty("Use_startupvalue",value); } }
		public bool?		Injection	{ set { AddProperty("Injection",value); } }
	}
}
