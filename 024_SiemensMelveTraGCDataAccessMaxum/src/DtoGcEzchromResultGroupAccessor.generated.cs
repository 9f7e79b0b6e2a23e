using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
	/// <remarks>
	/// This code is machine generated, any changes made may be lost when re-generating the code.
	/// </remarks>
	internal class DtoGcEzchromResultGroupAccessor : DtoGcGenericActiveAccessorBase<IDtoGcEzchromResultGroup, DtoGcEzchromResultGroup, DtoGcEzchromResultGroupCriteria, DaoGcEzchromResultGroup, DaoGcEzchromResultGroupAccessor, DaoGcEzchromResultGroupPrimaryKey>, IDtoGcEzchromResultGroupAccessor	{
		/// <summary>
		/// Map the properties of the DaoGcEzchromResultGroup object to the DtoGcEzchromResultGroup object.
		/// </summary>
		/// <param name="dao">The DaoGcEzchromResultGroup object to map from.</param>
		/// <param name="dto">The DtoGcEzchromResultGroup object to map to.</param>
		protected override void MapDaoToDto(DaoGcEzchromResultGroup dao, DtoGcEzchromResultGroup dto) {
			// Copies each stored column into the business object. The four coded columns go
			// through the converters below, so callers see enumerations and never raw numbers.
			dto.ApplicationId = dao.Application_id;
			dto.StreamId = dao.Stream_id;
			dto.MethodId = dao.Method_id;
			dto.ChannelId = dao.Channel;
			dto.GroupId = dao.Group_id;
			dto.CycleRuntime = dao.Cycle_runtime;
			dto.GroupName = dao.Group_name;
			dto.GroupType = GroupTypeMapToDto(dao.Group_type);
			dto.ConcentrationUnits = dao.Conc_units;
			dto.Quantize = dao.Quantize;
			dto.ConcentrationFlags = ConcentrationFlagTypeMapToDto(dao.Conc_flags);
			dto.Concentration = dao.Concentration;
			dto.NormalConcentration = dao.Norm_conc;
			dto.GroupQValue = dao.Group_qvalue;
			dto.FitError = FitErrorTypeMapToDto(dao.Fit_error);
			dto.ConcentrationError = ConcentrationErrorTypeMapToDto(dao.Conc_error);
			dto.AreaPercent = dao.Area_percent;
			dto.HeightPercent = dao.Height_percent;
			dto.CorrectedArea = dao.Corrected_area;
			dto.GroupArea = dao.Group_height;
			dto.CurrentRF = dao.Current_rf;

		}

		/// <summary>
		/// Map the properties of the IDtoGcEzchromResultGroup object to the DaoGcEzchromResultGroup object.
		/// </summary>
		/// <param name="dto">The IDtoGcEzchromResultGroup object to map from.</param>
		/// <param name="dao">The DaoGcEzchromResultGroup object to map to.</param>
		protected override void MapDtoToDao(IDtoGcEzchromResultGroup dto, DaoGcEzchromResultGroup dao) {
			// Only the five identifying columns are written to the row. None of the measured
			// values are set by this mapping.
			dao.Application_id = dto.ApplicationId;
			dao.Stream_id = dto.StreamId;
			dao.Method_id = dto.MethodId;
			dao.Channel = dto.ChannelId;
			dao.Group_id = dto.GroupId;

		}

		/// <summary>
		/// Map DtoGcEzchromResultGroupCriteria to DaoGcEzchromResultGroupPrimaryKey.
		/// </summary>
		/// <param name="criteria">The criteria to map to the DaoGcEzchromResultGroup primary key.</param>
		/// <returns>The primary key for the corresponding DaoGcEzchromResultGroup.</returns>
		protected override DaoGcEzchromResultGroupPrimaryKey mapCriteriaToDaoKey(DtoGcEzchromResultGroupCriteria criteria)
		{
			// A zero criteria field means "not given" and leaves that key field at its default.
			// For example, ApplicationId 3 with all other fields 0 gives a key with only
			// Application_id set.
			DaoGcEzchromResultGroupPrimaryKey dao = new DaoGcEzchromResultGroupPrimaryKey();

			if (criteria.ApplicationId != 0) {
				dao.Application_id = criteria.ApplicationId;
			} 
			if (criteria.StreamId != 0) {
				dao.Stream_id = criteria.StreamId;
			} 
			if (criteria.MethodId != 0) {
				dao.Method_id = criteria.MethodId;
			} 
			if (criteria.ChannelId != 0) {
				dao.Channel = criteria.ChannelId;
			} 
			if (criteria.GroupId != 0) {
				dao.Group_id = criteria.GroupId;
			}

			return dao;
		}

		/// <summary>
		/// Stores Peak as 1 and ValleyValley as 2. Any other enumeration value, including Undefined
		/// and Unknown, becomes null.
		/// </summary>
		private static int? GroupTypeMapToDao(GroupType value)
		{
			int? intValue = null;	
			switch(value)
			{
				case GroupType.One:
					intValue = 1;
					break;
				case GroupType.Two:
					intValue = 2;
					break;
			}
			return intValue;
		}

		/// <summary>
		/// A null column gives Undefined, while a stored number other than 1 or 2 gives Unknown, so
		/// the two cases stay apart. A null written by GroupTypeMapToDao reads back as Undefined.
		/// </summary>
		private static GroupType GroupTypeMapToDto(int? value)
		{
			GroupType groupType = GroupType.NULL;	
			if (value != null){// nullable types must always be verified for null
				switch((int)value){
					case 1:
						groupType = GroupType.One;
						break;
					case 2:
						groupType = GroupType.Two;
						break;
					default:
						groupType = GroupType.Unknown;
						break;
				}
			}
			return groupType;
		}
		/// <summary>
		/// The codes are 0, 1 and 5 and are not consecutive. Zero is a real value here (Linear), so
		/// null, not zero, marks the absence of a value.
		/// </summary>
		private static int? ConcentrationFlagTypeMapToDao(ConcentrationFlagType value)
		{
			int? intValue = null;	
			switch(value)
			{
				case ConcentrationFlagType.Zero:
					intValue = 0;
					break;
				case ConcentrationFlagType.One:
					intValue = 1;
					break;
				case ConcentrationFlagType.Five:
					intValue = 5;
					break;
			}
			return intValue;
		}

		/// <summary>
		/// Null gives Undefined, and any code other than 0, 1 or 5 gives Unknown.
		/// </summary>
		private static ConcentrationFlagType ConcentrationFlagTypeMapToDto(int? value)
		{
			ConcentrationFlagType concentrationFlagType = ConcentrationFlagType.NULL;	
			if (value != null){// nullable types must always be verified for null
				switch((int)value){
					case 0:
						concentrationFlagType = ConcentrationFlagType.Zero;
						break;
					case 1:
						concentrationFlagType = ConcentrationFlagType.One;
						break;
					case 5:
						concentrationFlagType = ConcentrationFlagType.Five;
						break;
					default:
						concentrationFlagType = ConcentrationFlagType.Unknown;
						break;
				}
			}
			return concentrationFlagType;
		}
		/// <summary>
		/// Stores NoError as 0, Error as 1 and InvalidIntegration as 64. These are the same codes
		/// the ConcentrationErrorType converters use.
		/// </summary>
		private static int? FitErrorTypeMapToDao(FitErrorType value)
		{
			int? intValue = null;	
			switch(value)
			{
				case FitErrorType.Zero:
					intValue = 0;
					break;
				case FitErrorType.One:
					intValue = 1;
					break;
				case FitErrorType.Sixtyfour:
					intValue = 64;
					break;
			}
			return intValue;
		}

		/// <summary>
		/// Null gives Undefined, and any code other than 0, 1 or 64 gives Unknown. A stored 65, for
		/// example, reads back as Unknown.
		/// </summary>
		private static FitErrorType FitErrorTypeMapToDto(int? value)
		{
			FitErrorType fitErrorType = FitErrorType.NULL;	
			if (value != null){// nullable types must always be verified for null
				switch((int)value){
					case 0:
						fitErrorType = FitErrorType.Zero;
						break;
					case 1:
						fitErrorType = FitErrorType.One;
						break;
					case 64:
						fitErrorType = FitErrorType.Sixtyfour;
						break;
					default:
						fitErrorType = FitErrorType.Unknown;
						break;
				}
			}
			return fitErrorType;
		}
		private static int? ConcentrationErrorTypeMapToDao(ConcentrationErrorType value)
		{
			int? intValue = null;	
			switch(value)
			{
				case ConcentrationErrorType.Zero:
					intValue = 0;
					break;
				case ConcentrationErrorType.One:
					intValue = 1;
					break;
				case ConcentrationErrorType.Sixtyfour:
					intValue = 64;
					break;
			}
			return intValue;
		}

		/// <summary>
		/// Matches FitErrorTypeMapToDto code for code.
		/// </summary>
		private static ConcentrationErrorType ConcentrationErrorTypeMapToDto(int? value)
		{
			ConcentrationErrorType concentrationErrorType = ConcentrationErrorType.NULL;	
			if (value != null){// nullable types must always be verified for null
				switch((int)value){
					case 0:
						concentrationErrorType = ConcentrationErrorType.Zero;
						break;
					case 1:
						concentrationErrorType = ConcentrationErrorType.One;
						break;
					case 64:
						concentrationErrorType = ConcentrationErrorType.Sixtyfour;
						break;
					default:
						concentrationErrorType = ConcentrationErrorType.Unknown;
						break;
				}
			}
			return concentrationErrorType;
		}

	}
}
