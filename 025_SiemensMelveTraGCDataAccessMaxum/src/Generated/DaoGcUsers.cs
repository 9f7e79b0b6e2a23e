/*
 * Holds one record with name, password, activities, level and default_user values. Each setter
 * stores the value and calls AddUsedField with the lowercase column name, so the base class
 * records which columns were assigned and unset ones can be left out of writes.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{

using System;

internal class DaoGcUsers : DaoGcBase
{
    /// <summary>
    /// Starts as an empty string, so ToString works when Name was never assigned.
    /// </summary>
    private string _name = "";
    private string _password;
    private string _activities;
    /// <summary>
    /// Nullable so an unknown level stays null and is not mistaken for 0.
    /// </summary>
    private Nullable<int> _level = null;
    private string _default_user;
    
    public string Name
    {
        get { return _name; }
        set
        {
            _name = value;
            AddUsedField("name");
        }
    }
    public string Password
    {
        get { return _password; }
        set
        {
            _password = value;
            AddUsedField("password");
        }
    }
    public string Activities
    {
        get { return _activities; }
        set
        {
            _activities = value;
            AddUsedField("activities");
        }
    }
    public Nullable<int> Level
    {
        get { return _level; }
        set
        {
            _level = value;
            AddUsedField("level");
        }
    }
    public string Default_user
    {
        get { return _default_user; }
        set
        {
            _default_user = value;
            AddUsedField("default_user");
        }
    }
        
    public override string ToString()
    {
        // Reports only the name, so password and the other values never appear in trace output.
        return "DaoGcUsers: name=" + _name.ToString() + ", ";
    }
}
}
