/*
 * Bridges DTOs and table-accessor DAOs. Each operation first copies _con into internalAccessor.
 * Reads map the DTO criteria to a DAO key through mapCriteriaToDaoKey, call the accessor with
 * excludedFields, and copy each returned DAO into a new DTO with MapDaoToDto. Writes take a fresh
 * DAO from CreateObject, fill it from the DTO with MapDtoToDao, and pass it to the accessor.
 * Derived classes supply the three mapping methods and may extend the excluded-field list.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public abstract class DtoGcGenericAccessorBase<IDTO, DTO, DTOC, DAO, DAOA, DAOP>
        : DtoAccessorBase, IDtoAccessor<IDTO, DTOC>
        where DTO:IDTO, new()
        where DAOA:DBAccessBase, ITableAccessorEx <DAO, DAOP>, new()
        where DAOP:new()
    {
        //Saved for child classes DataAccess
        protected DAOA internalAccessor = new DAOA();
        /// <summary>
        /// Filled once in the constructor and passed to every QueryList and ReadObject call.
        /// </summary>
        protected List<string> excludedFields = new List<String>();

        #region IDtoAccessor<IDTO,DTOC> Members

        //  Nicht nach Vorgabe von IDtoAccessor<IDTO,DTOC> implementiert, sondern zentralisiert

        protected abstract void MapDaoToDto(DAO dao, DTO dto);
        protected abstract void MapDtoToDao(IDTO dto, DAO dao);

        protected abstract DAOP mapCriteriaToDaoKey(DTOC criteria);

        /// <summary>
        /// Called from the base constructor, so an override runs before the derived constructor's
        /// body. The default adds a single empty string.
        /// </summary>
        protected virtual void AddExcludedFields()
        {
            excludedFields.Add(String.Empty);
        }


        #endregion

        public DtoGcGenericAccessorBase()
        {
            AddExcludedFields();
        }

        /// <summary>
        /// Returns one new DTO per DAO, in the order the accessor returned them.
        /// </summary>
        public virtual IList<IDTO> QueryList(DTOC criteria)
        {
            internalAccessor.SetDbConnection(_con);
            DAOP daoCriteria = mapCriteriaToDaoKey(criteria);
            IList<DAO> daoList = ((ITableAccessorEx<DAO, DAOP>)internalAccessor).QueryList(daoCriteria,excludedFields);

            List<IDTO> dtoList = new List<IDTO>();
            foreach (DAO dao in daoList)
            {
                DTO dto = new DTO();

                MapDaoToDto(dao, dto);
                dtoList.Add(dto);
            }

            return dtoList;
        }

        /// <summary>
        /// Maps a blank DAO from the accessor into a new DTO, without any database key.
        /// </summary>
        public virtual IDTO CreateObject()
        {
            internalAccessor.SetDbConnection(_con);
            DAO dao = internalAccessor.CreateObject();
            DTO dto = new DTO();
            MapDaoToDto(dao, dto);
            return dto;
        }

        /// <summary>
        /// The DAO returned for the key is copied into a newly created DTO.
        /// </summary>
        public virtual IDTO ReadObject(DTOC criteria)
        {
            internalAccessor.SetDbConnection(_con);
            DAOP daoCriteria = mapCriteriaToDaoKey(criteria);
            DAO dao = ((ITableAccessorEx<DAO, DAOP>)internalAccessor).ReadObject(daoCriteria, excludedFields);
            DTO dto = new DTO();
            MapDaoToDto(dao, dto);
            return dto;
        }


        /// <summary>
        /// Returns true whenever the accessor call returns; failures surface only as exceptions
        /// from the accessor.
        /// </summary>
        public virtual Boolean InsertObject(IDTO dto)
        {
            internalAccessor.SetDbConnection(_con);
            DAO dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);

            return true;
        }

        public virtual Boolean UpdateObject(IDTO dto)
        {
            internalAccessor.SetDbConnection(_con);
            // A fresh DAO is filled entirely from the DTO, so the update uses only values the DTO
            // carries.
            DAO dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.UpdateObject(dao);
            return true;
        }

        public virtual Boolean DeleteObject(IDTO dto)
        {
            internalAccessor.SetDbConnection(_con);
            // Delete also builds the DAO from the DTO, so the DTO must carry the fields that
            // identify the record.
            DAO dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.DeleteObject(dao);
            return true;
        }
    }
}
