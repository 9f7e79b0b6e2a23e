namespace Siemens.MelveTra.GC.DataAccess.Maxum {
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
    
    
    /// <summary>
    /// Maps the rows of the users table to the user accounts that the user list edits. The stored
    /// levels 0 to 4 are PUBLIC to Configure and 99 is SYSTEM, as DtoGcUserAccessor reads them.
    /// </summary>
    internal class DtoGcUsersAccessor : DtoGcGenericAccessorBase<IDtoGcUser, DtoGcUsers, DtoGcUserCriteria, DaoGcUsers, DaoGcUsersAccessor, DaoGcUsersPrimaryKey>, IDtoGcUserAccessor {
        
        protected override void MapDaoToDto(DaoGcUsers dao, DtoGcUsers dto) {
            dto.Name = dao.Name;
            dto.PassWord = dao.Password;
            int level = dao.Level.GetValueOrDefault(-1);
            dto.Level = level == 99 ? UserLevelType.SYSTEM : (level >= 0 && level <= 4 ? (UserLevelType)(level + 2) : UserLevelType.Unknown);
        }
        
        protected override void MapDtoToDao(IDtoGcUser dto, DaoGcUsers dao) {
            dao.Name = dto.Name;
            dao.Password = dto.PassWord;
            dao.Level = dto.Level == UserLevelType.SYSTEM ? 99 : (int)dto.Level - 2;
        }
        
        /// <summary>
        /// Without a name every user is read.
        /// </summary>
        protected override DaoGcUsersPrimaryKey mapCriteriaToDaoKey(DtoGcUserCriteria criteria) {
            DaoGcUsersPrimaryKey key = new DaoGcUsersPrimaryKey();
            if (criteria != null && criteria.Name != null) {
                key.Name = criteria.Name;
            }
            return key;
        }
    }
}
