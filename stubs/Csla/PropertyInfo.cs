// Replacement for the CSLA .NET 3.x framework (not served here): PropertyInfo<T>, the descriptor
// of a managed property, and the registry that RegisterProperty fills per business type.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Csla.Core;

namespace Csla
{
    [Serializable]
    public class PropertyInfo<T> : IPropertyInfo
    {
        private readonly string _name;
        private readonly string _friendlyName;
        private readonly T _defaultValue;

        public PropertyInfo(string name)
            : this(name, null)
        {
        }

        public PropertyInfo(string name, string friendlyName)
            : this(name, friendlyName, typeof(T) == typeof(string) ? (T)(object)string.Empty : default(T))
        {
        }

        public PropertyInfo(string name, string friendlyName, T defaultValue)
        {
            _name = name;
            _friendlyName = friendlyName;
            _defaultValue = defaultValue;
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>The name shown to users; the property name when none was given.</summary>
        public string FriendlyName
        {
            get { return string.IsNullOrEmpty(_friendlyName) ? _name : _friendlyName; }
        }

        public Type Type
        {
            get { return typeof(T); }
        }

        public T DefaultValue
        {
            get { return _defaultValue; }
        }

        object IPropertyInfo.DefaultValue
        {
            get { return _defaultValue; }
        }

        public override string ToString()
        {
            return _name;
        }
    }
}

namespace Csla.Core
{
    /// <summary>Registered properties by the business type they belong to.</summary>
    internal static class PropertyInfoManager
    {
        private static readonly Dictionary<Type, List<IPropertyInfo>> _registered = new Dictionary<Type, List<IPropertyInfo>>();

        public static PropertyInfo<P> Register<P>(Type objectType, PropertyInfo<P> info)
        {
            lock (_registered)
            {
                List<IPropertyInfo> list;
                if (!_registered.TryGetValue(objectType, out list))
                {
                    list = new List<IPropertyInfo>();
                    _registered.Add(objectType, list);
                }
                if (!list.Exists(p => p.Name == info.Name))
                {
                    list.Add(info);
                }
            }
            return info;
        }

        /// <summary>The name of the property a lambda like o => o.Name reads.</summary>
        public static string NameOf(LambdaExpression propertyLambda)
        {
            Expression body = propertyLambda.Body;
            var unary = body as UnaryExpression;
            if (unary != null)
            {
                body = unary.Operand;
            }
            var member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression must name a property.", "propertyLambda");
            }
            return member.Member.Name;
        }

        /// <summary>
        /// All properties registered for a type and its base types. The static initializers of the
        /// whole hierarchy are run first, since they are where the registrations happen.
        /// </summary>
        public static List<IPropertyInfo> GetRegisteredProperties(Type objectType)
        {
            var types = new List<Type>();
            for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
            {
                types.Insert(0, t);
            }
            foreach (Type t in types)
            {
                if (!t.ContainsGenericParameters)
                {
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                }
            }
            var result = new List<IPropertyInfo>();
            lock (_registered)
            {
                foreach (Type t in types)
                {
                    List<IPropertyInfo> list;
                    if (_registered.TryGetValue(t, out list))
                    {
                        foreach (IPropertyInfo p in list)
                        {
                            if (!result.Exists(r => r.Name == p.Name))
                            {
                                result.Add(p);
                            }
                        }
                    }
                }
            }
            return result;
        }
    }
}
