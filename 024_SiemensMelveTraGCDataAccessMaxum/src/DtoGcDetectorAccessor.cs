/*
 * Converts detector records between IDtoGcDetector and the generated DaoGcAppDetector rows, with a
 * single DaoGcAppDetectorAccessor doing the database work on the base class connection _con.
 * QueryList reads rows and builds dtos, and it derives each Supports flag from whether the
 * matching reference column is non-null. Insert, update and delete map the dto into a fresh DAO.
 * Several writable fields are copied only when their Supports flag is set, so a dto read back from
 * QueryList writes only the settings whose reference columns were present when it was read.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using System.Collections.Generic;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

    public class DtoGcDetectorAccessor : DtoAccessorBase, IDtoGcDetectorAccessor
    {
        /// <summary>
        /// Single records are not created or read through this accessor; callers list them with
        /// QueryList.
        /// </summary>
        public IDtoGcDetector CreateObject()
        {
            throw new NotSupportedException();
        }

        public IDtoGcDetector ReadObject(DtoGcDetectorCriteria criteria)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Shared by every call; each method passes it _con before using it.
        /// </summary>
        private DaoGcAppDetectorAccessor internalAccessor = new DaoGcAppDetectorAccessor();

        #region IDtoGcDetectorAccessor Members

        public IList<IDtoGcDetector> QueryList(DtoGcDetectorCriteria identifier)
        {
            internalAccessor.SetDbConnection(this._con);
            DaoGcAppDetectorPrimaryKey daoIdent = new DaoGcAppDetectorPrimaryKey();

            // With QueryAll false, the key is narrowed to the criteria's ApplicationID. With it
            // true, the key is left as constructed.
            if (identifier.QueryAll == false)
            {
                daoIdent.Application_id = identifier.ApplicationID;
            }

            IList<DaoGcAppDetector> daoList = this.internalAccessor.QueryList(daoIdent);

            List<IDtoGcDetector> dtoList = new List<IDtoGcDetector>();

            foreach (DaoGcAppDetector dao in daoList)
            {
                DtoGcDetector dto = new DtoGcDetector();
                MapDaoToDto(dao, dto);
                dtoList.Add(dto);
            }

            return dtoList;
        }

        #endregion


        #region IDtoAccessor<IDtoGcDetector,DtoGcDetectorCriteria> Members

        /// <summary>
        /// Returns true whenever it returns, and the inner accessor's result is not inspected.
        /// UpdateObject and DeleteObject follow the same pattern.
        /// </summary>
        public bool InsertObject(IDtoGcDetector dto)
        {
            this.internalAccessor.SetDbConnection(this._con);
            DaoGcAppDetector dao = this.internalAccessor.CreateObject();

            MapDtoToDao(dto, dao);

            this.internalAccessor.InsertObject(dao);

            return true;
        }

        public bool UpdateObject(IDtoGcDetector dto)
        {
            this.internalAccessor.SetDbConnection(this._con);
            DaoGcAppDetector dao = this.internalAccessor.CreateObject();

            MapDtoToDao(dto, dao);

            this.internalAccessor.UpdateObject(dao);

            return true;

        }

        public bool DeleteObject(IDtoGcDetector dto)
        {
            this.internalAccessor.SetDbConnection(this._con);
            DaoGcAppDetector dao = this.internalAccessor.CreateObject();

            MapDtoToDao(dto, dao);

            this.internalAccessor.DeleteObject(dao);

            return true;

        }

        #endregion

        #region Mapping Methods

        /// <summary>
        /// Unconditional columns are copied on every call, while each optional setting follows its
        /// Supports flag. When a flag is false, the DAO field keeps whatever value CreateObject
        /// gave it. Example: a dto read from a row whose Disdoref is null has SupportsDisableBias
        /// false, so DisableBias is not written back even if the caller changed it.
        /// </summary>
        static void MapDtoToDao(IDtoGcDetector dto, DaoGcAppDetector dao)
        {
            dao.Application_id = dto.ApplicationId;
            dao.Id = dto.Id;
            dao.Hrdwr_id = dto.HardwareId;
            dao.Name = dto.Name;
            // Type is written as the constant 7 for every detector, whatever the dto holds.
            dao.Type = 7;
            dao.Dettype = InterfaceEnumsConverters.ConvertDetectorTypeToNullableInt32(dto.DetectorType);
            dao.Minsamp = dto.MinSamplePeriod;
            dao.Maxsamp = dto.MaxSamplePeriod;            

            if (dto.SupportsBridgeGain)
            {
                dao.Bridge_gain_write = InterfaceEnumsConverters.ConvertBridgeGainValuesToNullableDouble(dto.BridgeGain);
            }
            if (dto.SupportsInvertSignal)
            {
                dao.Invertwrite = dto.InvertSignal;
            }

            // The balance limit has no Supports flag and is written on every call.
            dao.Dobalancelimit = dto.BalanceLimit;

            if (dto.SupportsDisableBias)
            {
                dao.Disablewrite = dto.DisableBias;
            }
            if (dto.SupportsBalanceWrite)
            {
                dao.Balancewrite = dto.BalanceWrite;
            }
            if (dto.SupportsSelectGain)
            {
                dao.Gainwrite = dto.SelectGain;
            }
            if (dto.SupportsBridgeVoltage)
            {
                dao.Bridge_volt_write = dto.BridgeVoltage;
            }
        }

        /// <summary>
        /// Settings are copied on read without conditions, while each Supports flag comes from the
        /// null test on a reference column. SupportsManualIgnite and SupportsBridgeEnable are set
        /// here but have no counterpart in MapDtoToDao.
        /// </summary>
        void MapDaoToDto(DaoGcAppDetector dao, DtoGcDetector dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.Id = dao.Id;
            dto.HardwareId = dao.Hrdwr_id;
            dto.Name = dao.Name;
            dto.DetectorType = InterfaceEnumsConverters.ConvertNullableInt32ToDetectorType(dao.Dettype);
            dto.MinSamplePeriod = dao.Minsamp;
            dto.MaxSamplePeriod = dao.Maxsamp;
            dto.BalanceLimit = dao.Dobalancelimit;
            dto.SupportsManualIgnite = dao.Mandoref != null ? true : false;
            dto.DisableBias = dao.Disablewrite;
            dto.SupportsDisableBias = dao.Disdoref != null ? true : false;
            dto.BalanceWrite = dao.Balancewrite;
            dto.SupportsBalanceWrite = dao.Balaoref != null ? true : false;
            dto.SelectGain = dao.Gainwrite;
            dto.SupportsSelectGain = dao.Gaindoref != null ? true : false;
            dto.InvertSignal = dao.Invertwrite;
            dto.SupportsInvertSignal = dao.Invertdoref != null ? true : false;
            dto.SupportsBridgeVoltage = dao.Bridge_volt_aoref != null ? true : false;
            dto.BridgeVoltage = dao.Bridge_volt_write;
            dto.SupportsBridgeEnable = dao.Bridge_enable_doref != null ? true : false;
            // BridgeEnable is read only when the enable reference is present. Otherwise the dto
            // keeps its constructed value for that property.
            if (dto.SupportsBridgeEnable)
            {
                dto.BridgeEnable = dao.Bridge_enable_read;
            }
            dto.BridgeGain = InterfaceEnumsConverters.ConvertNullableDoubleToBridgeGainValues(dao.Bridge_gain_write);
            dto.SupportsBridgeGain = dao.Bridge_gain_aoref != null ? true : false;
        }

        #endregion
    }
}
