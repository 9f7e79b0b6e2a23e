/*
 * Maps train element rows to and from business objects. The generic base drives reads and writes
 * and calls the two mapping methods here. The element type is stored as a nullable integer code
 * and translated by two private switches, which must stay in step so that a value written can be
 * read back. The lookup key carries only an application and a train.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver43.DataMapper {
    using System;
    using System.Data.SqlClient;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.DataAccess.Maxum;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
    
    
    internal class DtoGcTrainElementAccessor : DtoGcGenericAccessorBase<IDtoGcTrainElement, DtoGcTrainElement, DtoGcTrainElementCriteria, DaoGcTrainElement, DaoGcTrainElementAccessor, DaoGcTrainElementPrimaryKey>, IDtoGcTrainElementAccessor {
        
        /// <summary>
        /// Element_name is copied onto the business object here, as MapDtoToDao writes
        /// Name into it.
        /// </summary>
        protected override void MapDaoToDto(DaoGcTrainElement dao, DtoGcTrainElement dto) {
            dto.ApplicationId = dao.Application_id;
            dto.TrainId = dao.Train_id;
            // The row's Element_id becomes Id and Element_reference_id becomes ElementId;
            // MapDtoToDao reverses the same pairing.
            dto.Id = dao.Element_id;
            dto.ElementId = dao.Element_reference_id;
            dto.Name = dao.Element_name;
            dto.ElementType = TrainModuleTypeMapToDto(dao.Element_type);
        }
        
        protected override void MapDtoToDao(IDtoGcTrainElement dto, DaoGcTrainElement dao) {
            dao.Application_id = dto.ApplicationId;
            dao.Train_id = dto.TrainId;
            dao.Element_id = dto.Id;
            dao.Element_name = dto.Name;
            dao.Element_reference_id = dto.ElementId;
            dao.Element_type = TrainModuleTypeMapToDao(dto.ElementType);
        }
        
        /// <summary>
        /// Only the application and train ids are filled; the element id is left unset in the key.
        /// </summary>
        protected override DaoGcTrainElementPrimaryKey mapCriteriaToDaoKey(DtoGcTrainElementCriteria criteria) {
            return new DaoGcTrainElementPrimaryKey {
                Application_id = criteria.ApplicationId, 
                Train_id = criteria.TrainId};
        }
        
        /// <summary>
        /// Program is stored as null, and Ai through DbFunction as 1 to 11. Any value with no case,
        /// such as Unknown, also stays null, so Unknown written and then read back returns as
        /// Program.
        /// </summary>
        private static Nullable<int> TrainModuleTypeMapToDao(TrainElementType value) {
            Nullable<int> outValue = default(Nullable<int>);
            switch (value) {
                case TrainElementType.Program:
                    // Explicitly null, the same as the start value, so Program and unhandled
                    // values look the same in the column.
                    outValue = default(Nullable<int>);
                    break;
                case TrainElementType.Ai:
                    outValue = 1;
                    break;
                case TrainElementType.Ao:
                    outValue = 2;
                    break;
                case TrainElementType.Di:
                    outValue = 3;
                    break;
                case TrainElementType.Do:
                    outValue = 4;
                    break;
                case TrainElementType.Temperature:
                    outValue = 5;
                    break;
                case TrainElementType.Detector:
                    outValue = 6;
                    break;
                case TrainElementType.Pressure:
                    outValue = 7;
                    break;
                case TrainElementType.Column:
                    outValue = 8;
                    break;
                case TrainElementType.Stream:
                    outValue = 9;
                    break;
                case TrainElementType.Method:
                    outValue = 10;
                    break;
                case TrainElementType.DbFunction:
                    outValue = 11;
                    break;
            }
            return outValue;
        }
        
        /// <summary>
        /// Inverse of TrainModuleTypeMapToDao: null gives Program, 1 to 11 give the matching type,
        /// and any other number gives Unknown. For example, 0 or 12 read as Unknown rather than
        /// Program.
        /// </summary>
        private static TrainElementType TrainModuleTypeMapToDto(Nullable<int> value) {
            TrainElementType outValue = TrainElementType.Program;
            if ((value.HasValue == true)) {
                switch (value.Value) {
                    case 1:
                        outValue = TrainElementType.Ai;
                        break;
                    case 2:
                        outValue = TrainElementType.Ao;
                        break;
                    case 3:
                        outValue = TrainElementType.Di;
                        break;
                    case 4:
                        outValue = TrainElementType.Do;
                        break;
                    case 5:
                        outValue = TrainElementType.Temperature;
                        break;
                    case 6:
                        outValue = TrainElementType.Detector;
                        break;
                    case 7:
                        outValue = TrainElementType.Pressure;
                        break;
                    case 8:
                        outValue = TrainElementType.Column;
                        break;
                    case 9:
                        outValue = TrainElementType.Stream;
                        break;
                    case 10:
                        outValue = TrainElementType.Method;
                        break;
                    case 11:
                        outValue = TrainElementType.DbFunction;
                        break;
                    // Codes outside 1 to 11 land here instead of raising an error.
                    default:
                        outValue = TrainElementType.Unknown;
                        break;
                }
            }
            return outValue;
        }
    }
}
