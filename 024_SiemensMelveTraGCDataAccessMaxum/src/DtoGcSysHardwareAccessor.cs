/*
 * Maps hardware rows of type DaoGcSysHardware to and from DtoGcSysHardware objects, and builds a
 * primary key from a hardware type filter. Both mapping methods pass dao and dto to C.EH's
 * Check_NotNull, run the same six-field copy, then call Exit. The key builder picks a hardware
 * type code from the filter and throws for any filter it has no branch for.
 */
using C = Siemens.MelveTra.GC.CommonUtilities;
using INTF = Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using DAO = Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
	class DtoGcSysHardwareAccessor : DtoGcGenericActiveAccessorBase<INTF.IDtoGcSysHardware,DtoGcSysHardware,INTF.DtoGcSysHardwareCriteria, DAO.DaoGcSysHardware, DAO.DaoGcSysHardwareAccessor, DAO.DaoGcSysHardwarePrimaryKey>, INTF.IDtoGcSysHardwareAccessor
	{
		protected override void MapDtoToDao(INTF.IDtoGcSysHardware dto, DAO.DaoGcSysHardware dao)
		{
			C.Logging logging = C.Logging.GetInstance();
			C.EH eh = new C.EH( logging );

			eh.Check_NotNull( dao, "dao was null" );
			eh.Check_NotNull( dto, "dto was null" );

			dao.Hrdwr_id = dto.HardwareId;
			dao.Type = dto.Type;
			dao.Status = dto.Status;
			dao.Module_id = dto.ModuleId;
			dao.Channel = dto.Channel;
			dao.Pic_id = dto.PicId;

			eh.Exit();
		}

		protected override void MapDaoToDto( DAO.DaoGcSysHardware dao, DtoGcSysHardware dto)
		{
			C.Logging logging = C.Logging.GetInstance();
			C.EH eh = new C.EH( logging );

			eh.Check_NotNull( dao, "dao was null" );
			eh.Check_NotNull( dto, "dto was null" );

			dto.HardwareId = dao.Hrdwr_id;
			dto.Type = dao.Type;
			dto.Status = dao.Status;
			dto.ModuleId = dao.Module_id;
			dto.Channel = dao.Channel;
			dto.PicId = dao.Pic_id;

			eh.Exit();
		}

		protected override DAO.DaoGcSysHardwarePrimaryKey mapCriteriaToDaoKey(INTF.DtoGcSysHardwareCriteria criteria)
		{
			DAO.DaoGcSysHardwarePrimaryKey pk = new DAO.DaoGcSysHardwarePrimaryKey();
			// Each supported filter maps to one HardwareTyp value cast to int: Detector to Analog,
			// PressureController to Cvm and TemperatureController to Digital. The key carries only
			// Type, so it addresses hardware by type rather than by HardwareId.
			if( criteria.Filter == INTF.HardwareTypFilter.Detector)
			{
				pk.Type = (int) INTF.HardwareTyp.Analog;
			}else if( criteria.Filter == INTF.HardwareTypFilter.PressureController )
			{
				pk.Type = (int) INTF.HardwareTyp.Cvm;
			}else if( criteria.Filter == INTF.HardwareTypFilter.TemperatureController )
			{
				pk.Type = (int) INTF.HardwareTyp.Digital;
			}
			else
			{
				// Any other filter value throws NotSupportedException, including one later added
				// to HardwareTypFilter without a matching branch here.
				throw new System.NotSupportedException();
			}
			
			return pk;
		}
	}
}
