/*
 * Base for SimDis child objects, supplying the Enabled and ID properties. Changing either one asks
 * the nearest SimDisSetup ancestor to recheck ID uniqueness across all SimDis objects. It also
 * supplies the NoIdDuplicates rule that derived types can register, which delegates the duplicate
 * check to that ancestor.
 */
using System;
using System.Reflection;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel.SimDisObjectBase
{
    [Serializable()]
    public abstract class SimDisObjectBase<T> : GcBusinessBase<T> where T : SimDisObjectBase<T>
    {
        #region Business Methods

        /// <summary>
        /// Enabled defaults to true, so new objects take part in the duplicate-ID check unless they
        /// are disabled.
        /// </summary>
        protected static PropertyInfo<bool> EnabledProperty = RegisterProperty<bool>(p => p.Enabled, "Enabled", true);
        public bool Enabled
        {
            get { return GetProperty(EnabledProperty); }
            set
            {
                SetProperty(EnabledProperty, value);
                // The setup is found by walking up the parent chain. A detached object has no
                // ancestor, and in that case no recheck happens.
                SimDisSetup theSetup = ((IChild)this).GetAncestor(typeof(SimDisSetup)) as SimDisSetup;
                if (theSetup != null && !theSetup.SuppressRuleChecking && !this.SuppressRuleChecking)
                {
                    theSetup.CheckIdRuleOfAllSimDisObjects(this, String.Empty);
                }
            }
        }

        protected static PropertyInfo<int> IDProperty = RegisterProperty<int>(p => p.ID);
        public int ID
        {
            get { return GetProperty(IDProperty); }
            set
            {
                SetProperty(IDProperty, value);
                SimDisSetup theSetup = ((IChild)this).GetAncestor(typeof(SimDisSetup)) as SimDisSetup;
                // This setter checks only the object's own rule suppression, whereas the Enabled
                // setter also honors the setup's flag.
                if (theSetup != null && !ValidationRules.SuppressRuleChecking)
                {
                    theSetup.CheckIdRuleOfAllSimDisObjects(this, String.Empty);
                }
            }
        }
        #endregion

        #region Validation Rules
        /// <summary>
        /// Disabled targets always pass, as do targets with no SimDisSetup ancestor. Only an
        /// enabled target whose ID the setup rejects fails, and it then gets the duplicate
        /// description.
        /// </summary>
        protected static bool NoIdDuplicates<T1>(T1 target, Csla.Validation.RuleArgs e) where T1 : SimDisObjectBase<T1>
        {
            bool theReturnValue = true;
            if (target.ReadProperty(EnabledProperty))
            {
                SimDisSetup theSetup = ((IChild)target).GetAncestor(typeof(SimDisSetup)) as SimDisSetup;
                if ((theSetup != null) && (!theSetup.ValidateSimDisObjectId(target.ReadProperty(IDProperty), target, String.Empty)))
                {
                    e.Description = string.Format("Duplicate SimDis result IDs found");
                    theReturnValue = false;
                }
            }
            return theReturnValue;
        }
        #endregion

        #region Constructors
        protected SimDisObjectBase()
        { /* require use of factory methods */ }
        #endregion
    }
}
