/*
 * Maps DaoGcStatmonRule rows to and from IDtoGcStatmonRule for the generic accessor base. A local
 * two-way translation converts between the RuleType enum and the nullable integer code held in the
 * Ruletype column. The primary key is the pair Id and Rulenum.
 */
using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcStatmonRuleAccessor : DtoGcGenericAccessorBase<IDtoGcStatmonRule, DtoGcStatmonRule, DtoGcStatmonRuleCriteria,
        /* required generate parameters: */
        DaoGcStatmonRule, DaoGcStatmonRuleAccessor, DaoGcStatmonRulePrimaryKey>, IDtoGcStatmonRuleAccessor
    {
        #region implementation of abstract methods

        protected override void MapDaoToDto(DaoGcStatmonRule dao, DtoGcStatmonRule dto)
        {
            dto.Id = dao.Id;
            dto.RuleNumber = dao.Rulenum;
            dto.RuleType = RuleTypeMapToDto(dao.Ruletype);
            dto.Factor1 = dao.Factor1;
            dto.ApplicationId = dao.Almapp;
            dto.AlarmId = dao.Almref;
        }

        protected override void MapDtoToDao(IDtoGcStatmonRule dto, DaoGcStatmonRule dao)
        {
            dao.Id = dto.Id;
            dao.Rulenum = dto.RuleNumber;
            dao.Ruletype = RuleTypeMapToDao(dto.RuleType);
            dao.Factor1 = dto.Factor1;
            dao.Almapp = dto.ApplicationId;
            dao.Almref = dto.AlarmId;
        }

        protected override DaoGcStatmonRulePrimaryKey mapCriteriaToDaoKey(DtoGcStatmonRuleCriteria criteria)
        {
            // Each part of the key is assigned only when it is non-zero; criteria with Id 3 and
            // RuleNumber 0 give a key with only Id 3 set.
            DaoGcStatmonRulePrimaryKey key = new DaoGcStatmonRulePrimaryKey();
            if (criteria.Id != 0)
                key.Id = criteria.Id;
            if (criteria.RuleNumber != 0)
                key.Rulenum = criteria.RuleNumber;
            return key;
        }

        #endregion
        
        /// <summary>
        /// The codes are 0, 1, 2 and 4, and 3 is never produced. Any other enum value,
        /// Uninitialized included, maps to null.
        /// </summary>
        private static int? RuleTypeMapToDao(RuleType value)
        {
            switch (value)
            {
                case RuleType.ExceedsPositiveHiLimit:
                    return 0;
                case RuleType.ExceedsPositiveHiWarningLimit:
                    return 1;
                case RuleType.ExceedsNegativeLowWarningLimit:
                    return 2;
                case RuleType.ExceedNegativeLowLimit:
                    return 4;
                default:
                    return null;
            }
        }
        /// <summary>
        /// There are three outcomes. A known code gives its member, and an unknown code such as 3
        /// or 7 gives Uninitialized. A null column leaves type null, so GetValueOrDefault returns
        /// default(RuleType), the enum's zero value, which need not be Uninitialized; a rule
        /// written as Uninitialized therefore comes back as that zero value.
        /// </summary>
        private static RuleType RuleTypeMapToDto(int? value)
        {
            RuleType? type = null;
            if (value.HasValue)
            {
                switch (value.Value)
                {
                    case 0:
                        type = RuleType.ExceedsPositiveHiLimit;
                        break;
                    case 1:
                        type = RuleType.ExceedsPositiveHiWarningLimit;
                        break;
                    case 2:
                        type = RuleType.ExceedsNegativeLowWarningLimit;
                        break;
                    case 4:
                        type = RuleType.ExceedNegativeLowLimit;
                        break;
                    default:
                        type = RuleType.Uninitialized;
                        break;
                }
            }

            return type.GetValueOrDefault();
        }
    }
}
