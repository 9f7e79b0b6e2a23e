// Replacement for the CSLA .NET 3.x framework (not served here): a local data portal. It creates the
// business object and calls the object's own DataPortal_XYZ or Child_XYZ method that matches the
// arguments (the most derived declaration first), then sets the object's new/old state.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Transactions;
using Csla.Core;

namespace Csla
{
    /// <summary>The objects the data portal can create as children.</summary>
    internal interface IPortalChild
    {
        void MarkAsChildFromPortal();
    }

    public static class DataPortal
    {
        private static readonly object[] NoArguments = new object[0];

        #region Root objects

        public static T Create<T>()
        {
            return CreateObject<T>(NoArguments);
        }

        public static T Create<T>(object criteria)
        {
            return CreateObject<T>(new[] { criteria });
        }

        public static T Fetch<T>()
        {
            return FetchObject<T>(NoArguments);
        }

        public static T Fetch<T>(object criteria)
        {
            return FetchObject<T>(new[] { criteria });
        }

        /// <summary>Saves a root object: deletes, inserts or updates it as its state says.</summary>
        public static T Update<T>(T obj)
        {
            var business = obj as Core.BusinessBase;
            if (business != null)
            {
                Save(business, "DataPortal_", NoArguments, false);
            }
            else if (obj is CommandBase)
            {
                Call(obj, "DataPortal_Execute", NoArguments, true);
            }
            else
            {
                Call(obj, "DataPortal_Update", NoArguments, true);
            }
            return obj;
        }

        public static T Execute<T>(T command) where T : CommandBase
        {
            Call(command, "DataPortal_Execute", NoArguments, true);
            return command;
        }

        private static T CreateObject<T>(object[] arguments)
        {
            T obj = NewObject<T>();
            if (!Call(obj, "DataPortal_Create", arguments, false))
            {
                // Without a create method of its own a new object only has its rules checked.
                var business = obj as Core.BusinessBase;
                if (business == null && arguments.Length > 0)
                {
                    throw new MissingMethodException(typeof(T).FullName, "DataPortal_Create");
                }
                if (business != null)
                {
                    business.CheckRulesFromPortal();
                }
            }
            var created = obj as Core.BusinessBase;
            if (created != null)
            {
                created.MarkNewFromPortal();
            }
            return obj;
        }

        private static T FetchObject<T>(object[] arguments)
        {
            T obj = NewObject<T>();
            Call(obj, "DataPortal_Fetch", arguments, true);
            var business = obj as Core.BusinessBase;
            if (business != null)
            {
                business.MarkOldFromPortal();
            }
            return obj;
        }

        #endregion

        #region Child objects

        /// <summary>A new child object, prepared by its Child_Create.</summary>
        public static T CreateChild<T>(params object[] parameters)
        {
            T obj = NewObject<T>();
            MarkAsChild(obj);
            Call(obj, "Child_Create", parameters, parameters.Length > 0);
            var business = obj as Core.BusinessBase;
            if (business != null)
            {
                business.MarkNewFromPortal();
            }
            return obj;
        }

        /// <summary>A child object loaded by its Child_Fetch.</summary>
        public static T FetchChild<T>(params object[] parameters)
        {
            T obj = NewObject<T>();
            MarkAsChild(obj);
            Call(obj, "Child_Fetch", parameters, true);
            var business = obj as Core.BusinessBase;
            if (business != null)
            {
                business.MarkOldFromPortal();
            }
            return obj;
        }

        /// <summary>
        /// Saves a child: a deleted one that was stored is deleted (Child_DeleteSelf), a new one
        /// inserted (Child_Insert), a changed one updated (Child_Update); a list updates itself
        /// through its Child_Update. Unchanged children and null are left alone.
        /// </summary>
        public static void UpdateChild(object child, params object[] parameters)
        {
            var business = child as Core.BusinessBase;
            if (business != null)
            {
                Save(business, "Child_", parameters, true);
            }
            else if (child is IEditableCollection)
            {
                Call(child, "Child_Update", parameters, true);
            }
        }

        /// <summary>
        /// Deletes (a stored one), inserts or updates a business object as its state says, through
        /// its methods named with the prefix; with onlyIfDirty an unchanged one is not updated.
        /// </summary>
        private static void Save(Core.BusinessBase business, string prefix, object[] parameters, bool onlyIfDirty)
        {
            if (business.IsDeleted)
            {
                if (!business.IsNew)
                {
                    Call(business, prefix + "DeleteSelf", parameters, true);
                }
                business.MarkNewFromPortal();
            }
            else if (business.IsNew)
            {
                Call(business, prefix + "Insert", parameters, true);
                business.MarkOldFromPortal();
            }
            else if (!onlyIfDirty || business.IsDirty)
            {
                Call(business, prefix + "Update", parameters, true);
                business.MarkOldFromPortal();
            }
        }

        private static void MarkAsChild(object obj)
        {
            var child = obj as IPortalChild;
            if (child != null)
            {
                child.MarkAsChildFromPortal();
            }
        }

        #endregion

        #region Calling the object's methods

        private static T NewObject<T>()
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }

        /// <summary>
        /// Calls the method of that name whose parameters take the arguments, looking from the
        /// object's own type down to its bases; a method with a params array takes any arguments.
        /// Returns false when there is none and it is not required.
        /// </summary>
        private static bool Call(object target, string methodName, object[] arguments, bool required)
        {
            MethodInfo method = null;
            object[] callArguments = arguments;
            for (Type type = target.GetType(); type != null && method == null; type = type.BaseType)
            {
                MethodInfo paramsMethod = null;
                foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name != methodName)
                    {
                        continue;
                    }
                    ParameterInfo[] parameters = candidate.GetParameters();
                    if (parameters.Length == 1 && parameters[0].IsDefined(typeof(ParamArrayAttribute), false))
                    {
                        paramsMethod = candidate;
                    }
                    else if (Takes(parameters, arguments))
                    {
                        method = candidate;
                        break;
                    }
                }
                if (method == null && paramsMethod != null)
                {
                    method = paramsMethod;
                    callArguments = new object[] { arguments };
                }
            }
            if (method == null)
            {
                if (required)
                {
                    throw new MissingMethodException(target.GetType().FullName, methodName);
                }
                return false;
            }

            var transactional = (TransactionalAttribute)Attribute.GetCustomAttribute(method, typeof(TransactionalAttribute));
            try
            {
                if (transactional != null && transactional.TransactionType == TransactionalTypes.TransactionScope)
                {
                    using (var scope = new TransactionScope())
                    {
                        method.Invoke(target, callArguments);
                        scope.Complete();
                    }
                }
                else
                {
                    method.Invoke(target, callArguments);
                }
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        private static bool Takes(ParameterInfo[] parameters, object[] arguments)
        {
            if (parameters.Length != arguments.Length)
            {
                return false;
            }
            for (int i = 0; i < parameters.Length; i++)
            {
                Type type = parameters[i].ParameterType;
                if (arguments[i] == null)
                {
                    if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
                    {
                        return false;
                    }
                }
                else if (!type.IsInstanceOfType(arguments[i]))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
