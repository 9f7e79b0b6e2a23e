/*
 * Maps stored GC method rows to method DTOs for a read-only accessor built on the generic active
 * accessor base. The base does the work through the overrides here: AddExcludedFields extends its
 * list of skipped columns, and mapCriteriaToDaoKey builds a key from the application id alone.
 * MapDaoToDto copies each row into a DTO and translates the numeric method type through
 * MapMethodType. Mapping in the other direction throws.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using CommonUtilities = Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using System.Data.OleDb;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    class DtoGcMethodAccessor :
        DtoGcGenericActiveAccessorBase
        <
            IDtoGcMethod, DtoGcMethod, DtoGcMethodCriteria,
            DaoGcMethod, DaoGcMethodAccessor, DaoGcMethodPrimaryKey
        >,
        IDtoGcMethodAccessor
    {
        #region IDtoAccessor Implementation

        protected override void AddExcludedFields()
        {
            base.AddExcludedFields();

            // Calling the base first keeps its entries, and these four column names are then added
            // to the inherited excludedFields collection.
            excludedFields.Add("bin_cyc");
            excludedFields.Add("bin_run");
            excludedFields.Add("bin_blf");
            excludedFields.Add("bin_blh");
        }

        protected override void MapDtoToDao(IDtoGcMethod dto, DaoGcMethod dao)
        {
             // DTOs are never written back through this accessor, so any base operation that
             // reaches this mapping fails with NotSupportedException.
             throw new NotSupportedException();
        }

        protected override void MapDaoToDto(DaoGcMethod dao, DtoGcMethod dto)
        { 
            CommonUtilities.Logging logger = CommonUtilities.Logging.GetInstance();
            CommonUtilities.EH eh = new CommonUtilities.EH(logger);

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dto.ApplicationId = dao.Application_id;
            dto.Id = dao.Method_id;
            dto.MethodType = this.MapMethodType(dao.Method_type);
            dto.Name = dao.Method_name;

            eh.Exit();
        }

        #endregion IDtoAccessor Implementation

        #region Mapping Helpers

        private MethodType MapMethodType(int? type)
        {
            // Only the codes 0, 4 and 8 have named types, so null or any other code, such as 2,
            // yields Unknown.
            if (type.HasValue)
            {
                switch (type.Value)
                {
                    case 0:
                        return MethodType.EZChrom;
                    case 4:
                        return MethodType.Quantra;
                    case 8:
                        return MethodType.SimClock;
                    default:
                        return MethodType.Unknown;
                }
            }

            return MethodType.Unknown;
        }

        #endregion Mapping Helpers

        #region DtoGcGenericActiveAccessorBase Implementation

        protected override DaoGcMethodPrimaryKey mapCriteriaToDaoKey(DtoGcMethodCriteria criteria)
        {
            DaoGcMethodPrimaryKey primaryKey = new DaoGcMethodPrimaryKey()
            {
                Application_id = criteria.ApplicationId,
            };

            return primaryKey;
        }

        #endregion DtoGcGenericActiveAccessorBase Implementation
    }
}
