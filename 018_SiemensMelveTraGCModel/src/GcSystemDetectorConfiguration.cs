/*
 * Models a detector configuration as a kind of system hardware element, adding six string settings
 * to the shared hardware fields. Instances come from the CSLA child data portal: the static build
 * and create methods pass the analyzer and hardware id to Child_Fetch or Child_Create. Those
 * methods set ParentAnalyzer first, because every later data access and the validation rule go
 * through it. Fetch, update, insert and delete each resolve a detector-specific accessor from the
 * analyzer's implementation and give it the analyzer's connection before use.
 */
using System;
using System.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable()]
    public class GcSystemDetectorConfiguration : GcSystemHardwareElement, IDtoGcSystemDetectorConfiguration, IDtoGcSysHardware, IHasIdentificationTag
    {
        #region IHasIdentificationTag Methods

        /// <summary>
        /// Hides the base property with new rather than overriding it, so a caller holding a
        /// GcSystemHardwareElement reference gets the base tag. For a parent tag "P" and hardware
        /// id "H" this returns "P:GcSystemDetectorConfiguration-H".
        /// </summary>
        public new string IdentificationTag
        {
            get
            {
                return string.Format("{0}:GcSystemDetectorConfiguration-{1}"
                    , ParentAnalyzer.IdentificationTag
                    , HardwareId);
            }
        }
        #endregion

        /// <summary>
        /// Each setting is registered with CSLA so GetProperty, SetProperty and LoadProperty share
        /// one backing field per name.
        /// </summary>
        private static PropertyInfo<string> balanceAOProperty = RegisterProperty<string>(typeof(GcSystemDetectorConfiguration), new PropertyInfo<string>("BalanceAO"));
/// <summary>
/// Gets or sets the BalanceAO
/// </summary>
		public string BalanceAO
		{
			get {return GetProperty(balanceAOProperty);}
			set {SetProperty(balanceAOProperty, value);}
		}

        private static PropertyInfo<string> detectorChannelProperty = RegisterProperty<string>(typeof(GcSystemDetectorConfiguration), new PropertyInfo<string>("DetectorChannel"));
/// <summary>
/// Gets or sets the DetectorChannel
/// </summary>
		public string DetectorChannel
		{
			get {return GetProperty(detectorChannelProperty);}
			set {SetProperty(detectorChannelProperty, value);}
		}

        private static PropertyInfo<string> flameIgniteDOProperty = RegisterProperty<string>(typeof(GcSystemDetectorConfiguration), new PropertyInfo<string>("FlameIgniteDO"));
/// <summary>
/// Gets or sets the FlameIgniteDO
/// </summary>
		public string FlameIgniteDO
		{
			get {return GetProperty(flameIgniteDOProperty);}
			set {SetProperty(flameIgniteDOProperty, value);}
		}

        private static PropertyInfo<string> flameSenseDIProperty = RegisterProperty<string>(typeof(GcSystemDetectorConfiguration), new PropertyInfo<string>("FlameSenseDI"));
/// <summary>
/// Gets or sets the FlameSenseDI
/// </summary>
		public string FlameSenseDI
		{
			get {return GetProperty(flameSenseDIProperty);}
			set {SetProperty(flameSenseDIProperty, value);}
		}

        private static PropertyInfo<string> gainDOProperty = RegisterProperty<string>(typeof(GcSystemDetectorConfiguration), new PropertyInfo<string>("GainDO"));
/// <summary>
/// Gets or sets the GainDO
/// </summary>
		public string GainDO
		{
			get {return GetProperty(gainDOProperty);}
			set {SetProperty(gainDOProperty, value);}
		}

        private static PropertyInfo<string> signalAIProperty = RegisterProperty<string>(typeof(GcSystemDetectorConfiguration), new PropertyInfo<string>("SignalAI"));
/// <summary>
/// Gets or sets the SignalAI
/// </summary>
		public string SignalAI
		{
			get {return GetProperty(signalAIProperty);}
			set {SetProperty(signalAIProperty, value);}
		}

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // Runs after the base rules and is attached to the inherited hardware id property, so
            // it is re-evaluated when that property is checked.
            ValidationRules.AddRule<GcSystemDetectorConfiguration>(hardwareIdUnique, new RuleArgs(GcSystemHardwareElement.hardwareIdProperty));
        }

        /// <summary>
        /// Counts entries in the parent analyzer's detector list that share this object's hardware
        /// id and passes when the count is at most one, since the object itself may be in the list.
        /// Two entries with id "A" give a count of 2 and fail. With no parent analyzer or no list,
        /// the rule passes and no description is set.
        /// </summary>
        private static bool hardwareIdUnique(GcSystemDetectorConfiguration obj, RuleArgs args)
        {
            bool result = true;
            if (obj.ParentAnalyzer != null)
            {
                if (obj.ParentAnalyzer.SystemHardware.SystemHardwareDetectorList != null)
                {
                    args.Description = "Duplicate id error";
                    result = obj.ParentAnalyzer.SystemHardware.SystemHardwareDetectorList.Count(x => x.HardwareId == obj.HardwareId) <= 1;
                }
            }
            return result;
        }

        /// <summary>
        /// Public entry point that re-runs every registered rule, including the uniqueness check.
        /// </summary>
        public void ValidationCheckRules()
        {
            this.ValidationRules.CheckRules();
        }

        #region Factory Methods

        /// <summary>
        /// Any exception from the fetch is swallowed and null is returned.
        /// BuildSystemHardwareElement returns this result directly, so its callers may receive null
        /// for a detector configuration.
        /// </summary>
        internal static GcSystemDetectorConfiguration BuildDetectorConfiguration(GcAnalyzer analyzer, string hardwareId)
        {
            GcSystemDetectorConfiguration detConfig = null;
            try
            {
                detConfig = DataPortal.FetchChild<GcSystemDetectorConfiguration>(
                    new object[] {
                        analyzer,
                        hardwareId
                    });
            }
            catch (Exception)
            {
                // eat the exception so users can create a rogue detector configuration for 
                // pre-existing result.
            }
            return detConfig;
        }

        /// <summary>
        /// Routes through the data portal to the Child_Create override below with the same analyzer
        /// and hardware id.
        /// </summary>
        internal static GcSystemDetectorConfiguration CreateDetectorConfiguration(GcAnalyzer analyzer, string hardwareId)
        {
            return DataPortal.CreateChild<GcSystemDetectorConfiguration>(
                new object[] {
                    analyzer,
                    hardwareId
                });
        }

        protected void Child_Fetch(GcAnalyzer analyzer, string hardwareId)
        {
            EH eh = new EH(Logging.GetInstance());

            ParentAnalyzer = analyzer;

            // The accessor implementation is chosen by the analyzer's Implementation value and
            // must have its connection set before ReadObject.
            var dal = (IDtoGcSystemDetectorConfigurationAccessor)Lookup.CreateObject(
                typeof(IDtoGcSystemDetectorConfigurationAccessor), analyzer.Implementation);

            dal.SetConnection(analyzer.GetConnection());

            DtoGcSystemDetectorConfigurationCriteria p = new DtoGcSystemDetectorConfigurationCriteria();
            p.HardwareId = hardwareId;

            var dto = dal.ReadObject(p);

            // When no record matches, every property keeps its default and the rules are not run.
            if ( dto != null)
            {
                // Loads the shared hardware fields, rebuilds the decoded hardware id and clears
                // the cached application id list.
                LoadSysHwProperties(dto);
                LoadProperty(balanceAOProperty, dto.BalanceAO);
                LoadProperty(detectorChannelProperty, dto.DetectorChannel);
                LoadProperty(flameIgniteDOProperty, dto.FlameIgniteDO);
                LoadProperty(flameSenseDIProperty, dto.FlameSenseDI);
                LoadProperty(gainDOProperty, dto.GainDO);
                LoadProperty(signalAIProperty, dto.SignalAI);

                // LoadProperty does not trigger validation, so the rules are checked explicitly
                // once all fields are loaded.
                ValidationCheckRules();
            }
            eh.Exit();
        }


		/// <summary>
		/// Replaces the base version rather than extending it: of the shared fields, only the
		/// hardware id and module id are loaded here. Status, pic id, type and channel keep
		/// whatever values they already hold.
		/// </summary>
		protected override void  Child_Create(GcAnalyzer analyzer, string hardwareId)
        {
			ParentAnalyzer = analyzer;

            LoadProperty(GcSystemHardwareElement.hardwareIdProperty, hardwareId);
			LoadProperty(GcSystemHardwareElement.moduleIdProperty, (string)null);
            
            LoadProperty(balanceAOProperty, (string)null);
            LoadProperty(detectorChannelProperty, (string)null);
            LoadProperty(flameIgniteDOProperty, (string)null);
            LoadProperty(flameSenseDIProperty, (string)null);
            LoadProperty(gainDOProperty, (string)null);
            LoadProperty(signalAIProperty, (string)null);
        }

		/// <summary>
		/// Uses the detector-specific accessor instead of the base hardware accessor and hands it
		/// this object, so all six settings are available to it.
		/// </summary>
		protected override void  Child_Update()
        {
			var dal = (IDtoGcSystemDetectorConfigurationAccessor)Lookup.CreateObject(
				typeof(IDtoGcSystemDetectorConfigurationAccessor),
				ParentAnalyzer.Implementation);

			dal.SetConnection(ParentAnalyzer.GetConnection());
   			dal.UpdateObject(this);
        }
 
		protected override void  Child_Insert()
        {
			var dal = (IDtoGcSystemDetectorConfigurationAccessor)Lookup.CreateObject(
				typeof(IDtoGcSystemDetectorConfigurationAccessor), ParentAnalyzer.Implementation);

			dal.SetConnection(ParentAnalyzer.GetConnection());
			dal.InsertObject(this);
         }

		/// <summary>
		/// Unlike the base version, this deletes through the detector accessor only and does not
		/// call FieldManager.UpdateChildren afterward.
		/// </summary>
		protected override void  Child_DeleteSelf()
        {
			var dal = (IDtoGcSystemDetectorConfigurationAccessor)Lookup.CreateObject(
				typeof(IDtoGcSystemDetectorConfigurationAccessor), ParentAnalyzer.Implementation);

			dal.SetConnection(ParentAnalyzer.GetConnection());
			dal.DeleteObject(this);
        }
        #endregion // Factory
    }
}
