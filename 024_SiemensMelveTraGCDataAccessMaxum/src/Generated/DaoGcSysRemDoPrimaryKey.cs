/*
 * Builds a keyed set of column values for a selection on the GC system remote digital-output data
 * by passing each assigned property to the inherited AddProperty. Each setter hands over its own
 * property name and the assigned value, so the set holds exactly the properties a caller assigns.
 */
using System;
using System.Linq.Expressions;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
	{
	/// <summary>
	/// No property has a getter, so a key can only be built up by assignment; assigning null still
	/// calls AddProperty, with a null value.
	/// </summary>
	internal class DaoGcSysRemDoPrimaryKey : SelectionKeyBase
		{
		public String Hrdwr_id
			{
			set
				{
				AddProperty("Hrdwr_id", value);
				}
			}
		public Int32? Adhref
			{
			set
				{
				AddProperty("Adhref", value);
				}
			}
		public Int32? Status
			{
			set
				{
				AddProperty("Status", value);
				}
			}
		public Boolean? Exclusive
			{
			set
				{
				AddProperty("Exclusive", value);
				}
			}
		public Int32? Type
			{
			set
				{
				AddProperty("Type", value);
				}
			}
		public Int32? Chanformat
			{
			set
				{
				AddProperty("Chanformat", value);
				}
			}
		public DateTime? Timestamp
			{
			set
				{
				AddProperty("Timestamp", value);
				}
			}
		public Boolean? Value
			{
			set
				{
				AddProperty("Value", value);
				}
			}
		public Int32? Pulse_duration
			{
			set
				{
				AddProperty("Pulse_duration", value);
				}
			}
		public Int32? Pulse_polarity_neg
			{
			set
				{
				AddProperty("Pulse_polarity_neg", value);
				}
			}
		public Int32? Dotimerref
			{
			set
				{
				AddProperty("Dotimerref", value);
				}
			}
		public Int32? Scanrate
			{
			set
				{
				AddProperty("Scanrate", value);
				}
			}
		public String Rem_hrdwr_id
			{
			set
				{
				AddProperty("Rem_hrdwr_id", value);
				}
			}
		public Int32? Rem_name
			{
			set
				{
				AddProperty("Rem_name", value);
				}
			}
		/// <summary>
		/// Names passed here keep the property's capitalization, unlike the lowercase names
		/// DaoGcSysSneAi records through AddUsedField.
		/// </summary>
		public String Linkref
			{
			set
				{
				AddProperty("Linkref", value);
				}
			}
		}
	}
