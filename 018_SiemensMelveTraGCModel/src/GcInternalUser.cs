/*
 * Looks up a user by name through a data accessor chosen for the analyzer's implementation, and
 * returns that user's authorization level only when the given password matches; otherwise it
 * returns Undefined.
 */
using System;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
  internal class GcInternalUser
  {
    internal static AuthorizationRoles GetRoleFromUsername(GcAnalyzer analyzer, string username, string password)
    {
     AuthorizationRoles retval = AuthorizationRoles.Undefined;

      // An exception thrown while creating the accessor, connecting or reading lands in the empty
      // catch, so the caller gets Undefined instead of an error.
      try
      {
        // The using block disposes the accessor when the lookup ends.
        using (IDtoGcInternalUserAccessor dao = (IDtoGcInternalUserAccessor)Lookup.CreateObject(typeof(IDtoGcInternalUserAccessor), analyzer.Implementation))
        {
          dao.SetConnection(analyzer.GetConnection());
          DtoGcInternalUserCriteria crit = new DtoGcInternalUserCriteria();
          crit.Username = username;
          IDtoGcInternalUser tmp = dao.ReadObject(crit);
          // A stored password that is not set matches an empty one.
          if( tmp != null && (tmp.Password ?? string.Empty) == (password ?? string.Empty) )
            retval = tmp.Level;
        }
      }
      catch ( Exception)
      {
      }

      return retval;
    }
  }
}
