/*
 * Holds one system font row (system, name, typeface, height) and records, through AddUsedField
 * from DaoGcBase, which columns a caller has assigned. Getters return stored values without side
 * effects.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	internal class DaoGcSystemfonts : DaoGcBase
	{
		/// <summary>
		/// System and Name start as empty strings, while Typeface and Height start as null, so
		/// unset values read back differently.
		/// </summary>
		private string _system = "";
		private string _name = "";
		private string _typeface;
		private double? _height;

		#region Properties

		public string System
		{
			get {return _system;}
			set
			{
				_system = value;
				// The name recorded is the lowercase column name, not the property name.
				AddUsedField("system");
			}
		}

		public string Name
		{
			get {return _name;}
			set
			{
				_name = value;
				AddUsedField("name");
			}
		}

		public string Typeface
		{
			get {return _typeface;}
			set
			{
				_typeface = value;
				AddUsedField("typeface");
			}
		}

		public double? Height
		{
			get {return _height;}
			set
			{
				_height = value;
				AddUsedField("height");
			}
		}
		#endregion Properties

		public override string ToString()
		{
			// Only system and name appear, with a trailing separator. For example, system "A" and
			// name "B" give "DaoGcSystemfonts: system=A, name=B, ".
			return "DaoGcSystemfonts: system=" + _system + ", name=" + _name + ", ";
		}
	}
}
