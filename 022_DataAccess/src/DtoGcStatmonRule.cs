using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Statistical monitoring rule DTO.
    /// </summary>
    public class DtoGcStatmonRule : IDtoGcStatmonRule
    {
        /// <summary>
        /// Gets or sets the logical identifier.
        /// </summary>
        /// <value>
        /// The logical identifier.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the rule number.
        /// </summary>
        /// <value>
        /// The rule number.
        /// </value>
        public int RuleNumber { get; set; }

        /// <summary>
        /// Gets or sets the type of the rule.
        /// </summary>
        /// <value>
        /// The type of the rule.
        /// </value>
        public RuleType RuleType { get; set; }

        /// <summary>
        /// Gets or sets the factor1.
        /// </summary>
        /// <value>
        /// The factor1.
        /// </value>
        public double? Factor1 { get; set; }

        /// <summary>
        /// Gets or sets the application id.
        /// </summary>
        /// <value>
        /// The application id.
        /// </value>
        public int? ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets the alarm id.
        /// </summary>
        /// <value>
        /// The alarm id.
        /// </value>
        public int? AlarmId { get; set; }
    }
}
