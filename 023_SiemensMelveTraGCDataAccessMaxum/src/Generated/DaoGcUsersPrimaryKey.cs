using System;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/*!
	\brief		This helps you to define the primary key for your SqlBuilder
	\file		DaoGcUsersPrimaryKey.cs
	*/
	internal class DaoGcUsersPrimaryKey : SelectionKeyBase
	{
		// all public because only these properties can be used for keys!
		public String		Name        { set { AddProperty("Name", value); } }
		/// <summary>
		/// Any of these columns can serve as a selection key, not just Name.
		/// </summary>
		public String		Password      { set { AddProperty("Password", value); } }
		public String		Activities      { set { AddProperty("Activities", value); } }
		/// <summary>
		/// Nullable so the key setter can also take null.
		/// </summary>
		public Nullable<Int32>	Level       { set { AddProperty("Level", value); } }
		public String		Default_user      { set { AddProperty("Default_user", value); } }
	}
}
