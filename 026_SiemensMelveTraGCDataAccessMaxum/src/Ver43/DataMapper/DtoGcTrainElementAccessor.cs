/*
 * Maps train-element records between the data layer and DtoGcTrainElement in both directions, on
 * top of DtoGcGenericAccessorBase. Plain fields are copied one to one. The element type is
 * converted between the stored nullable integer code and TrainElementType by two private helpers
 * that mirror each other for codes 1 to 11. Search criteria become a key made only from the
 * application and train ids, without an element id.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver43.DataMapper
{
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
    using System;

    internal class DtoGcTrainElementAccessor : DtoGcGenericAccessorBase<IDtoGcTrainElement, DtoGcTrainElement, DtoGcTrainElementCriteria, DaoGcTrainElement, DaoGcTrainElementAccessor, DaoGcTrainElementPrimaryKey>, IDtoGcTrainElementAccessor
    {
        /// <summary>
        /// Element_name is written by MapDtoToDao and read back here into the DTO Name.
        /// </summary>
        protected override void MapDaoToDto(DaoGcTrainElement dao, DtoGcTrainElement dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.TrainId = dao.Train_id;
            // Two ids cross over here: the record's Element_id becomes the DTO Id, while
            // Element_reference_id becomes the DTO ElementId. MapDtoToDao reverses the same
            // pairing.
            dto.Id = dao.Element_id;
            dto.Name = dao.Element_name;
            dto.ElementId = dao.Element_reference_id;
            dto.ElementType = TrainModuleTypeMapToDto(dao.Element_type);
        }

        protected override void MapDtoToDao(IDtoGcTrainElement dto, DaoGcTrainElement dao)
        {
            dao.Application_id = dto.ApplicationId;
            dao.Train_id = dto.TrainId;
            dao.Element_id = dto.Id;
            dao.Element_name = dto.Name;
            dao.Element_reference_id = dto.ElementId;
            dao.Element_type = TrainModuleTypeMapToDao(dto.ElementType);
        }

        protected override DaoGcTrainElementPrimaryKey mapCriteriaToDaoKey(DtoGcTrainElementCriteria criteria)
        {
            // Unlike the train accessor, both parts are set unconditionally, so a zero in the
            // criteria is copied into the key as zero.
            return new DaoGcTrainElementPrimaryKey { Application_id = criteria.ApplicationId, Train_id = criteria.TrainId };
        }

        private static int? TrainModuleTypeMapToDao(TrainElementType value)
        {
            // Undefined and any member without a case, such as Unknown, leave rvalue null. The
            // listed members map to codes 1 through 11 in the order of the cases.
            int? rvalue = null;
            switch (value)
            {
                case TrainElementType.Undefined:
                    rvalue = null;
                    break;

                case TrainElementType.FeedModule:
                    rvalue = 1;
                    break;

                case TrainElementType.FemtoAGCModule:
                    rvalue = 2;
                    break;

                case TrainElementType.AgilentDAQModule:
                    rvalue = 3;
                    break;

                case TrainElementType.AlarmHandlerModule:
                    rvalue = 4;
                    break;

                case TrainElementType.ProcessControlModule:
                    rvalue = 5;
                    break;

                case TrainElementType.ProPortMS20Module:
                    rvalue = 6;
                    break;

                case TrainElementType.CP2002MSModule:
                    rvalue = 7;
                    break;

                case TrainElementType.SysCondModule:
                    rvalue = 8;
                    break;

                case TrainElementType.HydroPAModule:
                    rvalue = 9;
                    break;

                case TrainElementType.LogReportModule:
                    rvalue = 10;
                    break;

                case TrainElementType.SyneoAlarmHandlerModule:
                    rvalue = 11;
                    break;
            }
            return rvalue;
        }

        private static TrainElementType TrainModuleTypeMapToDto(int? value)
        {
            // Null input stays Undefined. Codes 1 to 11 return the matching member, and anything
            // else, such as 0 or 12, reaches the Unknown assignment below. Round trip: FeedModule
            // is stored as 1 and read back as FeedModule, whereas Unknown is stored as null and
            // read back as Undefined.
            TrainElementType rvalue = TrainElementType.Undefined;
            if (value.HasValue)
            {
                int? nullable = value;
                switch (nullable.HasValue ? nullable.GetValueOrDefault() : 0)
                {
                    case 1:
                        rvalue = TrainElementType.FeedModule;
                        return rvalue;

                    case 2:
                        rvalue = TrainElementType.FemtoAGCModule;
                        return rvalue;

                    case 3:
                        rvalue = TrainElementType.AgilentDAQModule;
                        return rvalue;

                    case 4:
                        rvalue = TrainElementType.AlarmHandlerModule;
                        return rvalue;

                    case 5:
                        rvalue = TrainElementType.ProcessControlModule;
                        return rvalue;

                    case 6:
                        rvalue = TrainElementType.ProPortMS20Module;
                        return rvalue;

                    case 7:
                        rvalue = TrainElementType.CP2002MSModule;
                        return rvalue;

                    case 8:
                        rvalue = TrainElementType.SysCondModule;
                        return rvalue;

                    case 9:
                        rvalue = TrainElementType.HydroPAModule;
                        return rvalue;

                    case 10:
                        rvalue = TrainElementType.LogReportModule;
                        return rvalue;

                    case 11:
                        rvalue = TrainElementType.SyneoAlarmHandlerModule;
                        return rvalue;
                }
                // Reached only for a non-null code that matched none of the cases.
                rvalue = TrainElementType.Unknown;
            }
            return rvalue;
        }
    }
}
