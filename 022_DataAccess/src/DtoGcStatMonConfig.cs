using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Statistical monitoring configuration DTO.
    /// </summary>
    public class DtoGcStatMonConfig : IDtoGcStatMonConfig
    {
        /// <summary>
        /// Gets or sets the logical identifier.
        /// </summary>
        /// <value>
        /// The logical identifier.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the type of the status option.
        /// </summary>
        /// <value>
        /// The type of the status option.
        /// </value>
        public StatusOptionType StatusOption { get; set; }

        /// <summary>
        /// Gets or sets the source key.
        /// </summary>
        /// <value>
        /// The source key.
        /// </value>
        public string SourceKey { get; set; }

        /// <summary>
        /// Gets or sets the type of the source attribute.
        /// </summary>
        /// <value>
        /// The type of the source attribute.
        /// </value>
        public SourceAttributeType SourceAttribute { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the type of the scan option.
        /// </summary>
        /// <value>
        /// The type of the scan option.
        /// </value>
        public ScanOptionType ScanOption { get; set; }

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>
        /// The action.
        /// </value>
        public int? Action { get; set; }

        /// <summary>
        /// Gets or sets the maximum values.
        /// </summary>
        /// <value>
        /// The maximum values.
        /// </value>
        public int? MaxValues { get; set; }

        /// <summary>
        /// Gets or sets the report.
        /// </summary>
        /// <value>
        /// The report.
        /// </value>
        public string Report { get; set; }

        /// <summary>
        /// Gets or sets the parameter offset.
        /// </summary>
        /// <value>
        /// The parameter offset.
        /// </value>
        public int? ParamOffset { get; set; }
    }
}
