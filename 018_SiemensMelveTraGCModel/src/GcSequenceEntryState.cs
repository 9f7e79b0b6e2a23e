/*
 * Holds a read-only snapshot of one sequence entry's runtime state, loaded from a data-transfer
 * object and refreshed in place when newer data arrives. Instances come from BuildGcSequenceEntry,
 * which goes through the CSLA data portal to Child_Fetch; later changes arrive through Refresh.
 * Both paths copy the identifying fields first and derive ScreenStatus last, because
 * EvalScreenStatus reads ApplicationId and SequenceId back from the object and asks the analyzer
 * whether that sequence is its application's current one. Create, update, insert and delete
 * through the data portal all throw.
 */
using System;
using System.Linq;
using Csla;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Callers can only read these values, with Enable as the one exception; stored values are
    /// written only by Child_Fetch and Refresh.
    /// </summary>
    [Serializable]
    public class GcSequenceEntryState : GcBindableReadOnlyBase<GcSequenceEntryState>
    {
        #region Business Properties
        // In some cases it is more appropriate to use backing fields than managed properties 

        // ApplicationId
        private static PropertyInfo<int> applicationIdProperty = RegisterProperty(typeof(GcSequenceEntryState), new PropertyInfo<int>("ApplicationId", "ApplicationId"));
        public int ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
        }

        // SequenceId
        private static PropertyInfo<int> sequenceIdProperty = RegisterProperty(typeof(GcSequenceEntryState), new PropertyInfo<int>("SequenceId", "SequenceId"));
        public int SequenceId
        {
            get { return GetProperty(sequenceIdProperty); }
        }

        // Index
        private static PropertyInfo<int> indexProperty = RegisterProperty(typeof(GcSequenceEntryState), new PropertyInfo<int>("Index", "Index"));
        public int Index
        {
            get { return GetProperty(indexProperty); }
        }


        // Enable
        private static PropertyInfo<bool?> enableProperty = RegisterProperty(typeof(GcSequenceEntryState), new PropertyInfo<bool?>("Enable", "Enable"));
        public bool? Enable
        {
            get { return GetProperty(enableProperty); }
            // The assigned value is not stored; the setter passes this entry to
            // GcSequenceActionCommand.ExecuteToggleEnable, and the getter keeps returning the last
            // loaded value.
            set
            {
                GcSequenceActionCommand.ExecuteToggleEnable(this);
            }
        }

        // Interrupt
        private static PropertyInfo<int?> InterruptProperty = RegisterProperty(typeof(GcSequenceEntryState), new PropertyInfo<int?>("Interrupt", "Interrupt"));
        public int? Interrupt
        {
            get { return GetProperty(InterruptProperty); }
        }


        // State
        private static PropertyInfo<int?> stateProperty = RegisterProperty(typeof(GcSequenceEntryState), new PropertyInfo<int?>("State", "State"));
        public int? State
        {
            get { return GetProperty(stateProperty); }
        }

        // Stream_state
        private static PropertyInfo<int?> streamStateProperty = RegisterProperty(typeof(GcSequenceEntryState), new PropertyInfo<int?>("Stream_state", "Stream_state"));
        public int? Stream_state
        {
            get { return GetProperty(streamStateProperty); }
        }

        // ScreenStatus
        private static PropertyInfo<SequenceEntryScreenStatus> screenStatusProperty = RegisterProperty(typeof(GcSequenceEntryState), new PropertyInfo<SequenceEntryScreenStatus>("ScreenStatus", "ScreenStatus"));
        public SequenceEntryScreenStatus ScreenStatus
        {
            get { return GetProperty(screenStatusProperty); }
        }

        #endregion

        #region Not Serialized
        /// <summary>
        /// Excluded from serialization and from CSLA undo snapshots, so a deserialized copy has a
        /// null Parent until it is set again.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private GcSequenceEntry _entry = null;

        #endregion

        #region Parent Accessor

        public GcSequenceEntry Parent
        {
            get { return _entry; }
            set { _entry = value; }
        }

        #endregion

        #region Factory Methods and Constructor

        /// <summary>
        /// The data portal constructs the object and calls Child_Fetch with the same analyzer and
        /// dto.
        /// </summary>
        internal static GcSequenceEntryState BuildGcSequenceEntry(GcAnalyzer analyzer, IDtoGcSequenceEntryState dto)
        {
            return DataPortal.FetchChild<GcSequenceEntryState>(analyzer, dto);
        }

        internal static GcSequenceEntry CreateGcSequenceEntry(GcAnalyzer analyzer, GcStreamMethod streamMethodPair, GcApplication application)
        {
            return DataPortal.CreateChild<GcSequenceEntry>(analyzer, streamMethodPair, application);
        }

        /// <summary>
        /// The data portal creates instances through this constructor before calling Child_Fetch.
        /// </summary>
        public GcSequenceEntryState()
        {
        }

        #endregion

        #region Data Access Methods

        /// <summary>
        /// LoadProperty fills values without raising property-change notifications, which suits a
        /// first load.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcSequenceEntryState dto)
        {
            // Identity fields must be loaded before ScreenStatus is evaluated, because
            // EvalScreenStatus reads ApplicationId and SequenceId from this object rather than
            // from the dto; evaluated earlier, it would compare against zeros.
            LoadProperty(applicationIdProperty, dto.ApplicationId);
            LoadProperty(sequenceIdProperty, dto.SequenceId);
            LoadProperty(indexProperty, dto.Index);

            LoadProperty(stateProperty, dto.State);
            LoadProperty(streamStateProperty, dto.Stream_state);
            LoadProperty(enableProperty, dto.Enable);
            LoadProperty(InterruptProperty, dto.Interrupt);
            LoadProperty(screenStatusProperty, EvalScreenStatus(analyzer, dto.Enable, dto.Stream_state, dto.Screenstatus));
        }

        /// <summary>
        /// Entries are only fetched from existing data, so every other data-portal operation throws
        /// NotSupportedException.
        /// </summary>
        protected void Child_Create(GcAnalyzer analyzer, GcStreamMethod streamMethodPair, GcApplication application)
        {
            throw new NotSupportedException();
        }

        protected void Child_Update()
        {
            throw new NotSupportedException();
        }

        protected void Child_Insert()
        {
            throw new NotSupportedException();
        }

        protected void Child_DeleteSelf()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Updates the existing instance so the list keeps the same object; as in Child_Fetch, the
        /// identity fields are set before ScreenStatus is derived from them.
        /// </summary>
        internal void Refresh(GcAnalyzer analyzer, IDtoGcSequenceEntryState dto)
        {
            SetProperty(applicationIdProperty, dto.ApplicationId);
            SetProperty(sequenceIdProperty, dto.SequenceId);
            SetProperty(indexProperty, dto.Index);

            SetProperty(stateProperty, dto.State);
            SetProperty(streamStateProperty, dto.Stream_state);
            SetProperty(enableProperty, dto.Enable);
            SetProperty(InterruptProperty, dto.Interrupt);
            SetProperty(screenStatusProperty, EvalScreenStatus(analyzer, dto.Enable, dto.Stream_state, dto.Screenstatus));
        }
        /// <summary>
        /// Maps the enable flag, stream state and raw screen-status text to a display status.
        /// </summary>
        private SequenceEntryScreenStatus EvalScreenStatus(GcAnalyzer analyzer, bool? enable, int? streamState, string screenStatus)
        {
            // A null or false enable gives Disabled, whatever the other inputs are.
            if (enable == null || enable.Value == false)
            {
                return SequenceEntryScreenStatus.Disabled;
            }
            bool currFlag = false;
            // A null analyzer, no application with this ApplicationId, or a null application state
            // all leave the entry treated as not current.
            if (analyzer != null)
            {
                int appId = ApplicationId;
                int seqId = SequenceId;
                GcApplication app = analyzer.GetApplicationById(appId);
                if (app != null && app.State != null && app.State.CurrentSequenceId == seqId)
                {
                    currFlag = true;
                }
            }
            // When this is not the application's current sequence, only "Curr", "C,N" and "C,S"
            // give a status (Current); any other text gives NoStatus.
            if (currFlag == false)
            {
                switch (screenStatus)
                {
                    case "Curr":
                    case "C,N":
                    case "C,S":
                        return SequenceEntryScreenStatus.Current;
                    default:
                        break;
                }
                return SequenceEntryScreenStatus.NoStatus;
            }
            // For the current sequence, stream state 0 maps "Alwy" to Always and the three current
            // codes to Current; for example, enable true with state 0 and "Step" gives NoStatus.
            if (streamState != null && streamState.Value == 0)
            {
                switch (screenStatus)
                {
                    case "Curr":
                    case "C,N":
                    case "C,S":
                        return SequenceEntryScreenStatus.Current;
                    case "Alwy":
                        return SequenceEntryScreenStatus.Always;
                    default:
                        break;
                }
                return SequenceEntryScreenStatus.NoStatus;
            }
            else if (streamState != null && streamState.Value != 0)
            {
                // Any nonzero stream state turns the current codes into CurNext and also maps
                // "Step" and "Once" to Next; for example, stream state 2 with "Once" gives Next.
                switch (screenStatus)
                {
                    case "Curr":
                    case "C,N":
                    case "C,S":
                        return SequenceEntryScreenStatus.CurNext;
                    case "Step":
                    case "Once":
                        return SequenceEntryScreenStatus.Next;
                    case "Alwy":
                        return SequenceEntryScreenStatus.Always;
                    default:
                        break;
                }
                return SequenceEntryScreenStatus.NoStatus;
            }
            // Reached only when the sequence is current and streamState is null.
            return SequenceEntryScreenStatus.NoStatus;
        }

        #endregion
    }

}
