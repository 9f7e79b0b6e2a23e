/*
 * Converts GC program parameter rows to and from program parameter DTOs for the generic accessor
 * base, which calls the three overrides here. MapDaoToDto and MapDtoToDao copy the same seven
 * fields in opposite directions. The table-to-query type is carried as a nullable integer code on
 * the row and as an enum on the DTO. The two static helpers hold that code table, and a change to
 * either must be mirrored in the other to keep round trips stable. mapCriteriaToDaoKey builds a
 * lookup key from whichever criteria ids are non-zero.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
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

        /// <summary>
        /// Each row field goes to one DTO property, and the Qtype code is decoded so that a null
        /// column becomes NULL and an unlisted code becomes Unknown.
        /// </summary>
        protected override void MapDaoToDto(DaoGcParameter dao, DtoGcProgramParameter dto)
        {
            dto.ApplicationId = dao.Appcontext;
            dto.StreamId = dao.Streamcontext;
            dto.Id = dao.Parameter_id;
            dto.Name = dao.Parameter_name;
            dto.Value = dao.Value;
            dto.IdInQueriedTable = dao.Qid;
            dto.TableToQuery = ProgramParameterTableToQueryTypeMapToDto(dao.Qtype);
        }

        /// <summary>
        /// Mirrors MapDaoToDto field for field, so a DTO that is read and written back keeps its
        /// values as long as its TableToQuery has a code.
        /// </summary>
        protected override void MapDtoToDao(IDtoGcProgramParameter dto, DaoGcParameter dao)
        {
            dao.Appcontext = dto.ApplicationId;
            dao.Streamcontext = dto.StreamId;
            dao.Parameter_id = dto.Id;
            dao.Parameter_name = dto.Name;
            dao.Value = dto.Value;
            dao.Qid = dto.IdInQueriedTable;
            // An Unknown TableToQuery has no case in the encoder and is stored as null, so it
            // reads back as NULL rather than Unknown.
            dao.Qtype = ProgramParameterTableToQueryTypeMapToDao(dto.TableToQuery);
        }

        protected override DaoGcParameterPrimaryKey mapCriteriaToDaoKey(DtoGcProgramParameterCriteria criteria)
        {
            // Zero counts as not given: each zero criterion leaves its key member at the key's
            // default instead of filling it, so criteria with ApplicationId 3 and StreamId 0 set
            // only Appcontext.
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
        /// Encodes the enum as the integer stored in Qtype: NULL gives null, and AI through DO give
        /// the codes 1 to 14 listed below, so FlowingStream gives 10.
        /// </summary>
        private static int? ProgramParameterTableToQueryTypeMapToDao(ProgramParameterTableToQueryType value)
        {
            switch (value)
            {
                case ProgramParameterTableToQueryType.NULL:
                    return null;

                case ProgramParameterTableToQueryType.AI:
                    return 1;

                case ProgramParameterTableToQueryType.DI:
                    return 2;

                case ProgramParameterTableToQueryType.ResultBufferedValue:
                    return 3;

                case ProgramParameterTableToQueryType.ResultSavedValue:
                    return 4;

                case ProgramParameterTableToQueryType.ExternResultSavedValue:
                    return 5;

                case ProgramParameterTableToQueryType.StreamCurrentError:
                    return 6;

                case ProgramParameterTableToQueryType.StreamCurrentWarning:
                    return 7;

                case ProgramParameterTableToQueryType.ApplicationCurrentError:
                    return 8;

                case ProgramParameterTableToQueryType.ApplicationCurrentWarning:
                    return 9;

                case ProgramParameterTableToQueryType.FlowingStream:
                    return 10;

                case ProgramParameterTableToQueryType.ApplicationMode:
                    return 11;

                case ProgramParameterTableToQueryType.ActiveSequenceId:
                    return 12;

                case ProgramParameterTableToQueryType.NextSequenceId:
                    return 13;

                case ProgramParameterTableToQueryType.DO:
                    return 14;
            }

            // Unknown and any enum value without a case reach this line and are stored like NULL.
            return null;
        }

        /// <summary>
        /// Inverse of the encoder: the result starts at NULL, so a null column returns NULL, while
        /// a present code is switched on.
        /// </summary>
        private static ProgramParameterTableToQueryType ProgramParameterTableToQueryTypeMapToDto(int? value)
        {
            ProgramParameterTableToQueryType result = ProgramParameterTableToQueryType.NULL;

            if (value != null)
            {
                // The null check above ensures the cast finds a value.
                int nonNullable = (int)value;
                switch (nonNullable)
                {
                    case 1:
                        result = ProgramParameterTableToQueryType.AI;
                        break;
                    case 2:
                        result = ProgramParameterTableToQueryType.DI;
                        break;
                    case 3:
                        result = ProgramParameterTableToQueryType.ResultBufferedValue;
                        break;
                    case 4:
                        result = ProgramParameterTableToQueryType.ResultSavedValue;
                        break;
                    case 5:
                        result = ProgramParameterTableToQueryType.ExternResultSavedValue;
                        break;
                    case 6:
                        result = ProgramParameterTableToQueryType.StreamCurrentError;
                        break;
                    case 7:
                        result = ProgramParameterTableToQueryType.StreamCurrentWarning;
                        break;
                    case 8:
                        result = ProgramParameterTableToQueryType.ApplicationCurrentError;
                        break;
                    case 9:
                        result = ProgramParameterTableToQueryType.ApplicationCurrentWarning;
                        break;
                    case 10:
                        result = ProgramParameterTableToQueryType.FlowingStream;
                        break;
                    case 11:
                        result = ProgramParameterTableToQueryType.ApplicationMode;
                        break;
                    case 12:
                        result = ProgramParameterTableToQueryType.ActiveSequenceId;
                        break;
                    case 13:
                        result = ProgramParameterTableToQueryType.NextSequenceId;
                        break;
                    case 14:
                        result = ProgramParameterTableToQueryType.DO;
                        break;
                    default:
                        // Any code outside 1 to 14, such as 0 or 15, becomes Unknown, which the
                        // encoder turns back into null.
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
