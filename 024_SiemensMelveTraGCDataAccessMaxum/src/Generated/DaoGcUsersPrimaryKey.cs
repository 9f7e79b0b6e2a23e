/*
 * Collects selection criteria for the users table. Each write-only property records its value
 * under its name through AddProperty, and the accessor hands the key to
 * SqlSelectBuilder.AddKeyBase when building reads.
 */
using System;
using Siemens.MelveTra.GC.DbAccess;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcUsersPrimaryKey : SelectionKeyBase
    {
        public DaoGcUsersPrimaryKey()
        {
        }
				public string Name {set { this.AddProperty("Name", value); }}
		public string Password {set { this.AddProperty("Password", value); }}
		public string Activities {set { this.AddProperty("Activities", value); }}
		public Int32? Level {set { this.AddProperty("Level", value); }}
		public string Default_user {set { this.AddProperty("Default_user", value); }}
	}

}
