/*
 * Maps statistical-monitor rules between DaoGcStatmonRule rows and DtoGcStatmonRule objects for
 * DtoGcGenericAccessorBase. Every field except the rule type is copied straight across, and the
 * alarm application and alarm reference columns surface as ApplicationId and AlarmId. The rule
 * type is stored as a nullable int and translated by the two private helpers at the end of the
 * class, which have to be kept in step with each other.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcStatmonRuleAccessor :
       DtoGcGenericAccessorBase<
       IDtoGcStatmonRule,
       DtoGcStatmonRule,
       DtoGcStatmonRuleCriteria,
       DaoGcStatmonRule, DaoGcStatmonRuleAccessor, DaoGcStatmonRulePrimaryKey>,
       IDtoGcStatmonRuleAccessor
    {
        protected override void MapDaoToDto(
            DaoGcStatmonRule dao,
            DtoGcStatmonRule dto)
        {
            dto.Id = dao.Id;
            dto.RuleNumber = dao.Rulenum;
            dto.RuleType = RuleTypeMapToDto(dao.Ruletype);
            dto.Factor1 = dao.Factor1;
            dto.ApplicationId = dao.Almapp;
            dto.AlarmId = dao.Almref;
        }

        protected override void MapDtoToDao(
            IDtoGcStatmonRule dto,
            DaoGcStatmonRule dao)
        {
            dao.Id = dto.Id;
            dao.Rulenum = dto.RuleNumber;
            dao.Ruletype = RuleTypeMapToDao(dto.RuleType);
            dao.Factor1 = dto.Factor1;
            dao.Almapp = dto.ApplicationId;
            dao.Almref = dto.AlarmId;
        }

        /// <summary>
        /// The key is built from whichever of Id and RuleNumber are nonzero. For example, Id 5 with
        /// RuleNumber 0 sets only key.Id and leaves Rulenum as constructed.
        /// </summary>
        protected override DaoGcStatmonRulePrimaryKey mapCriteriaToDaoKey(DtoGcStatmonRuleCriteria criteria)
        {
            DaoGcStatmonRulePrimaryKey key = new DaoGcStatmonRulePrimaryKey();
            if (criteria.Id != 0)
                key.Id = criteria.Id;
            if (criteria.RuleNumber != 0)
                key.Rulenum = criteria.RuleNumber;
            return key;
        }

        /// <summary>
        /// Encodes RuleType as its stored number: MeanHigh 0, MeanLow 1, Limit 2, StandardDeviation
        /// 4, with 3 not used. NULL, and any member not listed such as Unknown, stays at null.
        /// </summary>
        private static int? RuleTypeMapToDao(RuleType value)
        {
            int? naturalValue = default(int?);
            {
                switch (value)
                {
                    case RuleType.NULL: naturalValue = null; break;
                    case RuleType.MeanHigh: naturalValue = 0; break;
                    case RuleType.MeanLow: naturalValue = 1; break;
                    case RuleType.Limit: naturalValue = 2; break;
                    case RuleType.StandardDeviation: naturalValue = 4; break;
                }
            }
            return naturalValue;
        }

        /// <summary>
        /// This is the inverse of RuleTypeMapToDao. A null column gives RuleType.NULL, and a number
        /// other than 0, 1, 2 or 4 gives Unknown. For example, a stored 3 reads as Unknown; saving
        /// that back writes null, which the next read returns as NULL.
        /// </summary>
        private static RuleType RuleTypeMapToDto(int? value)
        {
            RuleType naturalValue = RuleType.Unknown;
            if (value.HasValue)
            {
                switch ((int)value)
                {
                    case 0: naturalValue = RuleType.MeanHigh; break;
                    case 1: naturalValue = RuleType.MeanLow; break;
                    case 2: naturalValue = RuleType.Limit; break;
                    case 4: naturalValue = RuleType.StandardDeviation; break;
                }
            }
            else
                naturalValue = RuleType.NULL;
            return naturalValue;
        }

    }
}
