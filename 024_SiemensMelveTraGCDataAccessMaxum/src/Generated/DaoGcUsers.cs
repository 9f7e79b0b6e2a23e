/*
 * Holds one user record's columns, and each setter records its column name through AddUsedField so
 * writers can tell which fields were assigned. Name starts as an empty string while the other
 * fields start unset.
 */
using System;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    #region Dao
    class DaoGcUsers : DaoGcBase
    {
        private string _name = "";
        private string _password;
        private string _activities;
        private int? _level = null;
        private string _default_user;

        public string Name { get { return _name; } set { _name = value; AddUsedField("name"); } }
        public string Password { get { return _password; } set { _password = value; AddUsedField("password"); } }
        public string Activities { get { return _activities; } set { _activities = value; AddUsedField("activities"); } }
        public int? Level { get { return _level; } set { _level = value; AddUsedField("level"); } }
        public string Default_user { get { return _default_user; } set { _default_user = value; AddUsedField("default_user"); } }

        public override string ToString()
        {
            // Only the name is included, so the password and other fields never appear in this
            // text.
            return "DaoGcUsers: name=" + _name.ToString() + ", ";
        }
    }
    #endregion
}
