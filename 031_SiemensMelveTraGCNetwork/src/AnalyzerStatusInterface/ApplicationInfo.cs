using System;
using System.Runtime.Serialization;

namespace Siemens.MelveTra.GC.Network.AnalyzerStatusInterface
{
    /// <summary>
    /// Application configuration information.
    /// </summary>
    [DataContract()]
    public class ApplicationInfo
    {
        #region Data Members

        [DataMember()]
        int _id;

        [DataMember()]
        string _name;

        [DataMember()]
        int? _status;

        #endregion

        #region Accessors

        /// <summary>
        /// A unique identifier for a configuration app.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// A friendly name for the configuration app.
        /// </summary>
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// An application specific status currently running on the configuration app.
        /// </summary>
        public int? Status
        {
            get { return _status; }
            set { _status = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// This copy is member by member, and since string is immutable it shares no mutable state
        /// with the source.
        /// </summary>
        internal ApplicationInfo Copy()
        {
            ApplicationInfo info = new ApplicationInfo()
            {
                Id = this.Id,
                Name = this.Name,
                Status = this.Status,
            };
            return info;
        }

        #endregion
    }
}
