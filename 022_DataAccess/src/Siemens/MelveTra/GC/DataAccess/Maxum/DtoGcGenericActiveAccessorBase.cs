using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;


namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public abstract class DtoGcGenericActiveAccessorBase<IDTO, DTO, DTOC, DAO, DAOA, DAOP> 
        : DtoGcGenericAccessorBase<IDTO,DTO,DTOC,DAO,DAOA,DAOP>,IDtoActiveAccessor<IDTO,DTOC>, IDisposable
        where DTO : IDTO, new()
        where DAOA : DBAccessBase, ITableAccessorEx <DAO, DAOP>, new()
        where DAOP : new()
    {
        /// <summary>
        /// Queries the matching records as an active list; changes to them made by any client are
        /// raised through UpdateEvent.
        /// </summary>
        public virtual IList<IDTO> QueryActiveList(DTOC criteria)
        {
            internalAccessor.SetDbConnection(_con);
            DAOP daoCriteria = mapCriteriaToDaoKey(criteria);
            IList<DAO> daoList = ((ITableAccessorEx<DAO, DAOP>)internalAccessor).QueryActiveList(daoCriteria, excludedFields);
            ((IActiveTableAccessor<DAO, DAOP>)internalAccessor).DaoUpdateEvent += new EventHandler<GenericEventArgs<DAO>>(internalAccessor_DaoUpdateEvent);

            List<IDTO> dtoList = new List<IDTO>();
            foreach (DAO dao in daoList)
            {
                DTO dto = new DTO();
                MapDaoToDto(dao, dto);
                dtoList.Add(dto);
            }
            return dtoList;
        }

        public virtual IDTO ReadActiveObject(DTOC criteria)
        {
            internalAccessor.SetDbConnection(_con);
            DAOP daoCriteria = mapCriteriaToDaoKey(criteria);
            DAO dao = ((ITableAccessorEx<DAO, DAOP>)internalAccessor).ReadActiveObject(daoCriteria, excludedFields);

            DTO dto = new DTO();
            // When no active record exists, an empty DTO is returned and no notices are
            // subscribed.
            if (dao != null)
            {
                ((IActiveTableAccessor<DAO, DAOP>)internalAccessor).DaoUpdateEvent += new EventHandler<GenericEventArgs<DAO>>(internalAccessor_DaoUpdateEvent);
                MapDaoToDto(dao, dto);
            }

            return dto;
        }
        
        #region IDtoActiveAccessor<IDTO,DTOC> Members

        /// <summary>
        /// Called when the Dtos was deleted or changed by an other client.
        /// Passes message on to the client instance that triggered this Table accessor active.
        /// The corresponding RaiseUpdateEvent maps the passed DAO into the corresponding DTO and fires the event further up
        /// </summary>
        private void internalAccessor_DaoUpdateEvent(object sender, GenericEventArgs<DAO> e)
        {
            // A new DTO is built for each notice, so listeners never share an instance.
            DTO dto = new DTO();
            MapDaoToDto(e.ValueObject, dto);
            RaiseUpdateEvent(e.NotificationType, dto);
        }

        /// <summary>
        /// Forwards the update event from active process instance to the DTO manager
        /// </summary>
        public event EventHandler<GenericEventArgs<IDTO>> UpdateEvent;

        protected virtual void RaiseUpdateEvent(ActiveDataNotificationType notificationType, DTO dto)
        {
            // Checked so that a notice arriving with no listeners is dropped instead of throwing.
            if (UpdateEvent != null)
            {
                UpdateEvent(this, new GenericEventArgs<IDTO>(dto, 
                    notificationType));
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Disposing hides the base accessor and leaves subscriptions made in ReadActiveObject
            // attached.
            internalAccessor.Dispose();
        }

        #endregion
    }
}
