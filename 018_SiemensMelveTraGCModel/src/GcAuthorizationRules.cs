/*
 * Registers and queries per-type authorization rules through Csla's AuthorizationRules. The Allow
 * and Deny helpers turn each AuthorizationRoles value into a role string with a one-character
 * prefix, and the Can methods ask Csla whether the current user may act on a type. The role check
 * in GcIsInRoleProvider strips the prefix, and when no analyzer is open an allow-prefixed role
 * passes while a deny-prefixed one fails.
 */
using System;
using Csla.Security;
using System.Security.Principal;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
  public class GcAuthorizationRules
  {

    internal const string ALLOW_PREFIX = "@";
    /// <summary>
    /// Marks denied roles so the role check can tell them apart from allowed ones when no analyzer
    /// is open.
    /// </summary>
    internal const string DENY_PREFIX = "!";

    /// <summary>
    /// The result comes from Csla's rules for the type and the current user alone, because the
    /// analyzer argument is not passed on.
    /// </summary>
    public static bool CanCreateObject(Type type, GcAnalyzer analyzer)
    {
      bool can = false;
      can = AuthorizationRules.CanCreateObject(type);
      return can;
    }

    public static bool CanGetObject(Type type, GcAnalyzer analyzer)
    {
      bool can = false;
      can = AuthorizationRules.CanGetObject(type);
      return can;
    }

    public static bool CanEditObject(Type type, GcAnalyzer analyzer)
    {
      bool can = false;
      can = AuthorizationRules.CanEditObject(type);
      return can;
    }

    public static bool CanDeleteObject(Type type, GcAnalyzer analyzer)
    {
      bool can = false;
      can = AuthorizationRules.CanDeleteObject(type);
      return can;
    }

    /// <summary>
    /// Each role in the list is registered separately, so an empty list adds no rule.
    /// </summary>
    internal static void AllowCreate(Type type, params AuthorizationRoles[] roles)
    {
      foreach (AuthorizationRoles role in roles)
      {
        AuthorizationRules.AllowCreate(type, GcAuthorizationRules.ALLOW_PREFIX + role.ToString());
      }
    }

    internal static void AllowDelete(Type type, params AuthorizationRoles[] roles)
    {
      foreach (AuthorizationRoles role in roles)
      {
        AuthorizationRules.AllowDelete(type, GcAuthorizationRules.ALLOW_PREFIX + role.ToString());
      }
    }

    internal static void AllowEdit(Type type, params AuthorizationRoles[] roles)
    {
      foreach (AuthorizationRoles role in roles)
      {
        AuthorizationRules.AllowEdit(type, GcAuthorizationRules.ALLOW_PREFIX + role.ToString());
      }
    }

    internal static void AllowGet(Type type, params AuthorizationRoles[] roles)
    {
      foreach (AuthorizationRoles role in roles)
      {
        AuthorizationRules.AllowGet(type, GcAuthorizationRules.ALLOW_PREFIX + role.ToString());
      }
    }

    /// <summary>
    /// Deny rules carry the deny prefix, so the role check treats them as not held when no analyzer
    /// is open.
    /// </summary>
    internal static void DenyCreate(Type type, params AuthorizationRoles[] roles)
    {
      foreach (AuthorizationRoles role in roles)
      {
        AuthorizationRules.DenyCreate(type, GcAuthorizationRules.DENY_PREFIX + role.ToString());
      }
    }

    internal static void DenyDelete(Type type, params AuthorizationRoles[] roles)
    {
      foreach (AuthorizationRoles role in roles)
      {
        AuthorizationRules.DenyDelete(type, GcAuthorizationRules.DENY_PREFIX + role.ToString());
      }
    }

    internal static void DenyEdit(Type type, params AuthorizationRoles[] roles)
    {
      foreach (AuthorizationRoles role in roles)
      {
        AuthorizationRules.DenyEdit(type, GcAuthorizationRules.DENY_PREFIX + role.ToString());
      }
    }

    internal static void DenyGet(Type type, params AuthorizationRoles[] roles)
    {
      foreach (AuthorizationRoles role in roles)
      {
        AuthorizationRules.DenyGet(type, GcAuthorizationRules.DENY_PREFIX + role.ToString());
      }
    }
  }
}
