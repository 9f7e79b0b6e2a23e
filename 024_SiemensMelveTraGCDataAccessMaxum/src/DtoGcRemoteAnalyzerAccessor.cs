using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// This is the accessor for IDtoGcRemoteAnalyzer which will get information about remote analyzer
    /// </summary>
    internal class DtoGcRemoteAnalyzerAccessor : DtoGcGenericAccessorBase<IDtoGcRemoteAnalyzer, DtoGcRemoteAnalyzer, DtoGcRemoteAnalyzerCriteria, DaoGcAnalyzer, DaoGcAnalyzerAccessor, DaoGcAnalyzerPrimaryKey>, IDtoGcRemoteAnalyzerAccessor
    {
        /// <summary>
        /// Maps dao to dto
        /// </summary>
        /// <param name="dao">the dao to be mapped</param>
        /// <param name="dto">the dto to map to</param>
        protected override void MapDaoToDto(DaoGcAnalyzer dao, DtoGcRemoteAnalyzer dto)
        {
            dto.Id = dao.Anlz_id;
            dto.Name = dao.Anlz_name;
            // Null and 0 both read as GcRemote, but GcRemote is saved as null. A stored 0
            // therefore comes back as null after a round trip.
            dto.Type = AnalyzerTypeMapToDto(dao.Type);
            dto.IpAdddress = dao.Ip_address;
            dto.Loop = dao.Loop;
            dto.Unit = dao.Unit;
            // Status is a direct numeric cast, so stored codes and RemoteAnalyzerStatus values
            // must stay numerically equal.
            dto.Status = AnalyzerStatusTypeMapToDto(dao.Status);
            dto.Version = dao.Version;
            dto.LastBroadcast = dao.Last_broadcast;
        }

        /// <summary>
        /// Maps dto to dao
        /// </summary>
        /// <param name="dto">the dto to be mapped</param>
        /// <param name="dao">the dao to map to</param>
        protected override void MapDtoToDao(IDtoGcRemoteAnalyzer dto, DaoGcAnalyzer dao)
        {
            dao.Anlz_id = dto.Id;
            dao.Anlz_name = dto.Name;
            dao.Type = AnalyzerTypeMapToDao(dto.Type);
            dao.Ip_address = dto.IpAdddress;
            dao.Loop = dto.Loop;
            dao.Unit = dto.Unit;
            dao.Status = AnalyzerStatusTypeMapToDao(dto.Status);
            dao.Version = dto.Version;
            dao.Last_broadcast = dto.LastBroadcast;
        }

        /// <summary>
        /// Maps untyped criteria to dao primary key
        /// </summary>
        /// <param name="criteria">the criteria</param>
        /// <returns>returns the primary key</returns>
        protected override DaoGcAnalyzerPrimaryKey mapCriteriaToDaoKey(DtoGcRemoteAnalyzerCriteria criteria)
        {
            DaoGcAnalyzerPrimaryKey primaryKey = new DaoGcAnalyzerPrimaryKey();

            // An Id of 0 counts as "no id given", and Anlz_id then keeps the new key's default.
            if (criteria.Id != default(int))
            {
                primaryKey.Anlz_id = criteria.Id;
            }
            return primaryKey;
        }

        /// <summary>
        /// Map business logic enum to maxum enum
        /// </summary>
        /// <param name="value">the business logic enum</param>
        /// <returns>return maxum enum</returns>
        private static int? AnalyzerTypeMapToDao(RemoteAnalyzerType value)
        {
            // The codes must match AnalyzerTypeMapToDto pair for pair. Negative codes such as -128
            // are stored as they stand.
            int? result = null;

            switch (value)
            {
                // GcRemote is saved as null, not 0. The reader accepts both.
                case RemoteAnalyzerType.Maxum: result = null; break;
                case RemoteAnalyzerType.Maxum_17: result = 16; break;
                case RemoteAnalyzerType.Maxum_18: result = 17; break;
                case RemoteAnalyzerType.AdhAttachedAnalyzer: result = 18; break;
                case RemoteAnalyzerType.NAU: result = 32; break;
                case RemoteAnalyzerType.NAU_65: result = 64; break;
                case RemoteAnalyzerType.MicroSAM: result = 65; break;
                case RemoteAnalyzerType.CGA: result = 96; break;
                case RemoteAnalyzerType.Quantra: result = 112; break;
                case RemoteAnalyzerType.PGC302: result = -128; break;
                case RemoteAnalyzerType.PGC202: result = -111; break;
                case RemoteAnalyzerType.PGC102: result = -110; break;
                case RemoteAnalyzerType.VirtualAnalyzer: result = -109; break;
                // NotSupported falls through to null, and null reads back as GcRemote. An unknown
                // stored code therefore turns into GcRemote after being read and saved.
                default: result = null; break;
            }

            return result;
        }

        /// <summary>
        /// Map maxum enum to business logic enum
        /// </summary>
        /// <param name="value">the maxum enum</param>
        /// <returns>return business logic enum</returns>
        private static RemoteAnalyzerType AnalyzerTypeMapToDto(int? value)
        {
            RemoteAnalyzerType result = RemoteAnalyzerType.Unknown;

            if (value.HasValue)
            {
                // The switch is on the nullable value. The null case is handled in the else
                // branch, not here.
                switch (value)
                {
                    case 0: result = RemoteAnalyzerType.Maxum; break;
                    case 16: result = RemoteAnalyzerType.Maxum_17; break;
                    case 17: result = RemoteAnalyzerType.Maxum_18; break;
                    case 18: result = RemoteAnalyzerType.AdhAttachedAnalyzer; break;
                    case 32: result = RemoteAnalyzerType.NAU; break;
                    case 64: result = RemoteAnalyzerType.NAU_65; break;
                    case 65: result = RemoteAnalyzerType.MicroSAM; break;
                    case 96: result = RemoteAnalyzerType.CGA; break;
                    case 112: result = RemoteAnalyzerType.Quantra; break;
                    case -128: result = RemoteAnalyzerType.PGC302; break;
                    case -111: result = RemoteAnalyzerType.PGC202; break;
                    case -110: result = RemoteAnalyzerType.PGC102; break;
                    case -109: result = RemoteAnalyzerType.VirtualAnalyzer; break;
                    default: result = RemoteAnalyzerType.Unknown; break;
                }
            }
            else
            {
                result = RemoteAnalyzerType.Maxum;
            }

            return result;
        }

        /// <summary>
        /// Map business logic enum to maxum enum
        /// </summary>
        /// <param name="value">the business logic enum</param>
        /// <returns>return maxum enum</returns>
        private static int? AnalyzerStatusTypeMapToDao(RemoteAnalyzerStatus value)
        {
            int? result = null;

            // Unknown is saved as null. Every other value is saved as its numeric enum value.
            if(value != RemoteAnalyzerStatus.Unknown)
            {
                result = (int)value;
            }

            return result;
        }

        /// <summary>
        /// Map maxum enum to business logic enum
        /// </summary>
        /// <param name="value">the maxum enum</param>
        /// <returns>return business logic enum</returns>
        private static RemoteAnalyzerStatus AnalyzerStatusTypeMapToDto(int? value)
        {
            RemoteAnalyzerStatus result = RemoteAnalyzerStatus.Unknown;

            if(value.HasValue)
            {
                // The cast has no range check. A stored code with no matching RemoteAnalyzerStatus
                // member stays an undefined enum value and does not become Unknown.
                result = (RemoteAnalyzerStatus)value.Value;
            }

            return result;
        }
    }
}
