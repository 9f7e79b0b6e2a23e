namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    /// <summary>
    /// Implements user data fields.
    /// </summary>
    public class DtoGcUsers : IDtoGcUser
    {
        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        /// <value>User name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the user password.
        /// </summary>
        /// <value>User password.</value>
        public string PassWord { get; set; }

        /// <summary>
        /// Gets or sets the user level.
        /// </summary>
        /// <value>User level.</value>
        public UserLevelType Level { get; set; }
    }
}
