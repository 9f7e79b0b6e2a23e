// Replacement for the CSLA .NET 3.x framework (not served here): ValidationRules, the rule engine
// of an editable object. Rules added while AddBusinessRules runs belong to the object's type and
// are added once per type; AddInstanceRule adds rules of one object only. Checking a property runs
// its rules in priority order, records the broken ones and then checks its dependent properties.
using System;
using System.Collections.Generic;
using System.Linq;
using Csla.Core;

namespace Csla.Validation
{
    [Serializable]
    public class ValidationRules
    {
        private static readonly Dictionary<Type, RuleSet> _typeRules = new Dictionary<Type, RuleSet>();

        [NonSerialized]
        private object _target;

        [NonSerialized]
        private RuleSet _instanceRules;

        private readonly BrokenRulesCollection _brokenRules = new BrokenRulesCollection();

        internal ValidationRules(object target)
        {
            _target = target;
        }

        /// <summary>While true, checking rules does nothing.</summary>
        public bool SuppressRuleChecking { get; set; }

        internal BrokenRulesCollection BrokenRules
        {
            get { return _brokenRules; }
        }

        /// <summary>True when no rule of error severity is broken.</summary>
        internal bool IsValid
        {
            get { return _brokenRules.ErrorCount == 0; }
        }

        internal void SetTarget(object target)
        {
            _target = target;
        }

        /// <summary>Runs addRules once for the type of the target, so its rules are added once.</summary>
        internal static void InitializeTypeRules(Type type, Action addRules)
        {
            lock (_typeRules)
            {
                if (_typeRules.ContainsKey(type))
                {
                    return;
                }
                _typeRules.Add(type, new RuleSet());
                addRules();
            }
        }

        private RuleSet TypeRules
        {
            get
            {
                lock (_typeRules)
                {
                    RuleSet rules;
                    if (!_typeRules.TryGetValue(_target.GetType(), out rules))
                    {
                        rules = new RuleSet();
                        _typeRules.Add(_target.GetType(), rules);
                    }
                    return rules;
                }
            }
        }

        private RuleSet InstanceRules
        {
            get
            {
                if (_instanceRules == null)
                {
                    _instanceRules = new RuleSet();
                }
                return _instanceRules;
            }
        }

        #region Adding rules

        public void AddRule(RuleHandler handler, string propertyName)
        {
            AddRule(handler, new RuleArgs(propertyName), 0);
        }

        public void AddRule(RuleHandler handler, IPropertyInfo propertyInfo)
        {
            AddRule(handler, new RuleArgs(propertyInfo), 0);
        }

        public void AddRule(RuleHandler handler, IPropertyInfo propertyInfo, int priority)
        {
            AddRule(handler, new RuleArgs(propertyInfo), priority);
        }

        public void AddRule(RuleHandler handler, RuleArgs args)
        {
            AddRule(handler, args, 0);
        }

        public void AddRule(RuleHandler handler, RuleArgs args, int priority)
        {
            TypeRules.Add(new RuleMethod(handler.Method, (target, e) => handler(target, e), args, priority));
        }

        public void AddRule<T>(RuleHandler<T, RuleArgs> handler, string propertyName)
        {
            AddRule<T, RuleArgs>(handler, new RuleArgs(propertyName), 0);
        }

        public void AddRule<T>(RuleHandler<T, RuleArgs> handler, IPropertyInfo propertyInfo)
        {
            AddRule<T, RuleArgs>(handler, new RuleArgs(propertyInfo), 0);
        }

        public void AddRule<T>(RuleHandler<T, RuleArgs> handler, IPropertyInfo propertyInfo, int priority)
        {
            AddRule<T, RuleArgs>(handler, new RuleArgs(propertyInfo), priority);
        }

        public void AddRule<T>(RuleHandler<T, RuleArgs> handler, RuleArgs args)
        {
            AddRule<T, RuleArgs>(handler, args, 0);
        }

        public void AddRule<T, R>(RuleHandler<T, R> handler, R args) where R : RuleArgs
        {
            AddRule<T, R>(handler, args, 0);
        }

        public void AddRule<T, R>(RuleHandler<T, R> handler, R args, int priority) where R : RuleArgs
        {
            TypeRules.Add(new RuleMethod(handler.Method, (target, e) => handler((T)target, (R)e), args, priority));
        }

        /// <summary>Adds a rule for this object only.</summary>
        public void AddInstanceRule(RuleHandler handler, RuleArgs args)
        {
            InstanceRules.Add(new RuleMethod(handler.Method, (target, e) => handler(target, e), args, 0));
        }

        /// <summary>After the rules of propertyInfo ran, those of dependentPropertyInfo run too (and the
        /// other way round when bidirectional).</summary>
        public void AddDependentProperty(IPropertyInfo propertyInfo, IPropertyInfo dependentPropertyInfo)
        {
            AddDependentProperty(propertyInfo, dependentPropertyInfo, false);
        }

        public void AddDependentProperty(IPropertyInfo propertyInfo, IPropertyInfo dependentPropertyInfo, bool isBidirectional)
        {
            RuleSet rules = TypeRules;
            rules.AddDependency(propertyInfo.Name, dependentPropertyInfo.Name);
            if (isBidirectional)
            {
                rules.AddDependency(dependentPropertyInfo.Name, propertyInfo.Name);
            }
        }

        #endregion

        #region Checking rules

        /// <summary>Checks the rules of every property.</summary>
        public void CheckRules()
        {
            if (SuppressRuleChecking)
            {
                return;
            }
            var names = new List<string>(TypeRules.PropertyNames);
            if (_instanceRules != null)
            {
                foreach (string name in _instanceRules.PropertyNames)
                {
                    if (!names.Contains(name))
                    {
                        names.Add(name);
                    }
                }
            }
            foreach (string name in names)
            {
                CheckProperty(name);
            }
        }

        public string[] CheckRules(IPropertyInfo propertyInfo)
        {
            return CheckRules(propertyInfo.Name);
        }

        /// <summary>
        /// Checks the rules of one property and then those of its dependent properties; returns
        /// the names of all properties checked, the given one first.
        /// </summary>
        public string[] CheckRules(string propertyName)
        {
            var names = new List<string> { propertyName };
            if (SuppressRuleChecking)
            {
                return names.ToArray();
            }
            CheckProperty(propertyName);
            foreach (string dependent in TypeRules.DependentsOf(propertyName))
            {
                if (!names.Contains(dependent))
                {
                    names.Add(dependent);
                    CheckProperty(dependent);
                }
            }
            return names.ToArray();
        }

        private void CheckProperty(string propertyName)
        {
            var rules = new List<RuleMethod>(TypeRules.RulesOf(propertyName));
            if (_instanceRules != null)
            {
                rules.AddRange(_instanceRules.RulesOf(propertyName));
            }
            // Only StopProcessing ends the run here, so a broken rule of error severity still lets
            // rules with higher priority numbers run. In CSLA, once such a rule breaks, any later
            // rule whose priority is above ProcessThroughPriority (0 by default) is skipped, and
            // only its broken entry is removed.
            bool stop = false;
            // OrderBy is stable: rules of equal priority keep the order they were added in.
            foreach (RuleMethod rule in rules.OrderBy(r => r.Priority))
            {
                if (stop)
                {
                    _brokenRules.Remove(rule.RuleName);
                    continue;
                }
                rule.Args.StopProcessing = false;
                // An exception thrown by a rule method leaves CheckProperty unchanged and
                // unwrapped here, while CSLA wraps it in a ValidationException that names the
                // property and the rule.
                if (rule.Invoke(_target))
                {
                    _brokenRules.Remove(rule.RuleName);
                }
                else
                {
                    _brokenRules.Add(new BrokenRule(rule.RuleName, propertyName, rule.Args.Description, rule.Args.Severity));
                }
                stop = rule.Args.StopProcessing;
            }
        }

        #endregion

        /// <summary>Rules by property name, and the properties that depend on each property.</summary>
        private class RuleSet
        {
            private readonly Dictionary<string, List<RuleMethod>> _rules = new Dictionary<string, List<RuleMethod>>();
            private readonly Dictionary<string, List<string>> _dependents = new Dictionary<string, List<string>>();

            public IEnumerable<string> PropertyNames
            {
                get { lock (_rules) { return new List<string>(_rules.Keys); } }
            }

            public void Add(RuleMethod rule)
            {
                lock (_rules)
                {
                    List<RuleMethod> list;
                    if (!_rules.TryGetValue(rule.Args.PropertyName, out list))
                    {
                        list = new List<RuleMethod>();
                        _rules.Add(rule.Args.PropertyName, list);
                    }
                    list.RemoveAll(r => r.RuleName == rule.RuleName);
                    list.Add(rule);
                }
            }

            public List<RuleMethod> RulesOf(string propertyName)
            {
                lock (_rules)
                {
                    List<RuleMethod> list;
                    return _rules.TryGetValue(propertyName, out list) ? new List<RuleMethod>(list) : new List<RuleMethod>();
                }
            }

            public void AddDependency(string propertyName, string dependentName)
            {
                lock (_rules)
                {
                    List<string> list;
                    if (!_dependents.TryGetValue(propertyName, out list))
                    {
                        list = new List<string>();
                        _dependents.Add(propertyName, list);
                    }
                    if (!list.Contains(dependentName))
                    {
                        list.Add(dependentName);
                    }
                }
            }

            public List<string> DependentsOf(string propertyName)
            {
                lock (_rules)
                {
                    List<string> list;
                    return _dependents.TryGetValue(propertyName, out list) ? new List<string>(list) : new List<string>();
                }
            }
        }

        /// <summary>One rule: its method, its arguments and its priority (lower runs first).</summary>
        private class RuleMethod
        {
            private readonly Func<object, RuleArgs, bool> _invoke;

            public RuleMethod(System.Reflection.MethodInfo method, Func<object, RuleArgs, bool> invoke, RuleArgs args, int priority)
            {
                _invoke = invoke;
                this.Args = args;
                this.Priority = priority;
                this.RuleName = string.Format("rule://{0}.{1}/{2}", method.DeclaringType == null ? string.Empty : method.DeclaringType.Name, method.Name, args);
            }

            public RuleArgs Args { get; private set; }

            public int Priority { get; private set; }

            /// <summary>Names the rule among the broken rules; the same rule added twice has one name.</summary>
            public string RuleName { get; private set; }

            public bool Invoke(object target)
            {
                return _invoke(target, this.Args);
            }
        }
    }
}

namespace Csla.Validation
{
    /// <summary>
    /// The rules of an object of type T: a rule method or lambda typed on T can be added without
    /// naming T again.
    /// </summary>
    [Serializable]
    public class ValidationRules<T> : ValidationRules
    {
        internal ValidationRules(object target)
            : base(target)
        {
        }

        public void AddRule(RuleHandler<T, RuleArgs> handler, IPropertyInfo propertyInfo)
        {
            AddRule<T, RuleArgs>(handler, new RuleArgs(propertyInfo), 0);
        }

        public void AddRule(RuleHandler<T, RuleArgs> handler, IPropertyInfo propertyInfo, int priority)
        {
            AddRule<T, RuleArgs>(handler, new RuleArgs(propertyInfo), priority);
        }

        public void AddRule(RuleHandler<T, RuleArgs> handler, RuleArgs args)
        {
            AddRule<T, RuleArgs>(handler, args, 0);
        }
    }
}
