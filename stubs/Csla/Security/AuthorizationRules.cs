// Replacement for the CSLA .NET 3.x framework (not served here): the per-type rules that say which
// roles may create, get, edit and delete objects of a type. A type's rules are added by its static
// AddObjectAuthorizationRules method, called once on the first check. A user in a denied role is
// refused; when roles are allowed, the user must be in one of them; a type without rules is open.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Principal;

namespace Csla.Security
{
    public static class AuthorizationRules
    {
        private enum ObjectAction
        {
            Create,
            Get,
            Edit,
            Delete,
        }

        private class Roles
        {
            public readonly List<string> Allowed = new List<string>();
            public readonly List<string> Denied = new List<string>();
        }

        private static readonly Dictionary<Type, Dictionary<ObjectAction, Roles>> _rules = new Dictionary<Type, Dictionary<ObjectAction, Roles>>();

        public static void AllowCreate(Type objectType, params string[] roles)
        {
            RolesOf(objectType, ObjectAction.Create).Allowed.AddRange(roles);
        }

        public static void AllowGet(Type objectType, params string[] roles)
        {
            RolesOf(objectType, ObjectAction.Get).Allowed.AddRange(roles);
        }

        public static void AllowEdit(Type objectType, params string[] roles)
        {
            RolesOf(objectType, ObjectAction.Edit).Allowed.AddRange(roles);
        }

        public static void AllowDelete(Type objectType, params string[] roles)
        {
            RolesOf(objectType, ObjectAction.Delete).Allowed.AddRange(roles);
        }

        public static void DenyCreate(Type objectType, params string[] roles)
        {
            RolesOf(objectType, ObjectAction.Create).Denied.AddRange(roles);
        }

        public static void DenyGet(Type objectType, params string[] roles)
        {
            RolesOf(objectType, ObjectAction.Get).Denied.AddRange(roles);
        }

        public static void DenyEdit(Type objectType, params string[] roles)
        {
            RolesOf(objectType, ObjectAction.Edit).Denied.AddRange(roles);
        }

        public static void DenyDelete(Type objectType, params string[] roles)
        {
            RolesOf(objectType, ObjectAction.Delete).Denied.AddRange(roles);
        }

        public static bool CanCreateObject(Type objectType)
        {
            return IsAllowed(objectType, ObjectAction.Create);
        }

        public static bool CanGetObject(Type objectType)
        {
            return IsAllowed(objectType, ObjectAction.Get);
        }

        public static bool CanEditObject(Type objectType)
        {
            return IsAllowed(objectType, ObjectAction.Edit);
        }

        public static bool CanDeleteObject(Type objectType)
        {
            return IsAllowed(objectType, ObjectAction.Delete);
        }

        private static Roles RolesOf(Type objectType, ObjectAction action)
        {
            lock (_rules)
            {
                Dictionary<ObjectAction, Roles> byAction;
                if (!_rules.TryGetValue(objectType, out byAction))
                {
                    byAction = new Dictionary<ObjectAction, Roles>();
                    _rules.Add(objectType, byAction);
                }
                Roles roles;
                if (!byAction.TryGetValue(action, out roles))
                {
                    roles = new Roles();
                    byAction.Add(action, roles);
                }
                return roles;
            }
        }

        /// <summary>Runs the type's AddObjectAuthorizationRules the first time the type is checked.</summary>
        private static void EnsureRules(Type objectType)
        {
            lock (_rules)
            {
                if (_rules.ContainsKey(objectType))
                {
                    return;
                }
                _rules.Add(objectType, new Dictionary<ObjectAction, Roles>());
                MethodInfo method = objectType.GetMethod("AddObjectAuthorizationRules",
                    BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(null, null);
                }
            }
        }

        private static bool IsAllowed(Type objectType, ObjectAction action)
        {
            EnsureRules(objectType);
            Roles roles = RolesOf(objectType, action);
            IPrincipal user = ApplicationContext.User;
            foreach (string role in roles.Denied)
            {
                if (user != null && user.IsInRole(role))
                {
                    return false;
                }
            }
            if (roles.Allowed.Count == 0)
            {
                return true;
            }
            foreach (string role in roles.Allowed)
            {
                if (user != null && user.IsInRole(role))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
