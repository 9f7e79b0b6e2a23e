// Replacement for the CSLA .NET 3.x framework (not served here): the validation rule delegates, their
// arguments and the broken-rule records of Csla.Validation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Csla.Core;

namespace Csla.Validation
{
    /// <summary>A rule method: true when the rule holds for the target's property.</summary>
    public delegate bool RuleHandler(object target, RuleArgs e);

    /// <summary>A rule method typed on its target and arguments.</summary>
    public delegate bool RuleHandler<T, R>(T target, R e) where R : RuleArgs;

    public enum RuleSeverity
    {
        Error,
        Warning,
        Information,
    }

    /// <summary>
    /// Names the property a rule checks; the rule fills in Description and may change Severity or
    /// ask that no further rules run for the property (StopProcessing). The same arguments serve
    /// every object the rule checks.
    /// </summary>
    public class RuleArgs
    {
        private readonly string _propertyName;
        private readonly string _friendlyName;

        public RuleArgs(string propertyName)
        {
            _propertyName = propertyName;
            this.Severity = RuleSeverity.Error;
        }

        public RuleArgs(IPropertyInfo propertyInfo)
            : this(propertyInfo.Name)
        {
            _friendlyName = propertyInfo.FriendlyName;
        }

        public string PropertyName
        {
            get { return _propertyName; }
        }

        public string PropertyFriendlyName
        {
            get { return _friendlyName ?? _propertyName; }
        }

        public string Description { get; set; }

        public RuleSeverity Severity { get; set; }

        public bool StopProcessing { get; set; }

        public override string ToString()
        {
            return _propertyName;
        }
    }

    /// <summary>One rule that failed for an object.</summary>
    [Serializable]
    public class BrokenRule
    {
        internal BrokenRule(string ruleName, string property, string description, RuleSeverity severity)
        {
            this.RuleName = ruleName;
            this.Property = property;
            this.Description = description;
            this.Severity = severity;
        }

        public string RuleName { get; private set; }

        public string Property { get; private set; }

        public string Description { get; private set; }

        public RuleSeverity Severity { get; private set; }
    }

    /// <summary>The rules an object currently breaks, in the order they broke.</summary>
    [Serializable]
    public class BrokenRulesCollection : IEnumerable<BrokenRule>
    {
        private readonly List<BrokenRule> _list = new List<BrokenRule>();

        internal BrokenRulesCollection()
        {
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public int ErrorCount
        {
            get { return _list.FindAll(r => r.Severity == RuleSeverity.Error).Count; }
        }

        internal void Remove(string ruleName)
        {
            _list.RemoveAll(r => r.RuleName == ruleName);
        }

        internal void Add(BrokenRule rule)
        {
            Remove(rule.RuleName);
            _list.Add(rule);
        }

        /// <summary>The first broken rule of the given severity for a property, or null.</summary>
        internal BrokenRule GetFirst(string property, RuleSeverity severity)
        {
            return _list.Find(r => r.Property == property && r.Severity == severity);
        }

        public IEnumerator<BrokenRule> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>The descriptions of all broken rules, one per line.</summary>
        public override string ToString()
        {
            var text = new StringBuilder();
            foreach (BrokenRule rule in _list)
            {
                if (text.Length > 0)
                {
                    text.Append(Environment.NewLine);
                }
                text.Append(rule.Description);
            }
            return text.ToString();
        }
    }

    /// <summary>Thrown when an object that breaks rules is saved.</summary>
    [Serializable]
    public class ValidationException : Exception
    {
        public ValidationException(string message)
            : base(message)
        {
        }

        protected ValidationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
