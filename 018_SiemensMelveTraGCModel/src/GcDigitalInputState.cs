/*
 * Holds a read-only snapshot of one digital input as CSLA-managed properties, filled from an
 * IDtoGcDigitalInputState. BuildDigitalInputState fills it at creation through
 * DataPortal.FetchChild into Child_Fetch, and Refresh fills it again later. Besides the raw fields
 * it derives ValueText from Value and the two state texts, and it resolves BelongsTo to a hardware
 * name through the analyzer while loading. It looks up the linked GcLimit on demand through
 * ParentAnalyzer. Change notifications for Value are repeated for ValueText so bound views of the
 * text stay current.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcDigitalInputState : GcBindableReadOnlyBase<GcDigitalInputState>
    {
        public int ApplicationId
        {
            get { return GetProperty(ApplicationIdProperty); }
        }
        public bool? Enable
        {
            get { return GetProperty(EnableProperty); }
        }
        public int Id
        {
            get { return GetProperty(IdProperty); }
        }

        public string Name
        {
            get { return GetProperty(NameProperty); }
            set { SetProperty(NameProperty, value); }
        }

        public IoStatus IoStatus
        {
            get { return GetProperty(IoStatusProperty); }
        }

        /// <summary>
        /// Returns the same stored value as IoStatus, read through the same registered property.
        /// </summary>
        public IoStatus Status
        {
            get { return GetProperty(IoStatusProperty); }
        }

        public string Text0
        {
            get { return GetProperty(Text0Property); }
        }

        public string Text1
        {
            get { return GetProperty(Text1Property); }
        }

        public bool? Value
        {
            get { return GetProperty(ValueProperty); }
        }

        /// <summary>
        /// A null Value gives an empty string. False gives Text0 and true gives Text1, each
        /// replaced by OFF or ON when the text is null, empty or whitespace, so Value true with a
        /// Text1 of two spaces shows ON.
        /// </summary>
        public string ValueText
        {
            get
            {
                if (Value == null) return string.Empty;
                if (!Value.Value) return string.IsNullOrWhiteSpace(Text0) ? "OFF" : Text0;
                return string.IsNullOrWhiteSpace(Text1) ? "ON" : Text1;
            }
        }

        /// <summary>
        /// Only ids are stored and Limit resolves them to an object each time it is read;
        /// LimitAppId may name a different application than ApplicationId.
        /// </summary>
        private int? LimitId
        {
            get { return GetProperty(LimitIdProperty); }
            set { SetProperty(LimitIdProperty, value); }
        }

        private int? LimitAppId
        {
            get { return GetProperty(LimitAppIdProperty); }
            set { SetProperty(LimitAppIdProperty, value); }
        }

        public GcLimit Limit
        {
            get
            {
                // The analyzer check runs before the id check, so the getter throws without a
                // ParentAnalyzer even when no limit is linked.
                if (ParentAnalyzer == null)
                    throw new Exception("Assumption: Expect the analyzer to be always set!");

                // Either id missing means no limit is linked, and null is returned.
                if (LimitAppId == null || LimitId == null)
                    return null;

                int applicationId = LimitAppId.Value;
                int limitId = LimitId.Value;

                // The application is chosen by LimitAppId, not by this input's ApplicationId, and
                // the limit is then found by id within that application's LimitList.
                GcApplication application = ParentAnalyzer.GetApplicationById(applicationId);

                GcLimit limit = application.LimitList.FindById(limitId);

                return limit;
            }
        }

        public string BelongsTo
        {
            get { return GetProperty(BelongsToProperty); }
            set { SetProperty(BelongsToProperty, value); }
        }

        public bool SupportsUnitTextModification
        {
            get { return GetProperty(SupportsUnitTextModificationProperty); }
            set { SetProperty(SupportsUnitTextModificationProperty, value); }
        }
    
        /// <summary>
        /// DataPortal.FetchChild creates the child object and passes analyzer and dto to the
        /// matching Child_Fetch overload.
        /// </summary>
        internal static GcDigitalInputState BuildDigitalInputState(GcAnalyzer analyzer, GcDigitalInputStateList gcDigitalInputStateList, IDtoGcDigitalInputState dto)
        {
            return DataPortal.FetchChild<GcDigitalInputState>(analyzer, dto);
        }

        /// <summary>
        /// Values go in through LoadProperty, the CSLA way of setting fields during a fetch without
        /// running rules or change notification. BelongsTo is resolved here with the analyzer
        /// passed in, because ExtractBelongsTo needs one.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcDigitalInputState dto)
        {
            var logger = Logging.GetInstance();
            EH _eH = new EH(logger);
            LoadProperty(ApplicationIdProperty, dto.ApplicationId);
            LoadProperty(IdProperty, dto.Id);
            LoadProperty(NameProperty, dto.Name);
            LoadProperty(IoStatusProperty, dto.IoStatus);
            LoadProperty(EnableProperty, dto.Enable);
            LoadProperty(ValueProperty, dto.Value);
            LoadProperty(Text0Property, dto.Text0);
            LoadProperty(Text1Property, dto.Text1);
            LoadProperty(LimitIdProperty, dto.LimitId);
            LoadProperty(LimitAppIdProperty, dto.LimitAppId);
            LoadProperty(BelongsToProperty, ExtractBelongsTo(analyzer, dto));
            LoadProperty(SupportsUnitTextModificationProperty, dto.SupportsUnitTextModification);
            _eH.Exit();
        }

        private string ExtractBelongsTo(GcAnalyzer analyzer, IDtoGcDigitalInputState dto)
        {
            // Without an analyzer there is nothing to resolve the id against, so the name stays
            // empty.
            if (analyzer == null)
                return string.Empty;

            string belongsTo = string.Empty;

            // A null BelongsTo id leaves the result empty; otherwise the id is looked up in the
            // hardware of the application that matches dto.ApplicationId.
            if (dto.BelongsTo != null)
            {
                int belongsToId = dto.BelongsTo.Value;               
                GcApplicationInfo gcApplicationInfo = analyzer.ApplicationInfoList.GetApplicationInfoById(dto.ApplicationId);
                belongsTo = gcApplicationInfo.Application.ApplicationHardware.GetNameById(belongsToId);
            }

            return belongsTo;
        }

        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcDigitalInputState> e)
        {
            if (e.ValueObject == null)
                return;

            Refresh(e.ValueObject);
        }

        /// <summary>
        /// Overwrites every stored field from a newer dto through SetProperty. BelongsTo is
        /// recomputed with ParentAnalyzer rather than a passed analyzer, so it becomes empty when
        /// no parent analyzer is set.
        /// </summary>
        internal void Refresh(IDtoGcDigitalInputState dto)
        {
            SetProperty(ApplicationIdProperty, dto.ApplicationId);
            SetProperty(IdProperty, dto.Id);
            SetProperty(NameProperty, dto.Name);
            SetProperty(IoStatusProperty, dto.IoStatus);
            SetProperty(EnableProperty, dto.Enable);
            SetProperty(ValueProperty, dto.Value);
            SetProperty(Text0Property, dto.Text0);
            SetProperty(Text1Property, dto.Text1);
            SetProperty(LimitIdProperty, dto.LimitId);
            SetProperty(LimitAppIdProperty, dto.LimitAppId);
            SetProperty(BelongsToProperty, ExtractBelongsTo(ParentAnalyzer, dto));
            SetProperty(SupportsUnitTextModificationProperty, dto.SupportsUnitTextModification);
        }

        /// <summary>
        /// ValueText has no stored property of its own, so a change to Value is announced a second
        /// time under the name ValueText; only Value triggers this.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == ValueProperty.Name)
            {
                OnPropertyChanged("ValueText");
            }
        }

        /// <summary>
        /// Does the same as OnPropertyChanged for the changing event, so ValueText gets both
        /// notifications around every Value change.
        /// </summary>
        protected override void OnPropertyChanging(string propertyName)
        {
            base.OnPropertyChanging(propertyName);
            if (propertyName == ValueProperty.Name)
            {
                OnPropertyChanging("ValueText");
            }
        }

        /// <summary>
        /// The first eight registrations give the name and friendly name explicitly as strings,
        /// which must match the property names used by bindings and by OnPropertyChanged.
        /// </summary>
        private static PropertyInfo<int> ApplicationIdProperty =
            RegisterProperty<int>(typeof(GcDigitalInputState), new PropertyInfo<int>("ApplicationId", "ApplicationId"));

        private static PropertyInfo<bool?> EnableProperty =
            RegisterProperty<bool?>(typeof(GcDigitalInputState), new PropertyInfo<bool?>("Enable", "Enable"));

        private static PropertyInfo<int> IdProperty =
            RegisterProperty<int>(typeof(GcDigitalInputState), new PropertyInfo<int>("Id", "Id"));

        private static PropertyInfo<string> NameProperty =
            RegisterProperty<string>(typeof(GcDigitalInputState), new PropertyInfo<string>("Name", "Name"));

        private static PropertyInfo<IoStatus> IoStatusProperty =
            RegisterProperty<IoStatus>(typeof(GcDigitalInputState), new PropertyInfo<IoStatus>("IoStatus", "IoStatus"));

        private static PropertyInfo<string> Text0Property =
            RegisterProperty<string>(typeof(GcDigitalInputState), new PropertyInfo<string>("Text0", "Text0"));

        private static PropertyInfo<string> Text1Property =
            RegisterProperty<string>(typeof(GcDigitalInputState), new PropertyInfo<string>("Text1", "Text1"));

        private static PropertyInfo<bool?> ValueProperty =
            RegisterProperty<bool?>(typeof(GcDigitalInputState), new PropertyInfo<bool?>("Value", "Value"));

        /// <summary>
        /// The last four registrations take the name from a lambda over the property, which also
        /// works for the private LimitId and LimitAppId.
        /// </summary>
        private static PropertyInfo<int?> LimitIdProperty =
            RegisterProperty<int?>(o => o.LimitId, "LimitId");

        private static PropertyInfo<int?> LimitAppIdProperty =
            RegisterProperty<int?>(o => o.LimitAppId, "LimitAppId");

        private static PropertyInfo<string> BelongsToProperty =
           RegisterProperty<string>(o => o.BelongsTo);

        private static PropertyInfo<bool> SupportsUnitTextModificationProperty =
           RegisterProperty<bool>(o => o.SupportsUnitTextModification);        
    }
}
