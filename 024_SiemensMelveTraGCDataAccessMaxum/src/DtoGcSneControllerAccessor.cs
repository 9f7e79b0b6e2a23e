/*
 * Converts SNE controller records between the generated DAO row type and the business DTO by
 * supplying the three mapping hooks that the generic accessor base calls. Plain columns are copied
 * one to one. Type and status codes go through the shared InterfaceEnumsConverters, and load
 * option and load status use the private nullable-int tables at the end of the class. An insert is
 * followed by an update of the same object. Lookups build a primary key from the criteria Id.
 */
using System;
using System.Data;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using System.Runtime.ExceptionServices;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcSneControllerAccessor : DtoGcGenericAccessorBase<

        IDtoGcSneController,
        DtoGcSneController,
        DtoGcSneControllerCriteria,
        DaoGcSneCtrl,
        DaoGcSneCtrlAccessor,
        DaoGcSneCtrlPrimaryKey
        >, IDtoGcSneControllerAccessor
    {
        /// <summary>
        /// Runs the base insert and, only when it reports success, a base update with the same dto.
        /// The insert's result is returned and the update's result is discarded, so the caller sees
        /// true even if the update does not succeed.
        /// </summary>
        public override bool InsertObject(IDtoGcSneController dto)
        {

            bool result = base.InsertObject(dto);
      
            if (result)
            {
                base.UpdateObject(dto);
            }
            return result;
           
        }
      


        /// <summary>
        /// Copies every column of the row into the DTO. The two load fields go through the local
        /// tables, so a stored load code outside the known range arrives as Unknown rather than
        /// raising an error.
        /// </summary>
        protected override void MapDaoToDto(DaoGcSneCtrl dao, DtoGcSneController dto)
        {
            dto.Id = dao.Id;
            dto.Name = dao.Sne_name;
            dto.Type =InterfaceEnumsConverters.SneTypeMapToDto( dao.Sne_type);
            dto.SerialNumber = dao.Serial_number;
            dto.SneVersion = dao.Sne_version;
            dto.OsVersion = dao.Os_version;
            dto.Status =  InterfaceEnumsConverters.SneStatusTypeMapToDto(dao.Status);
            dto.SneConfig = dao.Sne_config;
            dto.Simulation = dao.Simulation;
            dto.LoadOption = SneLoadOptionTypeMapToDto(dao.Load_option);
            dto.LoadStatus = SneLoadStatusTypeMapToDto(dao.Load_status);
            dto.SimMethod = dao.Sim_method;
        }

        /// <summary>
        /// Mirror of MapDaoToDto, field for field. Id is written from the DTO as well, so the DTO
        /// supplies the row's key.
        /// </summary>
        protected override void MapDtoToDao(IDtoGcSneController dto, DaoGcSneCtrl dao)
        { 

            dao.Id = dto.Id;
            dao.Sne_name = dto.Name;
            dao.Sne_type = InterfaceEnumsConverters.SneTypeMapToDao(dto.Type);
            dao.Serial_number = dto.SerialNumber;
            dao.Sne_version = dto.SneVersion;
            dao.Os_version = dto.OsVersion;
            dao.Status = InterfaceEnumsConverters.SneStatusTypeMapToDao(dto.Status);
            dao.Sne_config = dto.SneConfig;
            dao.Simulation = dto.Simulation;
            dao.Load_option = SneLoadOptionTypeMapToDao(dto.LoadOption);
            dao.Load_status = SneLoadStatusTypeMapToDao(dto.LoadStatus);
            dao.Sim_method = dto.SimMethod;

        }

        /// <summary>
        /// An Id of 0 counts as "not given" and leaves the key's Id at whatever a new key holds by
        /// default.
        /// </summary>
        protected override DaoGcSneCtrlPrimaryKey mapCriteriaToDaoKey(DtoGcSneControllerCriteria criteria)
        {

            var pkDao = new DaoGcSneCtrlPrimaryKey();

            if (criteria.Id != 0)
            {
                pkDao.Id = criteria.Id;
            }

            return pkDao;
        }


        #region Mapping

        /// <summary>
        /// NULL and any member not listed below, such as Unknown, become null. The three load
        /// options become 0, 1 and 2.
        /// </summary>
        private static int? SneLoadOptionTypeMapToDao(SneLoadOptionType value)
        {
            int? mapped_value = null;

            switch (value)
            {
                case SneLoadOptionType.NULL: mapped_value = null; break;
                case SneLoadOptionType.TftpLoadOption: mapped_value = 0; break;
                case SneLoadOptionType.OsLoad: mapped_value = 1; break;
                case SneLoadOptionType.AppLoad: mapped_value = 2; break;
            }

            return mapped_value;
        }

        /// <summary>
        /// Null reads as NULL, 0 to 2 map back to their options, and any other number reads as
        /// Unknown. For example, a stored 5 becomes Unknown, which SneLoadOptionTypeMapToDao then
        /// writes back as null.
        /// </summary>
        private static SneLoadOptionType SneLoadOptionTypeMapToDto(int? value)
        {
            SneLoadOptionType mapped_value = SneLoadOptionType.NULL;

            if (value.HasValue)
            {
                switch (value.Value)
                {
                    case 0: mapped_value = SneLoadOptionType.TftpLoadOption; break;
                    case 1: mapped_value = SneLoadOptionType.OsLoad; break;
                    case 2: mapped_value = SneLoadOptionType.AppLoad; break;
                    default: mapped_value = SneLoadOptionType.Unknown; break;
                }
            }
            return mapped_value;
        }

        /// <summary>
        /// Uses the same scheme for load status with codes 0 to 7. NULL and unlisted members,
        /// Unknown included, become null.
        /// </summary>
        private static int? SneLoadStatusTypeMapToDao(SneLoadStatusType value)
        {
            int? mapped_value = null;

            switch (value)
            {
                case SneLoadStatusType.NULL: mapped_value = null; break;
                case SneLoadStatusType.Complete: mapped_value = 0; break;
                case SneLoadStatusType.OsLoading: mapped_value = 1; break;
                case SneLoadStatusType.AppLoading: mapped_value = 2; break;
                case SneLoadStatusType.DataLoading: mapped_value = 3; break;
                case SneLoadStatusType.ErasingFlash: mapped_value = 4; break;
                case SneLoadStatusType.ProgrammingFlash: mapped_value = 5; break;
                case SneLoadStatusType.Error: mapped_value = 6; break;
                case SneLoadStatusType.VerifyFileExists: mapped_value = 7; break;
            }

            return mapped_value;
        }

        /// <summary>
        /// Null reads as NULL, codes 0 to 7 map to their states, and any other code, such as 8,
        /// reads as Unknown.
        /// </summary>
        private static SneLoadStatusType SneLoadStatusTypeMapToDto(int? value)
        {
            SneLoadStatusType mapped_value = SneLoadStatusType.NULL;

            if (value.HasValue)
            {
                switch (value.Value)
                {
                    case 0: mapped_value = SneLoadStatusType.Complete; break;
                    case 1: mapped_value = SneLoadStatusType.OsLoading; break;
                    case 2: mapped_value = SneLoadStatusType.AppLoading; break;
                    case 3: mapped_value = SneLoadStatusType.DataLoading; break;
                    case 4: mapped_value = SneLoadStatusType.ErasingFlash; break;
                    case 5: mapped_value = SneLoadStatusType.ProgrammingFlash; break;
                    case 6: mapped_value = SneLoadStatusType.Error; break;
                    case 7: mapped_value = SneLoadStatusType.VerifyFileExists; break;
                    default: mapped_value = SneLoadStatusType.Unknown; break;
                }
            }

            return mapped_value;
        }

        #endregion Mapping

    }
}
