/*
 * Reads stream state rows of type DaoGcStream into DtoGcStreamState objects for the business
 * layer, and does not support writing them back. It adds the bin_hdr column to the excluded fields
 * and copies twelve fields straight across when reading. Any attempt to map a DTO back into a row
 * throws.
 */
using C = Siemens.MelveTra.GC.CommonUtilities;
using INTF = Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using DAO = Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
	class DtoGcStreamStateAccessor : DtoGcGenericActiveAccessorBase<INTF.IDtoGcStreamState,DtoGcStreamState,INTF.DtoGcStreamStateCriteria, DAO.DaoGcStream, DAO.DaoGcStreamAccessor, DAO.DaoGcStreamPrimaryKey>, INTF.IDtoGcStreamStateAccessor
	{
		/// <summary>
		/// Adds bin_hdr to the inherited excludedFields collection; this is the only column this
		/// accessor names there.
		/// </summary>
		protected override void AddExcludedFields()
		{
			excludedFields.Add( "bin_hdr" );
		}

		/// <summary>
		/// This is a plain one-to-one copy: the stream id goes into Id and the stream name into
		/// Name. The error, warning and cycle time fields keep their current and previous pairs,
		/// and the completion flag and time come across unchanged.
		/// </summary>
		protected override void MapDaoToDto( DAO.DaoGcStream dao, DtoGcStreamState dto )
		{
			dto.ApplicationId = dao.Application_id;
			dto.Id = dao.Stream_id;
			dto.Name = dao.Stream_name;
			dto.Calibrate = dao.Calibrate;
			dto.CurrentError = dao.Curr_error;
			dto.CurrentWarning = dao.Curr_warning;
			dto.PreviousError = dao.Prev_error;
			dto.PreviousWarning = dao.Prev_warning;
			dto.CurrentCycletime = dao.Current_cyctime;
			dto.PreviousCycletime = dao.Previous_cyctime;
			dto.CompleteFlag = dao.Complete_flag;
			dto.CompleteTime = dao.Complete_time;
		}

		protected override void MapDtoToDao(INTF.IDtoGcStreamState dto, DAO.DaoGcStream dao)
		{
			// Stream state is read-only through this accessor, so any write path that reaches this
			// mapping fails with NotSupportedException.
			throw new System.NotSupportedException();
		}

		protected override DAO.DaoGcStreamPrimaryKey mapCriteriaToDaoKey(INTF.DtoGcStreamStateCriteria criteria)
		{
			DAO.DaoGcStreamPrimaryKey pk = new DAO.DaoGcStreamPrimaryKey();
			return pk;
		}

		private static INTF.StreamStatus StreamStatusMapToDto( int? value )
		{
			INTF.StreamStatus retVal = INTF.StreamStatus.NULL;
			if( value != null )
			{
				switch( value )
				{
					case 0:
						retVal = INTF.StreamStatus.NoFaultsOrWarnings;
						break;
					case 1:
						retVal = INTF.StreamStatus.Warnings;
						break;
					case 2:
						retVal = INTF.StreamStatus.Faults;
						break;
					case 3:
						retVal = INTF.StreamStatus.FaultsAndWarnings;
						break;
					default:
						retVal = INTF.StreamStatus.Unknown;
						break;
				}
			}
			return retVal;
		}
	}
}
