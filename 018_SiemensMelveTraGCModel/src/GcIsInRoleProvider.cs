using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Security;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
  /// <summary>
  /// One instance is kept per principal. It maps each analyzer to the authorization level the user
  /// was given when logging on to it.
  /// </summary>
  public class GcIsInRoleProvider 
  {
        private GcAnalyzer _analyzer;
   

    /// <summary>
    /// Keyed by the analyzer's IP address text, so two analyzer objects with the same address share
    /// one entry.
    /// </summary>
    private Dictionary<String, AuthorizationRoles> _analyzerRoleList = new Dictionary<string, AuthorizationRoles>();

    private GcIsInRoleProvider()
    {
    }

    private bool IsInRole(String role)
    {
      // Uses the analyzer from the latest login through this provider, so checks follow whichever
      // analyzer was logged on last.
      return IsInRoleImpl(role, _analyzer);
    }

    private bool IsInRoleImpl(String role, GcAnalyzer analyzer)
    {
      // if access-allowed-prefix or denied-prefix is used
        if (IsPrefixedRole(role))
        {
            String prefix = role.Substring(0, 1);
            // The prefix is removed so the rest can be compared with an enum name.
            role = role.Substring(1);
            // if no analyzer has been opened we allow access
            if (prefix == GcAuthorizationRules.ALLOW_PREFIX && analyzer == null)
            {
                return true;
            }
            // if no analyzer has been opened we deny access
            if (prefix == GcAuthorizationRules.DENY_PREFIX && analyzer == null)
            {
                return false;
            }
      }
      // get analyzer id
      String analyzerId = buildAnalyzerId(analyzer);

      // determine if it's in the list
      if (_analyzerRoleList.ContainsKey(analyzerId))
      {
        // determine if it's the access restriction level corresponding to the role in question
        AuthorizationRoles authorizationLevel = _analyzerRoleList[analyzerId];
            // Exact match only. Once an analyzer is open at level X, both "@X" and "!X" are true,
            // and no other role is.
            if (authorizationLevel.ToString() == role)
            {
                return true;
            }
      }
      // other cases return false
      return false;
    }

        private bool IsPrefixedRole(String role)
        {
            if (role.StartsWith(GcAuthorizationRules.ALLOW_PREFIX) || role.StartsWith(GcAuthorizationRules.DENY_PREFIX))
            {
                return true;
            }
            return false;
        }

        private AuthorizationRoles SetAuthorizationLevel(GcAnalyzer analyzer, string username, string password)
    {
      _analyzer = analyzer;
      AuthorizationRoles authorizationLevel = AuthorizationRoles.Undefined;
      authorizationLevel = GcInternalUser.GetRoleFromUsername(analyzer, username, password);
      String analyzerId = buildAnalyzerId(analyzer);
      // A new login to the same address replaces the earlier level. Without this removal, Add
      // would throw on the duplicate key.
      if (_analyzerRoleList.ContainsKey(analyzerId))
      {
        _analyzerRoleList.Remove(analyzerId);
      }
      _analyzerRoleList.Add(analyzerId, authorizationLevel);
      return authorizationLevel;
    }

    private static String buildAnalyzerId(GcAnalyzer analyzer)
    {
      return analyzer.IpAddress.ToString();
    }

        private static bool IsInGcRole(IPrincipal principal, String role)
        {
            GcIsInRoleProvider provider = getInstance(principal);
            return provider.IsInRole(role);
        }

        private static GcIsInRoleProvider getInstance(IPrincipal principal)
        {
            // check if dictionary contains reference for the principal
            if (!providerDictionary.ContainsKey(principal))
            {
                // add to dictionary if not
                providerDictionary.Add(principal, new GcIsInRoleProvider());
            }
            GcIsInRoleProvider provider = providerDictionary[principal];
            return provider;
        }

        public static AuthorizationRoles GetAuthorizationLevel(IPrincipal principal, GcAnalyzer analyzer)
        {
            // Returns before the lookup, because building the analyzer id needs the analyzer's
            // address.
            if (analyzer == null)
            {
                return AuthorizationRoles.Undefined;
            }
            AuthorizationRoles authorizationLevel = AuthorizationRoles.Undefined;
            GcIsInRoleProvider provider = getInstance(principal);
            // Only the stored level matches, so the result is that level, or Undefined when the
            // analyzer has no entry.
            foreach (AuthorizationRoles role in Enum.GetValues(typeof(AuthorizationRoles)))
            {
                if (provider.IsInRoleImpl(role.ToString(), analyzer))
                {
                    authorizationLevel = role;
                }
            }
            return authorizationLevel;
        }

        public static AuthorizationRoles SetAuthorizationLevel(IPrincipal principal, GcAnalyzer analyzer, string username, string password)
        {
            // The user who logs on becomes the current user, whose roles are the levels granted here.
            if (!(principal is GcPrincipal))
            {
                // Wrapping the user makes CSLA role checks reach this provider. With no principal,
                // the identity is built from the username, or from an empty name when that is
                // null.
                principal = new GcPrincipal(principal == null ? new GenericIdentity(username ?? string.Empty) : principal.Identity);
                Csla.ApplicationContext.User = principal;
            }
            // The provider is keyed by the principal object that will answer IsInRole, which is
            // the new GcPrincipal when one was created above.
            GcIsInRoleProvider provider = getInstance(principal);
            AuthorizationRoles role = provider.SetAuthorizationLevel(analyzer, username, password);

            return role;
        }

        private static Dictionary<IPrincipal, GcIsInRoleProvider> providerDictionary = new Dictionary<IPrincipal, GcIsInRoleProvider>();

        /// <summary>
        /// Principal of the logged-on user: a role such as "@ConfigureRole" is granted when the
        /// analyzer in question gave the user that authorization level at login.
        /// </summary>
        [Serializable]
        private class GcPrincipal : GenericPrincipal
        {
            public GcPrincipal(IIdentity identity) : base(identity, null)
            {
            }

            public override bool IsInRole(string role)
            {
                return IsInGcRole(this, role);
            }
        }

  }
}
