/*
 * Reads analyzer user accounts and turns them into business user objects holding a name, a
 * password and a role. ReadObject builds a name-only key and has the generic DAO accessor fetch
 * the row over the connection set through SetConnection. It then maps the row, and
 * convertInt32ToLevel turns the stored level number into an authorization role.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum {
    using System;
    using System.Data.SqlClient;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.DataAccess.Maxum;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
    
    
    internal class DtoGcUserAccessor : DtoGcGenericAccessorBase<IDtoGcInternalUser, DtoGcInternalUser, DtoGcInternalUserCriteria, DaoGcUsers, DaoGcUsersAccessor, DaoGcUsersPrimaryKey>, IDtoGcInternalUserAccessor, IDisposable {

        private bool _isUsingInternalUser = true;
        
        public override void SetConnection(Object connection) {
            base.SetConnection(connection);
        }
        
        public virtual void Dispose() {
        }
        
        /// <summary>
        /// The connection is pushed to the inner accessor on every read, so SetConnection must have
        /// been called first. The result is always a new object built from the row just read.
        /// </summary>
        public override IDtoGcInternalUser ReadObject(DtoGcInternalUserCriteria criteria) {
            this.internalAccessor.SetDbConnection(this._con);
            DaoGcUsersPrimaryKey key = this.mapCriteriaToDaoKey(criteria);
            DaoGcUsers dao = this.internalAccessor.ReadObject(key);
            DtoGcInternalUser dto = new DtoGcInternalUser();
            this.MapDaoToDto(dao, dto);
            return dto;
        }
        
        /// <summary>
        /// Only the name, the key of the users row, is written back; the level is read here, not
        /// written.
        /// </summary>
        protected override void MapDtoToDao(IDtoGcInternalUser dto, DaoGcUsers dao) {
            dao.Name = dto.Username;
        }
        
        protected override void MapDaoToDto(DaoGcUsers dao, DtoGcInternalUser dto) {
            dto.Username = dao.Name;
            dto.Password = dao.Password;
            // A missing level reaches the switch as -1 and so becomes Undefined, the same as any
            // unlisted number.
            dto.Level = this.convertInt32ToLevel(dao.Level.GetValueOrDefault(-1));
        }
        
        /// <summary>
        /// Stored values 0 to 4 and 99 each have a role; -1 and every other number give Undefined,
        /// e.g. 5 gives Undefined and 99 gives SystemRole.
        /// </summary>
        private AuthorizationRoles convertInt32ToLevel(int value) {
            // This start value is never returned, because every input lands on a case or on the
            // default and both assign.
            AuthorizationRoles retVal = AuthorizationRoles.OperateRole;
            switch (value) {
                case 0:
                    retVal = AuthorizationRoles.PublicRole;
                    break;
                case 1:
                    retVal = AuthorizationRoles.OperateRole;
                    break;
                case 2:
                    retVal = AuthorizationRoles.CalibrateRole;
                    break;
                case 3:
                    retVal = AuthorizationRoles.MaintainRole;
                    break;
                case 4:
                    retVal = AuthorizationRoles.ConfigureRole;
                    break;
                case 99:
                    retVal = AuthorizationRoles.SystemRole;
                    break;
                case -1:
                default:
                    retVal = AuthorizationRoles.Undefined;
                    break;
            }
            return retVal;
        }
        
        /// <summary>
        /// Only the criteria's user name goes into the key, so users are looked up by name alone.
        /// </summary>
        protected override DaoGcUsersPrimaryKey mapCriteriaToDaoKey(DtoGcInternalUserCriteria criteria) {
            return new DaoGcUsersPrimaryKey {
                Name = criteria.Username};
        }
    }
}
