/*
 * Maps Sne controller rows to and from business-layer controller objects by overriding the mapping
 * hooks of the generic accessor base. Type and status go through shared converters. Load option
 * and load status are translated here between enums and nullable integer codes, with null standing
 * for Unknown in both directions. Inserting also sends an update of the same object right after a
 * successful insert.
 */
using System;
using System.Linq;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Provides basic database reads
    /// </summary>
    class DtoGcSneControllerAccessor : DtoGcGenericAccessorBase<IDtoGcSneController, DtoGcSneController,
                                                          DtoGcSneControllerCriteria, DaoGcSneCtrl, DaoGcSneCtrlAccessor, DaoGcSneCtrlPrimaryKey>,
                                       IDtoGcSneControllerAccessor
    {
        /// <summary>
        /// The update runs only after a successful insert, and its result is ignored. The return
        /// value therefore reflects the insert alone, while the same dto's columns are written a
        /// second time by the update.
        /// </summary>
        public override bool InsertObject(IDtoGcSneController dto)
        {
            bool rValue = base.InsertObject(dto);
            if (rValue == true)
            {
                base.UpdateObject(dto);
            }
            return rValue;
        }

        #region Mapping
        /// <summary>
        /// Maps from a Dao object to a Dto object 
        /// </summary>
        /// <param name="dao">Source Dao object</param>
        /// <param name="dto">Target Dto object</param>
        protected override void MapDaoToDto(DaoGcSneCtrl dao, DtoGcSneController dto)
        {
            dto.Id = dao.Id;
            dto.Name = dao.Sne_name;
            dto.Type = InterfaceEnumsConverters.SneTypeMapToDto(dao.Sne_type);
            dto.SerialNumber = dao.Serial_number;
            dto.SneVersion = dao.Sne_version;
            dto.OsVersion = dao.Os_version;
            dto.Status = InterfaceEnumsConverters.SneStatusTypeMapToDto(dao.Status);
            dto.SneConfig = dao.Sne_config;
            dto.Simulation = dao.Simulation;
            // A null column maps to Unknown, and a code outside the defined range maps to Invalid,
            // so a missing value and a bad one stay distinguishable.
            dto.LoadOption = SneLoadOptionTypeMapToDto(dao.Load_option);
            dto.LoadStatus = SneLoadStatusTypeMapToDto(dao.Load_status);
            dto.SimMethod = dao.Sim_method;
        }

        /// <summary>
        /// Maps the Dto to the Dao object
        /// </summary>
        /// <param name="dto">Source Dto object</param>
        /// <param name="dao">Target Dao object</param>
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
            // Unknown, and any enum value the switch does not list, is written as null.
            dao.Load_option = SneLoadOptionTypeMapToDao(dto.LoadOption);
            dao.Load_status = SneLoadStatusTypeMapToDao(dto.LoadStatus);
            dao.Sim_method = dto.SimMethod;
        }

        /// <summary>
        /// We need to extract all the relevant data out of the dto and wrap it in a properly configured primarykey
        /// </summary>
        /// <param name="criteria">The dto with source data</param>
        /// <returns>The Dao PK</returns>
        protected override DaoGcSneCtrlPrimaryKey mapCriteriaToDaoKey(DtoGcSneControllerCriteria criteria)
        {
            // A criteria Id of 0 is treated as no Id given and leaves the key's Id untouched; any
            // other value is copied into the key.
            DaoGcSneCtrlPrimaryKey key = new DaoGcSneCtrlPrimaryKey();
            //We can construct very selective queries, just by filling in the PK partially. Try it.
            if (criteria.Id != 0)
            {
                key.Id = criteria.Id;
            }
            return key;
        }

        #endregion Mapping

        /// <summary>
        /// Unknown maps to null and the three defined options map to 0, 1 and 2. The switch has no
        /// default, so any other value, such as Invalid, also stays null. As a result, Invalid is
        /// written as null and reads back as Unknown.
        /// </summary>
        private static int? SneLoadOptionTypeMapToDao(SneLoadOptionType value)
        {
            int? rvalue = null;
            switch (value)
            {
                case SneLoadOptionType.Unknown:
                rvalue = null;
                    break;
                case SneLoadOptionType.OdfsOnly:
                    rvalue = 0;
                    break;
                case SneLoadOptionType.SettingsOnly:
                    rvalue = 1;
                    break;
                case SneLoadOptionType.Both:
                    rvalue = 2;
                    break;
            }

            return rvalue;
        }

        /// <summary>
        /// Null becomes Unknown and codes 0 to 2 become the defined options. Any other stored code,
        /// for example 5, becomes Invalid.
        /// </summary>
        private static SneLoadOptionType SneLoadOptionTypeMapToDto(int? value)
        {
            SneLoadOptionType rValue = SneLoadOptionType.Unknown;
            if (value != null)
            {
                switch (value)
                {
                    case 0:
                        rValue = SneLoadOptionType.OdfsOnly;
                        break;
                    case 1:
                        rValue = SneLoadOptionType.SettingsOnly;
                        break;
                    case 2:
                        rValue = SneLoadOptionType.Both;
                        break;
                    default:
                        rValue = SneLoadOptionType.Invalid;
                        break;
                } //switch
            } //if != null
            return rValue;
        }

        /// <summary>
        /// Codes 0 to 7 follow the listed enum cases in order. Unknown, and anything unlisted such
        /// as Invalid, is written as null.
        /// </summary>
        private static int? SneLoadStatusTypeMapToDao(SneLoadStatusType value)
        {
            int? rvalue = null;
            switch (value)
            {
                case SneLoadStatusType.Unknown:
                    rvalue = null;
                    break;
                case SneLoadStatusType.OdfsLoaded:
                    rvalue = 0;
                    break;
                case SneLoadStatusType.SettingsLoaded:
                    rvalue = 1;
                    break;
                case SneLoadStatusType.LoadSucceeded:
                    rvalue = 2;
                    break;
                case SneLoadStatusType.LoadFailed:
                    rvalue = 3;
                    break;
                case SneLoadStatusType.OdfsReplaced:
                    rvalue = 4;
                    break;
                case SneLoadStatusType.SettingsReplaced:
                    rvalue = 5;
                    break;
                case SneLoadStatusType.OpenAndLoad:
                    rvalue = 6;
                    break;
                case SneLoadStatusType.Waiting:
                    rvalue = 7;
                    break;
                default:
                    rvalue = null;
                    break;
            }

            return rvalue;
        }

        /// <summary>
        /// Reverses SneLoadStatusTypeMapToDao for codes 0 to 7. Null gives Unknown, and any other
        /// code, for example 9, gives Invalid.
        /// </summary>
        private static SneLoadStatusType SneLoadStatusTypeMapToDto(int? value)
        {
            SneLoadStatusType rValue = SneLoadStatusType.Unknown;
            if (value != null)
            {
                switch (value)
                {
                    case 0:
                        rValue = SneLoadStatusType.OdfsLoaded;
                        break;
                    case 1:
                        rValue = SneLoadStatusType.SettingsLoaded;
                        break;
                    case 2:
                        rValue = SneLoadStatusType.LoadSucceeded;
                        break;
                    case 3:
                        rValue = SneLoadStatusType.LoadFailed;
                        break;
                    case 4:
                        rValue = SneLoadStatusType.OdfsReplaced;
                        break;
                    case 5:
                        rValue = SneLoadStatusType.SettingsReplaced;
                        break;
                    case 6:
                        rValue = SneLoadStatusType.OpenAndLoad;
                        break;
                    case 7:
                        rValue = SneLoadStatusType.Waiting;
                        break;
                    default:
                        rValue = SneLoadStatusType.Invalid;
                        break;
                } //switch
            } //if != null
            return rValue;
        }
    }
}
