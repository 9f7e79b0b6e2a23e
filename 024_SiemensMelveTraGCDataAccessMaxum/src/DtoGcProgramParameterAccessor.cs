using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Maps stored parameter records to program parameter objects and back. The queried table is
    /// stored as a nullable integer code, and the two helpers below convert it in each direction.
    /// </summary>
    class DtoGcProgramParameterAccessor :
        DtoGcGenericAccessorBase
        <
        IDtoGcProgramParameter, DtoGcProgramParameter, DtoGcProgramParameterCriteria,
        DaoGcParameter, DaoGcParameterAccessor, DaoGcParameterPrimaryKey
        >,
        IDtoGcProgramParameterAccessor
    {
        #region Member Functions

        #region Overrides

        protected override void MapDaoToDto(DaoGcParameter dao, DtoGcProgramParameter dto)
        {
            dto.ApplicationId = dao.Appcontext;
            dto.StreamId = dao.Streamcontext;
            dto.Id = dao.Parameter_id;
            dto.Name = dao.Parameter_name;
            dto.Value = dao.Value;
            dto.IdInQueriedTable = dao.Qid;
            // A missing code reads as None. A code outside 1 to 14 reads as Unknown, so the two
            // cases stay distinct.
            dto.TableToQuery = ProgramParameterTableToQueryTypeMapToDto(dao.Qtype);
        }

        protected override void MapDtoToDao(IDtoGcProgramParameter dto, DaoGcParameter dao)
        {
            dao.Appcontext = dto.ApplicationId;
            dao.Streamcontext = dto.StreamId;
            dao.Parameter_id = dto.Id;
            dao.Parameter_name = dto.Name;
            dao.Value = dto.Value;
            dao.Qid = dto.IdInQueriedTable;
            dao.Qtype = ProgramParameterTableToQueryTypeMapToDao(dto.TableToQuery);
        }

        /// <summary>
        /// A zero in any criteria field means "not set", so that field is left off the key. This
        /// means an id of 0 can never be searched for. A criteria object with every field at zero
        /// yields an empty key.
        /// </summary>
        protected override DaoGcParameterPrimaryKey mapCriteriaToDaoKey(DtoGcProgramParameterCriteria criteria)
        {
            DaoGcParameterPrimaryKey key = new DaoGcParameterPrimaryKey();

            if (criteria.ApplicationId != 0)
            {
                key.Appcontext = criteria.ApplicationId;
            }

            if (criteria.StreamId != 0)
            {
                key.Streamcontext = criteria.StreamId;
            }

            if (criteria.Id != 0)
            {
                key.Parameter_id = criteria.Id;
            }

            return key;
        }

        #endregion Overrides

        #region Mapping Helpers

        /// <summary>
        /// The codes 1 to 14 must stay in step with ProgramParameterTableToQueryTypeMapToDto.
        /// Changing one side alone corrupts stored records on the next save.
        /// </summary>
        private static int? ProgramParameterTableToQueryTypeMapToDao(ProgramParameterTableToQueryType value)
        {
            switch (value)
            {
                case ProgramParameterTableToQueryType.None:
                    // Null in the column means no table is queried.
                    return null;

                case ProgramParameterTableToQueryType.Configuration:
                    return 1;

                case ProgramParameterTableToQueryType.GcPrograms:
                    return 2;

                case ProgramParameterTableToQueryType.GcComponentGroups:
                    return 3;

                case ProgramParameterTableToQueryType.GcMethods:
                    return 4;

                case ProgramParameterTableToQueryType.GcComponents:
                    return 5;

                case ProgramParameterTableToQueryType.GcIntegrationAlgorithms:
                    return 6;

                case ProgramParameterTableToQueryType.GcIntegrationParameters:
                    return 7;

                case ProgramParameterTableToQueryType.GcDetectors:
                    return 8;

                case ProgramParameterTableToQueryType.GcSignals:
                    return 9;

                case ProgramParameterTableToQueryType.GcValves:
                    return 10;

                case ProgramParameterTableToQueryType.GcRemoteDevices:
                    return 11;

                case ProgramParameterTableToQueryType.GcServices:
                    return 12;

                case ProgramParameterTableToQueryType.GcSoftwareServices:
                    return 13;

                case ProgramParameterTableToQueryType.GcUsers:
                    return 14;
            }

            // Reached for Unknown and any value not listed. A record read with an unrecognised
            // code, such as 15, is therefore written back with null rather than 15.
            return null;
        }

        /// <summary>
        /// Returns None for null and Unknown for any other code not listed, including 0 and
        /// negative values.
        /// </summary>
        private static ProgramParameterTableToQueryType ProgramParameterTableToQueryTypeMapToDto(int? value)
        {
            ProgramParameterTableToQueryType result = ProgramParameterTableToQueryType.None;

            if (value != null)
            {
                int nonNullable = (int)value;
                switch (nonNullable)
                {
                    case 1:
                        result = ProgramParameterTableToQueryType.Configuration;
                        break;
                    case 2:
                        result = ProgramParameterTableToQueryType.GcPrograms;
                        break;
                    case 3:
                        result = ProgramParameterTableToQueryType.GcComponentGroups;
                        break;
                    case 4:
                        result = ProgramParameterTableToQueryType.GcMethods;
                        break;
                    case 5:
                        result = ProgramParameterTableToQueryType.GcComponents;
                        break;
                    case 6:
                        result = ProgramParameterTableToQueryType.GcIntegrationAlgorithms;
                        break;
                    case 7:
                        result = ProgramParameterTableToQueryType.GcIntegrationParameters;
                        break;
                    case 8:
                        result = ProgramParameterTableToQueryType.GcDetectors;
                        break;
                    case 9:
                        result = ProgramParameterTableToQueryType.GcSignals;
                        break;
                    case 10:
                        result = ProgramParameterTableToQueryType.GcValves;
                        break;
                    case 11:
                        result = ProgramParameterTableToQueryType.GcRemoteDevices;
                        break;
                    case 12:
                        result = ProgramParameterTableToQueryType.GcServices;
                        break;
                    case 13:
                        result = ProgramParameterTableToQueryType.GcSoftwareServices;
                        break;
                    case 14:
                        result = ProgramParameterTableToQueryType.GcUsers;
                        break;
                    default:
                        result = ProgramParameterTableToQueryType.Unknown;
                        break;
                }
            }

            return result;
        }

        #endregion Mapping Helpers

        #endregion Member Functions
    }
}
