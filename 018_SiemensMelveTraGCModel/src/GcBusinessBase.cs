/*
 * Supplies a common CSLA editable base for model objects, adding lookup of the parent analyzer and
 * application, recursive dirty and broken-rule reporting, and authorization checks. ParentAnalyzer
 * and ParentApplication resolve lazily: when their cached field is null they ask the CSLA Parent,
 * if it is analyzer-aware, and cache the answer. LoadProperty and OnDeserialized set this object
 * as ParentObject on analyzer-aware children, so the chain exists after loading and after
 * deserialization. Validation reporting descends through FieldManager children that implement
 * IRecursiveValidation. Check_Insert, Check_Update and Check_Delete consult GcAuthorizationRules
 * with the resolved analyzer and throw SecurityException when refused.
 */
namespace Siemens.MelveTra.GC.Model
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Security;
    using Csla;
    using Csla.Core;
    using Csla.Security;
    using Csla.Validation;

    #endregion

    /// <summary>
    /// The parent fields below are neither serialized nor part of undo snapshots; they are rebuilt
    /// by lazy lookup and by OnDeserialized.
    /// </summary>
    [Serializable]
    [GcTestClass]
    public class GcBusinessBase<T> : BusinessBase<T>, IRecursiveValidation, IAnalyzerAware, IReleaseableObject
        where T : GcBusinessBase<T>
    {
        #region Fields

        /// <summary>
        /// Parent Analyzer instance.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private GcAnalyzer _parentAnalyzer;

        /// <summary>
        /// Parent application instance.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private GcApplication _parentApplication;

        #endregion       

        #region Properties

        public virtual bool IsObjectModified
        {
            get
            {
                // CSLA's IsDirty also counts dirty children, so this reflects the whole object
                // graph.
                return this.IsDirty;
            }
        }

        public virtual string ReportDirty
        {
            get
            {
                // Example: a dirty object of type Foo with one dirty analyzer-aware child Bar
                // yields "Foo is dirty." and a newline, followed by Bar's own report. A fully
                // clean graph yields an empty string.
                string returnString = string.Empty;
                if (this.IsSelfDirty)
                {
                    returnString = ToString() + " is dirty." + Environment.NewLine;
                }
                
                // Only children found through the helper that implement IAnalyzerAware add their
                // reports.
                List<object> results = ClsaExtensions.GetAnalyzerAwareChildren(this.FieldManager);

                foreach (object child in results)
                {
                    var analyzerAwareChild = child as IAnalyzerAware;
                    if (analyzerAwareChild != null)
                    {
                        returnString += analyzerAwareChild.ReportDirty;
                    }
                }

                return returnString;
            }
        }
        #endregion

        #region Event implementations

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            // Every other property change also raises IsObjectModified so bindings refresh the
            // dirty state. The name check stops that raise from triggering itself again.
            if (propertyName != "IsObjectModified")
            {
                this.OnPropertyChanged("IsObjectModified");
            }
        }

        #endregion

        #region Child Access

        public void CheckedUpdateChild<P>(PropertyInfo<P> property)
        {
            // Children whose field was never loaded are skipped, so UpdateChild is called only for
            // children that exist.
            if (this.FieldManager.FieldExists(property))
            {
                DataPortal.UpdateChild(this.ReadProperty<P>(property));
            }
        }

        #endregion

        #region Properties

        public virtual GcAnalyzer ParentAnalyzer
        {
            get
            {
                // Lookup runs only while nothing is cached and a CSLA parent exists. A null answer
                // is not cached, so the lookup repeats on the next read.
                if (this._parentAnalyzer == null && this.Parent != null)
                {
                    // Only an application already in the field is used here. The ParentApplication
                    // getter's parent walk is not started from this branch.
                    if (this._parentApplication != null)
                    {
                        this._parentAnalyzer = this.ParentApplication.ParentAnalyzer;
                    }
                    else if (this.Parent != null)
                    {
                        var analyzerAwareParent = this.Parent as IAnalyzerAware;
                        if (analyzerAwareParent != null)
                        {
                            this._parentAnalyzer = analyzerAwareParent.ParentAnalyzer;
                        }
                    }
                }
                return this._parentAnalyzer;
            }

            // Lets derived root objects set their analyzer directly, bypassing the parent walk.
            protected set
            {
                this._parentAnalyzer = value;
            }
        }


        public virtual GcApplication ParentApplication
        {
            get
            {
                // check if we have anything in in..
                if (this._parentApplication != null)
                {
                    return this._parentApplication;
                }

                // if not set ,  find a parent
                if (this.Parent != null)
                {
                    var analyzerAwareParent = this.Parent as IAnalyzerAware;
                    if (analyzerAwareParent != null)
                    {
                        // The application found on the parent is cached. If the parent has none,
                        // null is returned and the walk is repeated next time.
                        this._parentApplication = analyzerAwareParent.ParentApplication;
                        if (this._parentApplication != null)
                        {
                            return this._parentApplication;
                        }
                    }
                }
                return null;
            }

            set
            {
                this._parentApplication = value;
            }
        }

        public IAnalyzerAware ParentObject
        {
            // The value always comes from the CSLA Parent. Assignments through IAnalyzerAware, as
            // in LoadProperty and OnDeserialized, do not change what this returns.
            get { return this.Parent as IAnalyzerAware; }
            set
            {
            }
        }
        
        #endregion

        #region Serialization

        /// <summary>
        /// Initializes the parent objects after deserialization.
        /// </summary>
        /// <param name="context">Serialization context</param>
        protected override void OnDeserialized(StreamingContext context)
        {
            base.OnDeserialized(context);
            // Parent links are not serialized, so each analyzer-aware child is pointed back at
            // this object once deserialization ends.
            foreach (object child in ClsaExtensions.GetAnalyzerAwareChildren(this.FieldManager))
            {
                var analyzerAwareChild = child as IAnalyzerAware;
                analyzerAwareChild.ParentObject = this;
            }
        }

        #endregion

        #region Authorization Rules

        public override bool CanWriteProperty(string propertyName)
        {
            var result = false;
            // Returns the base CSLA decision unchanged; the same holds for the two overrides
            // below.
            result = base.CanWriteProperty(propertyName);
            return result;
        }

        public override bool CanReadProperty(string propertyName)
        {
            var result = false; 
            result = base.CanReadProperty(propertyName);
            return result;
        }

        public override bool CanExecuteMethod(string methodName)
        {
            var result = false;            
            result = base.CanExecuteMethod(methodName);
            return result;
        }

        protected static void CheckCreateObject(Type type, GcAnalyzer parent)
        {
            // Shared by the Check_ methods below; a refusal becomes a SecurityException instead of
            // a false return.
            if (!GcAuthorizationRules.CanCreateObject(type, parent))
            {
                throw new SecurityException("Create not allowed.");
            }
        }

        protected static void CheckGetObject(Type type, GcAnalyzer parent)
        {
            if (!GcAuthorizationRules.CanGetObject(type, parent))
            {
                throw new SecurityException("Get not allowed.");
            }
        }

        protected static void CheckEditObject(Type type, GcAnalyzer parent)
        {
            if (!GcAuthorizationRules.CanEditObject(type, parent))
            {
                throw new SecurityException("Edit not allowed.");
            }
        }

        protected static void CheckDeleteObject(Type type, GcAnalyzer parent)
        {
            if (!GcAuthorizationRules.CanDeleteObject(type, parent))
            {
                throw new SecurityException("Delete not allowed.");
            }
        }

        protected void Check_Insert()
        {
            // ParentAnalyzer is resolved first; without a parent chain it is null and is passed to
            // the rules as null.
            CheckCreateObject(this.GetType(), this.ParentAnalyzer);
        }

        protected void Check_Update()
        {
            CheckEditObject(this.GetType(), this.ParentAnalyzer);
        }

        protected void Check_Delete()
        {
            CheckDeleteObject(this.GetType(), this.ParentAnalyzer);
        }

        #endregion

        #region IRecursiveValidation implementation

        public IList<string> GetMessagesFromAllBrokenRules()
        {
            // Returns null, not an empty list, when there is nothing to report.
            List<string> brokenRules = null;
            // CSLA's IsValid already covers children, so a fully valid graph returns null without
            // visiting them.
            if (this.IsValid)
            {
                return brokenRules;
            }

            foreach (var child in this.FieldManager.GetChildren())
            {
                if (child is IRecursiveValidation)
                {
                    var recursive = child as IRecursiveValidation;
                    var result = recursive.GetMessagesFromAllBrokenRules();
                    if (result != null)
                    {
                        if (brokenRules == null)
                        {
                            brokenRules = new List<string>();
                        }
                        
                        // The list is created only once some child actually reports messages,
                        // keeping the null result for graphs with nothing to report.
                        brokenRules.AddRange(recursive.GetMessagesFromAllBrokenRules());
                    }
                }
            }

            if (!this.IsSelfValid)
            {
                if (brokenRules == null)
                {
                    brokenRules = new List<string>();
                }

                // Each entry is this object's type name, a newline, the text of its broken-rules
                // collection and another newline.
                brokenRules.Add(this.ToString() + "\n" + this.BrokenRulesCollection.ToString() + "\n");
            }

            return brokenRules;
        }

        /// <summary>
        /// Checks, if a rule is critical occasioning a breakdown of the entire system. To be overwritten in derived classes.
        /// </summary>
        /// <param name="brokenRule">The broken rule in question.</param>
        /// <returns>True, if the rule is critical and occasions a breakdown, false otherwise.</returns>
        public virtual bool IsRuleCritical(BrokenRule brokenRule)
        {
            // With this default, HasCriticalBrokenRule can be true only through children unless a
            // derived class overrides it.
            return false;
        }

        public bool HasCriticalBrokenRule()
        {
            bool hasCriticalBrokenRule = false;
            // Children are checked first; any child with a critical broken rule sets the flag.
            foreach (var child in this.FieldManager.GetChildren())
            {
                if (child is IRecursiveValidation)
                {
                    var recursive = child as IRecursiveValidation;
                    var result = recursive.HasCriticalBrokenRule();
                    if (result)
                    {
                        hasCriticalBrokenRule = true;
                    }
                }
            }

            foreach (var brokenRule in this.BrokenRulesCollection)
            {
                if (brokenRule.Severity == RuleSeverity.Error)
                {
                    // Only the first error-severity rule is judged; a critical result found among
                    // the children still counts.
                    return hasCriticalBrokenRule || IsRuleCritical(brokenRule);
                }
            }

            // Reached when this object has no error-severity broken rule, so only the children
            // decide.
            return hasCriticalBrokenRule;
        }

        /// <summary>
        /// Does nothing here; derived classes override it to free their own resources.
        /// </summary>
        public virtual void Release()
        {
        }

        #endregion

        #region Validation Rule helper

        internal void CheckValidationRules()
        {
            this.ValidationRules.CheckRules();
        }

        internal void CheckValidationRulesIfEnabled()
        {
            // When the ValidateOnFetch setting is false, rules are not checked at this point.
            if (!Siemens.MelveTra.GC.Model.Properties.Settings.Default.ValidateOnFetch)
            {
                return;
            }

            this.ValidationRules.CheckRules();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// No converters allowed, implement copy logic here
        /// </summary>
        protected void LoadPropertyConvert<P, F>(PropertyInfo<P> propertyInfo, F newValue)
        {
            // Every call throws, so derived classes cannot load a property through a type
            // conversion.
            throw new System.NotSupportedException();
        }

        protected void LoadProperty<P>(PropertyInfo<P> propertyInfo, P newValue)
        {
            // After the value is stored, an analyzer-aware value gets this object as its parent,
            // so its parent lookups reach this object.
            base.LoadProperty(propertyInfo, newValue);

            if (newValue is IAnalyzerAware)
            {
                var analyzerAware = newValue as IAnalyzerAware;
                analyzerAware.ParentObject = this;
            }
        }

        protected void LoadProperty(IPropertyInfo propertyInfo, object newValue)
        {
            // Same parent assignment as the generic overload, for untyped property infos.
            base.LoadProperty(propertyInfo, newValue);

            if (newValue is IAnalyzerAware)
            {
                var analyzerAware = newValue as IAnalyzerAware;
                analyzerAware.ParentObject = this;
            }
        }

        #endregion

        #region To string

        /// <summary>
        /// ToString method.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Used by ReportDirty and the broken-rule messages, so those texts show the concrete
            // type name.
            return this.GetType().Name;
        }
        #endregion
    }
}
