/*
 * Builds a selection key for trusted_connection queries: each write-only property records its
 * value under the property name through AddProperty, so only the properties a caller assigns
 * become part of the key.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{

using Siemens.MelveTra.GC.DbAccess;

internal class DaoGcTrustedConnectionPrimaryKey : SelectionKeyBase 
{

    public int Machine
    {
        set
        {
            AddProperty("Machine", value);
        }
    }

    public string Users
    {
        set
        {
            AddProperty("Users", value);
        }
    }

    public string Client_types
    {
        set
        {
            AddProperty("Client_types", value);
        }
    }

    public string Description
    {
        set
        {
            AddProperty("Description", value);
        }
    }

}
}
