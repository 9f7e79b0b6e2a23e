/*
 * Holds an analyzer's loop, unit, default application id and format as a CSLA child object built
 * from managed properties. GetAdhSettings asks the DataPortal for a child fetch, which runs
 * Child_Fetch. That method stores the parent analyzer, creates a DTO accessor for the analyzer's
 * implementation on the analyzer's connection, reads one DTO and loads its four values.
 * Child_Update uses the ParentAnalyzer assigned during the fetch, so a fetch must come before any
 * update. It builds a fresh accessor the same way and writes this object back through it.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    using Utils = Siemens.MelveTra.GC.CommonUtilities;
    using System.Linq.Expressions;
    using System.Reflection;
    using Adh = Siemens.MelveTra.GC.BusinessLogic.Interfaces.AdhHciFormats;

    /// <summary>
    /// This class represents the data highway settings of an analyzer.
    /// </summary>
    [Serializable()]
    public class GcAdhSettings : GcBusinessBase<GcAdhSettings>, IDtoGcAdhSettings
    {

        #region Fields
        /// <summary>
        /// Each static registration ties a lambda to the property it names, so GetProperty,
        /// SetProperty, LoadProperty and the validation rules all refer to the same managed field.
        /// </summary>
        private static PropertyInfo<int> loopProperty = RegisterProperty<int>(
            o => o.Loop);

        private static PropertyInfo<int> unitProperty = RegisterProperty<int>(
            o => o.Unit);

        private static PropertyInfo<Int32?> defaultApplicationIdProperty = RegisterProperty<Int32?>(
            o => o.DefaultApplicationId);

        private static PropertyInfo<Adh> formatProperty = RegisterProperty<Adh>(
            o => o.Format);

        public int Loop
        {
            get { return GetProperty(loopProperty); }
            set { SetProperty(loopProperty, value); }
        }

        public int Unit
        {
            get { return GetProperty(unitProperty); }
            set { SetProperty(unitProperty, value); }
        }

        public Int32? DefaultApplicationId
        {
            get { return GetProperty(defaultApplicationIdProperty); }
            set { SetProperty(defaultApplicationIdProperty, value); }
        }

        public Adh Format
        {
            get { return GetProperty(formatProperty); }
            set { SetProperty(formatProperty, value); }
        }
        
        #endregion

        #region BusinessRules
        /// <summary>
        /// Loop must be at least 0, and Unit must lie in 0 to 31 inclusive. For example, Unit 32
        /// breaks the maximum rule and -1 breaks the minimum rule. Format and DefaultApplicationId
        /// have no rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            ValidationRules.AddRule(
                Csla.Validation.CommonRules.IntegerMinValue,
                new Csla.Validation.CommonRules.IntegerMinValueRuleArgs(loopProperty, 0));

            ValidationRules.AddRule(
            Csla.Validation.CommonRules.IntegerMinValue,
                new Csla.Validation.CommonRules.IntegerMinValueRuleArgs(unitProperty, 0));

            ValidationRules.AddRule(
                    Csla.Validation.CommonRules.IntegerMaxValue,
                        new Csla.Validation.CommonRules.IntegerMaxValueRuleArgs(unitProperty, 31));
        }
        #endregion



        #region Framework Factory Methods


        /// <summary>
        /// The constructor is private, so instances come only from the DataPortal factory path.
        /// </summary>
        private GcAdhSettings()
        {


        }


        /// <summary>
        /// Passing the analyzer as the criteria makes the DataPortal call the matching
        /// Child_Fetch(GcAnalyzer) overload.
        /// </summary>
        internal static GcAdhSettings GetAdhSettings(GcAnalyzer analyzer)
        {
            return DataPortal.FetchChild<GcAdhSettings>(analyzer);
        }
        #endregion

        #region Framework Factory Data Access

        /// <summary>
        /// Called by the server-side DataPortal to load the settings of the given analyzer.
        /// </summary>
        /// <param name="analyzer">The parent analyzer.</param>
        protected void Child_Fetch(GcAnalyzer analyzer)
        {
            Utils.CS3Trace trace = Utils.OBJECT.CS3Trace(this);
            trace.Debug(msg => "Begin");

            this.ParentAnalyzer = analyzer;
            IDtoGcAdhSettingsAccessor dtoAccessor = (IDtoGcAdhSettingsAccessor)Utils.Lookup.CreateObject(typeof(IDtoGcAdhSettingsAccessor), ParentAnalyzer.Implementation);
            dtoAccessor.SetConnection(ParentAnalyzer.GetConnection());

            // The argument given to ReadObject is a new object that carries no data.
            object dummy = new object();
            IDtoGcAdhSettings dto = dtoAccessor.ReadObject(dummy);

            // load this object from the DTO
            MarkAsChild();
            // LoadProperty sets each value directly from the DTO without running rules or marking
            // the object changed.
            this.LoadProperty(loopProperty, dto.Loop);
            this.LoadProperty(unitProperty, dto.Unit);
            this.LoadProperty(formatProperty, dto.Format);
            this.LoadProperty(defaultApplicationIdProperty, dto.DefaultApplicationId);


            // Rules run once, after all four values are loaded, so the Unit range check sees the
            // fetched value.
            CheckValidationRulesIfEnabled();

            trace.Debug(msg => "End");
        }

        #region FieldDataAccessors

        protected void Child_Update()
        {
            Utils.CS3Trace trace = Siemens.MelveTra.GC.CommonUtilities.OBJECT.CS3Trace(this);
            trace.Debug(msg => "Begin");
            IDtoGcAdhSettingsAccessor dtoAccessor = (IDtoGcAdhSettingsAccessor)Siemens.MelveTra.GC.CommonUtilities.Lookup.CreateObject(typeof(IDtoGcAdhSettingsAccessor), ParentAnalyzer.Implementation);
            dtoAccessor.SetConnection(ParentAnalyzer.GetConnection());

            // The cast hands this object itself to the accessor as the DTO, so the accessor gets
            // the current property values.
            dtoAccessor.UpdateObject((IDtoGcAdhSettings)this);
            // The rules are checked again only after the write has been issued.
            CheckValidationRulesIfEnabled();
            trace.Debug(msg => "End");
        }



        #endregion

        #endregion






    }
}
