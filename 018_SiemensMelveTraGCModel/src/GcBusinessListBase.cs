/*
 * Extends the CSLA editable list with operations that recurse into the children: critical rule
 * checks, broken-rule messages, release and dirty reports. The parent analyzer and application are
 * looked up through the parent object when it implements IAnalyzerAware, and are null otherwise.
 * INotifyPropertyChanged is implemented explicitly, with its handlers kept in a field that is not
 * serialized. SetProperty raises the event only when the value changes.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;
    using System.Collections.Generic;
    using Csla;
    using Csla.Core;
    /// <summary>
    /// Base class for the editable business lists of the analyzer model.
    /// </summary>
    [Serializable()]
    public partial class GcBusinessListBase<T, C> : Csla.BusinessListBase<T, C>, IAnalyzerAware, IRecursiveValidation, IReleaseableObject, System.ComponentModel.INotifyPropertyChanged
        where T : GcBusinessListBase<T, C>
        where C : IEditableBusinessObject, IReleaseableObject

    {
        /// <summary>
        /// Excluded from serialization and undo, so after deserialization this field is null and no
        /// handlers remain.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private System.ComponentModel.PropertyChangedEventHandler _propertyChanged = null;
        /// <summary>
        /// Delegates to the parent, so a list gets its analyzer from the object that owns it.
        /// </summary>
        public virtual GcAnalyzer ParentAnalyzer
        {
            get
            {
                if (this.Parent != null)
                {
                    var analyzerAware = this.Parent as IAnalyzerAware;
                    if (analyzerAware != null)
                    {
                        return analyzerAware.ParentAnalyzer;
                    }
                }
                return null;
            }
        }

        public GcApplication ParentApplication
        {
            get
            {
                if (this.Parent != null)
                {
                    var analyzerAware = this.Parent as IAnalyzerAware;
                    if (analyzerAware != null)
                    {
                        return analyzerAware.ParentApplication;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Null when the list has no parent or the parent does not implement IAnalyzerAware.
        /// </summary>
        public IAnalyzerAware ParentObject
        {
            get
            {
                return this.Parent as IAnalyzerAware;
            }
            set { }
        }

        /// <summary>
        /// Asks each child that supports recursive validation and keeps looping after a hit, so
        /// every such child is checked. Children without the interface count as having no critical
        /// broken rule.
        /// </summary>
        public virtual bool HasCriticalBrokenRule()
        {
            bool hasCriticalBrokenRule = false;
            foreach (var child in this)
            {
                if (child is IRecursiveValidation)
                {
                    var validationChild = child as IRecursiveValidation;
                    bool childRulesBroken = validationChild.HasCriticalBrokenRule();

                    if (childRulesBroken)
                    {
                        hasCriticalBrokenRule = true;
                    }
                }
            }
            return hasCriticalBrokenRule;
        }

        /// <summary>
        /// Collects the messages of the broken rules of all child objects.
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.IList<string> GetMessagesFromAllBrokenRules()
        {
            // Stays null unless some child returns a non-null message list, so callers get null
            // rather than an empty list when there is nothing to report.
            List<string> messages = null;
            foreach (var child in this)
            {
                if (child is IRecursiveValidation)
                {
                    var validationChild = child as IRecursiveValidation;
                    var returnMsgs = validationChild.GetMessagesFromAllBrokenRules();
                    if (returnMsgs != null)
                    {
                        if (messages == null)
                        {
                            messages = new List<string>();
                        }
                        messages.AddRange(validationChild.GetMessagesFromAllBrokenRules());
                    }
                }
            }
            return messages;
        }

        /// <summary>
        /// Releases each child in turn.
        /// </summary>
        public virtual void Release()
        {
            foreach (var child in this)
            {
                child.Release();
            }
        }


        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }

            remove
            {
                _propertyChanged -= value;
            }
        }
        /// <summary>
        /// For view binding for DataGridView the component model interface must be implemented.
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The changed property name.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Compares with P's default equality comparer, so a type without its own Equals is
        /// compared by reference. An equal value leaves the field as it is and raises nothing. For
        /// example, setting 5 over 5 is ignored, while setting 6 over 5 assigns the value and
        /// notifies.
        /// </summary>
        internal void SetProperty<P>(string propertyName, ref P field, P value)
        {
            if (EqualityComparer<P>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Joins the children's reports with no separator. Children without IAnalyzerAware add
        /// nothing, and an empty list yields an empty string.
        /// </summary>
        public virtual string ReportDirty
        {
            get
            {
                string ret = string.Empty;
                foreach (var child in this)
                {
                    IAnalyzerAware item = child as IAnalyzerAware;
                    if (item != null)
                    {
                        ret += item.ReportDirty;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// True when the CSLA deleted list is null or holds no removed children, meaning there are
        /// no pending deletions.
        /// </summary>
        public virtual bool DeletedListIsEmpty()
        {
            if (this.DeletedList == null || this.DeletedList.Count == 0)
            {
                return true;
            }
            return false;
        }
    }
}
