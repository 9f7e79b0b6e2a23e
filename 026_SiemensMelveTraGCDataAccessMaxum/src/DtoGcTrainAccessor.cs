/*
 * Maps train records between the data layer and the DTO in both directions, and builds a primary
 * key from search criteria, filling only the key parts that are nonzero.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
    using System;

    internal class DtoGcTrainAccessor : DtoGcGenericAccessorBase<IDtoGcTrain, DtoGcTrain, DtoGcTrainCriteria, DaoGcTrain, DaoGcTrainAccessor, DaoGcTrainPrimaryKey>, IDtoGcTrainAccessor
    {
        protected override void MapDaoToDto(DaoGcTrain dao, DtoGcTrain dto)
        {
            dto.ApplicationId = dao.Application_id;
            // The record's Train_id becomes the DTO Id, and MapDtoToDao writes Id back to
            // Train_id.
            dto.Id = dao.Train_id;
            dto.Name = dao.Train_name;
        }

        protected override void MapDtoToDao(IDtoGcTrain dto, DaoGcTrain dao)
        {
            dao.Application_id = dto.ApplicationId;
            dao.Train_id = dto.Id;
            dao.Train_name = dto.Name;
        }

        protected override DaoGcTrainPrimaryKey mapCriteriaToDaoKey(DtoGcTrainCriteria criteria)
        {
            DaoGcTrainPrimaryKey key = new DaoGcTrainPrimaryKey();
            // Zero counts as no filter for either field, so criteria with both ids at zero yield a
            // key with no parts set.
            if (criteria.ApplicationId != 0)
            {
                key.Application_id = criteria.ApplicationId;
            }
            if (criteria.TrainId != 0)
            {
                key.Train_id = criteria.TrainId;
            }
            return key;
        }
    }
}
