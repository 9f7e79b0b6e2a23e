/*
 * Holds one users row as five properties; each setter stores the value and records its column name
 * with AddUsedField, so the object keeps track of which fields have been assigned.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcUsers : DaoGcBase
    {
        /// <summary>
        /// Starts as an empty string so ToString works before Name is set; assigning null makes
        /// ToString throw.
        /// </summary>
        private string _name = "";
        public string Name
        {
            get { return _name; }
            set { _name = value; base.AddUsedField("name"); }
        }
        private string _password;
        public string Password
        {
            get { return _password; }
            set { _password = value; base.AddUsedField("password"); }
        }
        private string _activities;
        public string Activities
        {
            get { return _activities; }
            set { _activities = value; base.AddUsedField("activities"); }
        }
        /// <summary>
        /// Null until set, so an unset level can be told apart from 0.
        /// </summary>
        private Nullable<int> _level = null;
        public Nullable<int> Level
        {
            get { return _level; }
            set { _level = value; base.AddUsedField("level"); }
        }
        private string _default_user;
        public string Default_user
        {
            get { return _default_user; }
            set { _default_user = value; base.AddUsedField("default_user"); }
        }
        /// <summary>
        /// Reports only the name, leaving out every other field.
        /// </summary>
        public override string ToString()
        {
            return "DaoGcUsers: name=" + _name.ToString() + ", ";
        }
    }
}
