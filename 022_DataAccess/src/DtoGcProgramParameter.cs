using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Program parameter DTO.
    /// </summary>
    public class DtoGcProgramParameter : IDtoGcProgramParameter
    {
        /// <summary>
        /// Gets or sets the application ID.
        /// </summary>
        /// <value>
        /// The application ID.
        /// </value>
        public int ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets the stream id.
        /// </summary>
        /// <value>
        /// The stream id.
        /// </value>
        public int StreamId { get; set; }

        /// <summary>
        /// Gets or sets the logical identifier.
        /// </summary>
        /// <value>
        /// The logical identifier.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the id in queried table.
        /// </summary>
        /// <value>
        /// The id in queried table.
        /// </value>
        public int? IdInQueriedTable { get; set; }

        /// <summary>
        /// Gets or sets the type of the table to query.
        /// </summary>
        /// <value>
        /// The type of the table to query.
        /// </value>
        public ProgramParameterTableToQueryType TableToQuery { get; set; }
    }
}
