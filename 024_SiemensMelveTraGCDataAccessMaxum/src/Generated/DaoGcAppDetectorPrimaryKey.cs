namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
	using System;
	
	/// <summary>
	/// This class encapsulates a primary key for the GC_APP_DETECTOR table.
	/// </summary>
	/// <remarks>
	/// This class is merely a wrapper around SelectionKeyBase which is used to
	/// simplify object creation, improve readability and to avoid type casting
	/// errors.
	/// <para>
	/// At this point this class has no further functionality, but it allows
	/// easy extension of property names as database changes occur or as
	/// application code is refactored.
	/// </para>
	/// </remarks>
	internal class DaoGcAppDetectorPrimaryKey : SelectionKeyBase {
		/// <summary> Sets the column value for the APPLICATION_ID column of the GC_APP_DETECTOR database table. </summary>
		public int Application_id {
			// There are only setters, so a key cannot be read back through this class. Each
			// assigned value goes straight to SelectionKeyBase under the string written here. The
			// base class receives this string, not the property name. Renaming the property alone
			// leaves the key unchanged, and editing the string alone changes it.
			set { base.AddProperty("Application_id", value); }
		}
	
		/// <summary> Sets the column value for the ID column of the GC_APP_DETECTOR database table. </summary>
		public int Id {
			// A non-nullable int reaches the key only when it is assigned. A key on which Id is
			// never set passes nothing for it, not zero, while assigning zero does pass zero.
			set { base.AddProperty("Id", value); }
		}
	
		/// <summary> Sets the column value for the EZID column of the GC_APP_DETECTOR database table. </summary>
		public int? Ezid {
			// Assigning null to a nullable property still calls AddProperty, passing a null value.
			// Setting a column to null and never setting it are therefore two different states for
			// SelectionKeyBase.
			set { base.AddProperty("Ezid", value); }
		}
	
		/// <summary> Sets the column value for the HRDWR_ID column of the GC_APP_DETECTOR database table. </summary>
		public string Hrdwr_id {
			// Strings are passed exactly as given. A null, an empty string and a string with
			// trailing spaces all reach AddProperty unchanged, because this class does no trimming
			// or checking.
			set { base.AddProperty("Hrdwr_id", value); }
		}
	
		/// <summary> Sets the column value for the NAME column of the GC_APP_DETECTOR database table. </summary>
		public string Name {
			// Every assignment is its own AddProperty call. The calls reach SelectionKeyBase in
			// the order the caller makes them, not in declaration order. Assigning the same
			// property twice passes the same name twice, and the result then depends on
			// SelectionKeyBase, not on this class.
			set { base.AddProperty("Name", value); }
		}
	
		/// <summary> Sets the column value for the TYPE column of the GC_APP_DETECTOR database table. </summary>
		public int? Type {
			set { base.AddProperty("Type", value); }
		}
	
		/// <summary> Sets the column value for the EZNAME column of the GC_APP_DETECTOR database table. </summary>
		public string Ezname {
			// The names passed here use the property's capitalisation (for example "Ezname"), not
			// the upper-case column name from the summary or the lower-case form DaoGcAppdi uses.
			// New entries follow the same form.
			set { base.AddProperty("Ezname", value); }
		}
	
		/// <summary> Sets the column value for the MEAS column of the GC_APP_DETECTOR database table. </summary>
		public double? Meas {
			set { base.AddProperty("Meas", value); }
		}
	
		/// <summary> Sets the column value for the MEASAPP column of the GC_APP_DETECTOR database table. </summary>
		public int? Measapp {
			set { base.AddProperty("Measapp", value); }
		}
	
		/// <summary> Sets the column value for the MEASREF column of the GC_APP_DETECTOR database table. </summary>
		public int? Measref {
			set { base.AddProperty("Measref", value); }
		}
	
		/// <summary> Sets the column value for the STATUS column of the GC_APP_DETECTOR database table. </summary>
		public int? Status {
			set { base.AddProperty("Status", value); }
		}
	
		/// <summary> Sets the column value for the DETTYPE column of the GC_APP_DETECTOR database table. </summary>
		public int? Dettype {
			set { base.AddProperty("Dettype", value); }
		}
	
		/// <summary> Sets the column value for the MINSAMP column of the GC_APP_DETECTOR database table. </summary>
		public double? Minsamp {
			set { base.AddProperty("Minsamp", value); }
		}
	
		/// <summary> Sets the column value for the MAXSAMP column of the GC_APP_DETECTOR database table. </summary>
		public double? Maxsamp {
			// Every column of the table has a setter here, so any combination of columns can be
			// passed to SelectionKeyBase, not only Application_id and Id. Only the properties
			// actually assigned take part.
			set { base.AddProperty("Maxsamp", value); }
		}
	
		/// <summary> Sets the column value for the CHROM_STATUS column of the GC_APP_DETECTOR database table. </summary>
		public int? Chrom_status {
			set { base.AddProperty("Chrom_status", value); }
		}
	
		/// <summary> Sets the column value for the YUNITS column of the GC_APP_DETECTOR database table. </summary>
		public string Yunits {
			set { base.AddProperty("Yunits", value); }
		}
	
		/// <summary> Sets the column value for the YMULT column of the GC_APP_DETECTOR database table. </summary>
		public double? Ymult {
			set { base.AddProperty("Ymult", value); }
		}
	
		/// <summary> Sets the column value for the DOBALANCE column of the GC_APP_DETECTOR database table. </summary>
		public bool? Dobalance {
			// For bool? and double? columns the null case works as for int?: an explicit null is
			// passed on, while a column left unassigned is never passed.
			set { base.AddProperty("Dobalance", value); }
		}
	
		/// <summary> Sets the column value for the DOBALANCELIMIT column of the GC_APP_DETECTOR database table. </summary>
		public double? Dobalancelimit {
			set { base.AddProperty("Dobalancelimit", value); }
		}
	
		/// <summary> Sets the column value for the FLAME column of the GC_APP_DETECTOR database table. </summary>
		public bool? Flame {
			set { base.AddProperty("Flame", value); }
		}
	
		/// <summary> Sets the column value for the FLAMEDIAPP column of the GC_APP_DETECTOR database table. </summary>
		public int? Flamediapp {
			set { base.AddProperty("Flamediapp", value); }
		}
	
		/// <summary> Sets the column value for the FLAMEDIREF column of the GC_APP_DETECTOR database table. </summary>
		public int? Flamediref {
			set { base.AddProperty("Flamediref", value); }
		}
	
		/// <summary> Sets the column value for the MANIGWRITE column of the GC_APP_DETECTOR database table. </summary>
		public bool? Manigwrite {
			set { base.AddProperty("Manigwrite", value); }
		}
	
		/// <summary> Sets the column value for the MANIGREAD column of the GC_APP_DETECTOR database table. </summary>
		public bool? Manigread {
			set { base.AddProperty("Manigread", value); }
		}
	
		/// <summary> Sets the column value for the MANDOAPP column of the GC_APP_DETECTOR database table. </summary>
		public int? Mandoapp {
			set { base.AddProperty("Mandoapp", value); }
		}
	
		/// <summary> Sets the column value for the MANDOREF column of the GC_APP_DETECTOR database table. </summary>
		public int? Mandoref {
			set { base.AddProperty("Mandoref", value); }
		}
	
		/// <summary> Sets the column value for the DISABLEWRITE column of the GC_APP_DETECTOR database table. </summary>
		public bool? Disablewrite {
			set { base.AddProperty("Disablewrite", value); }
		}
	
		/// <summary> Sets the column value for the DISABLEREAD column of the GC_APP_DETECTOR database table. </summary>
		public bool? Disableread {
			set { base.AddProperty("Disableread", value); }
		}
	
		/// <summary> Sets the column value for the DISDOAPP column of the GC_APP_DETECTOR database table. </summary>
		public int? Disdoapp {
			set { base.AddProperty("Disdoapp", value); }
		}
	
		/// <summary> Sets the column value for the DISDOREF column of the GC_APP_DETECTOR database table. </summary>
		public int? Disdoref {
			set { base.AddProperty("Disdoref", value); }
		}
	
		/// <summary> Sets the column value for the BALANCE_SIG column of the GC_APP_DETECTOR database table. </summary>
		public double? Balance_sig {
			set { base.AddProperty("Balance_sig", value); }
		}
	
		/// <summary> Sets the column value for the BALAIAPP column of the GC_APP_DETECTOR database table. </summary>
		public int? Balaiapp {
			set { base.AddProperty("Balaiapp", value); }
		}
	
		/// <summary> Sets the column value for the BALAIREF column of the GC_APP_DETECTOR database table. </summary>
		public int? Balairef {
			set { base.AddProperty("Balairef", value); }
		}
	
		/// <summary> Sets the column value for the BALANCEREAD column of the GC_APP_DETECTOR database table. </summary>
		public double? Balanceread {
			set { base.AddProperty("Balanceread", value); }
		}
	
		/// <summary> Sets the column value for the BALANCEWRITE column of the GC_APP_DETECTOR database table. </summary>
		public double? Balancewrite {
			set { base.AddProperty("Balancewrite", value); }
		}
	
		/// <summary> Sets the column value for the BALAOAPP column of the GC_APP_DETECTOR database table. </summary>
		public int? Balaoapp {
			set { base.AddProperty("Balaoapp", value); }
		}
	
		/// <summary> Sets the column value for the BALAOREF column of the GC_APP_DETECTOR database table. </summary>
		public int? Balaoref {
			set { base.AddProperty("Balaoref", value); }
		}
	
		/// <summary> Sets the column value for the GAINWRITE column of the GC_APP_DETECTOR database table. </summary>
		public bool? Gainwrite {
			set { base.AddProperty("Gainwrite", value); }
		}
	
		/// <summary> Sets the column value for the GAINREAD column of the GC_APP_DETECTOR database table. </summary>
		public bool? Gainread {
			set { base.AddProperty("Gainread", value); }
		}
	
		/// <summary> Sets the column value for the GAINDOAPP column of the GC_APP_DETECTOR database table. </summary>
		public int? Gaindoapp {
			set { base.AddProperty("Gaindoapp", value); }
		}
	
		/// <summary> Sets the column value for the GAINDOREF column of the GC_APP_DETECTOR database table. </summary>
		public int? Gaindoref {
			set { base.AddProperty("Gaindoref", value); }
		}
	
		/// <summary> Sets the column value for the INVERTWRITE column of the GC_APP_DETECTOR database table. </summary>
		public bool? Invertwrite {
			set { base.AddProperty("Invertwrite", value); }
		}
	
		/// <summary> Sets the column value for the INVERTREAD column of the GC_APP_DETECTOR database table. </summary>
		public bool? Invertread {
			set { base.AddProperty("Invertread", value); }
		}
	
		/// <summary> Sets the column value for the INVERTDOAPP column of the GC_APP_DETECTOR database table. </summary>
		public int? Invertdoapp {
			set { base.AddProperty("Invertdoapp", value); }
		}
	
		/// <summary> Sets the column value for the INVERTDOREF column of the GC_APP_DETECTOR database table. </summary>
		public int? Invertdoref {
			set { base.AddProperty("Invertdoref", value); }
		}
	
		/// <summary> Sets the column value for the GAIN_DI_APP column of the GC_APP_DETECTOR database table. </summary>
		public int? Gain_di_app {
			set { base.AddProperty("Gain_di_app", value); }
		}
	
		/// <summary> Sets the column value for the GAIN_DI_REF column of the GC_APP_DETECTOR database table. </summary>
		public int? Gain_di_ref {
			set { base.AddProperty("Gain_di_ref", value); }
		}
	
		/// <summary> Sets the column value for the GAIN_EN column of the GC_APP_DETECTOR database table. </summary>
		public bool? Gain_en {
			set { base.AddProperty("Gain_en", value); }
		}
	
		/// <summary> Sets the column value for the GAIN_EN_DI_APP column of the GC_APP_DETECTOR database table. </summary>
		public int? Gain_en_di_app {
			set { base.AddProperty("Gain_en_di_app", value); }
		}
	
		/// <summary> Sets the column value for the GAIN_EN_DI_REF column of the GC_APP_DETECTOR database table. </summary>
		public int? Gain_en_di_ref {
			set { base.AddProperty("Gain_en_di_ref", value); }
		}
	
		/// <summary> Sets the column value for the FLAME_EN column of the GC_APP_DETECTOR database table. </summary>
		public bool? Flame_en {
			set { base.AddProperty("Flame_en", value); }
		}
	
		/// <summary> Sets the column value for the FLAME_EN_DI_APP column of the GC_APP_DETECTOR database table. </summary>
		public int? Flame_en_di_app {
			set { base.AddProperty("Flame_en_di_app", value); }
		}
	
		/// <summary> Sets the column value for the FLAME_EN_DI_REF column of the GC_APP_DETECTOR database table. </summary>
		public int? Flame_en_di_ref {
			set { base.AddProperty("Flame_en_di_ref", value); }
		}
	
		/// <summary> Sets the column value for the BIAS_EN column of the GC_APP_DETECTOR database table. </summary>
		public bool? Bias_en {
			set { base.AddProperty("Bias_en", value); }
		}
	
		/// <summary> Sets the column value for the BIAS_EN_DI_APP column of the GC_APP_DETECTOR database table. </summary>
		public int? Bias_en_di_app {
			set { base.AddProperty("Bias_en_di_app", value); }
		}
	
		/// <summary> Sets the column value for the BIAS_EN_DI_REF column of the GC_APP_DETECTOR database table. </summary>
		public int? Bias_en_di_ref {
			set { base.AddProperty("Bias_en_di_ref", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_VOLT_READ column of the GC_APP_DETECTOR database table. </summary>
		public double? Bridge_volt_read {
			set { base.AddProperty("Bridge_volt_read", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_VOLT_WRITE column of the GC_APP_DETECTOR database table. </summary>
		public double? Bridge_volt_write {
			set { base.AddProperty("Bridge_volt_write", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_VOLT_AOAPP column of the GC_APP_DETECTOR database table. </summary>
		public int? Bridge_volt_aoapp {
			set { base.AddProperty("Bridge_volt_aoapp", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_VOLT_AOREF column of the GC_APP_DETECTOR database table. </summary>
		public int? Bridge_volt_aoref {
			set { base.AddProperty("Bridge_volt_aoref", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_CURRENT_READ column of the GC_APP_DETECTOR database table. </summary>
		public double? Bridge_current_read {
			set { base.AddProperty("Bridge_current_read", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_CURRENT_AIAPP column of the GC_APP_DETECTOR database table. </summary>
		public int? Bridge_current_aiapp {
			set { base.AddProperty("Bridge_current_aiapp", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_CURRENT_AIREF column of the GC_APP_DETECTOR database table. </summary>
		public int? Bridge_current_airef {
			set { base.AddProperty("Bridge_current_airef", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_ENABLE_WRITE column of the GC_APP_DETECTOR database table. </summary>
		public bool? Bridge_enable_write {
			set { base.AddProperty("Bridge_enable_write", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_ENABLE_READ column of the GC_APP_DETECTOR database table. </summary>
		public bool? Bridge_enable_read {
			set { base.AddProperty("Bridge_enable_read", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_ENABLE_DOAPP column of the GC_APP_DETECTOR database table. </summary>
		public int? Bridge_enable_doapp {
			set { base.AddProperty("Bridge_enable_doapp", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_ENABLE_DOREF column of the GC_APP_DETECTOR database table. </summary>
		public int? Bridge_enable_doref {
			set { base.AddProperty("Bridge_enable_doref", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_GAIN_WRITE column of the GC_APP_DETECTOR database table. </summary>
		public double? Bridge_gain_write {
			set { base.AddProperty("Bridge_gain_write", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_GAIN_READ column of the GC_APP_DETECTOR database table. </summary>
		public double? Bridge_gain_read {
			set { base.AddProperty("Bridge_gain_read", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_GAIN_AOAPP column of the GC_APP_DETECTOR database table. </summary>
		public int? Bridge_gain_aoapp {
			set { base.AddProperty("Bridge_gain_aoapp", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_GAIN_AOREF column of the GC_APP_DETECTOR database table. </summary>
		public int? Bridge_gain_aoref {
			set { base.AddProperty("Bridge_gain_aoref", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_VOLTAI_READ column of the GC_APP_DETECTOR database table. </summary>
		public double? Bridge_voltai_read {
			set { base.AddProperty("Bridge_voltai_read", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_VOLT_AIAPP column of the GC_APP_DETECTOR database table. </summary>
		public int? Bridge_volt_aiapp {
			set { base.AddProperty("Bridge_volt_aiapp", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_VOLT_AIREF column of the GC_APP_DETECTOR database table. </summary>
		public int? Bridge_volt_airef {
			set { base.AddProperty("Bridge_volt_airef", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_POWER_READ column of the GC_APP_DETECTOR database table. </summary>
		public double? Bridge_power_read {
			set { base.AddProperty("Bridge_power_read", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_POWER_AIAPP column of the GC_APP_DETECTOR database table. </summary>
		public int? Bridge_power_aiapp {
			set { base.AddProperty("Bridge_power_aiapp", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_POWER_AIREF column of the GC_APP_DETECTOR database table. </summary>
		public int? Bridge_power_airef {
			set { base.AddProperty("Bridge_power_airef", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_CARRIER column of the GC_APP_DETECTOR database table. </summary>
		public int? Bridge_carrier {
			set { base.AddProperty("Bridge_carrier", value); }
		}
	
		/// <summary> Sets the column value for the BRIDGE_SETCARRIER column of the GC_APP_DETECTOR database table. </summary>
		public bool? Bridge_setcarrier {
			set { base.AddProperty("Bridge_setcarrier", value); }
		}
	
		/// <summary>
		/// Default constructor.
		/// </summary>
		public DaoGcAppDetectorPrimaryKey() {
		}
	} // End of class
}
