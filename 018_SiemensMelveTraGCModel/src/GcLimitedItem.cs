/*
 * Links one limit to one object that can carry it, recording the object's kind, a name, the limit
 * and the object. BuildLimitedItem dispatches on the bearer's exact object type to a typed
 * builder. The builder goes through the data portal to the matching Child_Fetch. That fetch stores
 * the pair, raises the limit's reference count and writes the link into the object. For an
 * external result the link is the application id and limit id. Setting Limit later rewrites the
 * link without touching reference counts. Child_DeleteSelf lowers the count again. Insert and
 * update do no data access.
 */
namespace Siemens.MelveTra.GC.Model
{
    using Csla;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;
    using System;

    /// <summary>
    /// Represents an item that has a limit assigned.
    /// </summary>
    [Serializable]
    public class GcLimitedItem :
        GcBusinessBase<GcLimitedItem>, IHasIdentificationTag
    {
        /// <summary>
        /// Type is loaded once by a Child_Fetch and has no setter. It decides which cast the Limit
        /// setter applies to LimitedObject.
        /// </summary>
        private static PropertyInfo<GcLimitedItemType> typeProperty = RegisterProperty<GcLimitedItemType>(typeof(GcLimitedItem), new PropertyInfo<GcLimitedItemType>("Type", "Type"));
        private static PropertyInfo<string> nameProperty = RegisterProperty<string>(typeof(GcLimitedItem), new PropertyInfo<string>("Name", "Name"));

        /// <summary>
        /// Both fields are neither undone nor serialized, so a deserialized copy has no limit and
        /// no object.
        /// </summary>
        [NotUndoable]
        [NonSerialized]
        private IGcLimitBase _limit;

        [NotUndoable]
        [NonSerialized]
        private object _limitedObject;

        public string IdentificationTag
        {
            get
            {
                // Empty unless the object implements IHasIdentificationTag. For an analog input
                // the tag becomes "GcLimitedItem-AnalogInput:" followed by the input's own tag.
                var tag = string.Empty;
                if (this.LimitedObject != null &&
                    this.LimitedObject is IHasIdentificationTag)
                {
                    tag = string.Format("GcLimitedItem-{0}:{1}", this.Type, ((IHasIdentificationTag)this.LimitedObject).IdentificationTag);
                }

                return tag;
            }
        }

        /// <summary>
        /// Gets the type of the limit.
        /// </summary>
        /// <value>The type.</value>
        public GcLimitedItemType Type
        {
            get
            {
                var result = GetProperty(typeProperty);
                return result;
            }
        }

        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the limit.
        /// </summary>
        /// <value>
        /// The limit.
        /// </value>
        public IGcLimitBase Limit
        {
            get
            {
                return _limit;
            }
            // The field is updated first and then the value is forwarded by Type. When
            // LimitedObject is null nothing is forwarded. Results and hardware need the value to
            // be a GcLimit, because the direct cast throws otherwise. External results need a
            // non-null value that implements IDtoGcLimit.
            set
            {
                _limit = value;
                switch (this.Type)
                {
                    case GcLimitedItemType.Result:
                        var result = (GcResultConfig)this.LimitedObject;
                        if (result != null)
                        {
                            result.Limit = (GcLimit)value;
                        }
                        break;

                    case GcLimitedItemType.ExternalResult:
                        var extResult = (GcExternalResult)this.LimitedObject;
                        if (extResult != null)
                        {
                            // An external result stores the owning application id and the limit id
                            // instead of the limit object.
                            extResult.LimitApplication = ((IDtoGcLimit)value).ApplicationId;
                            extResult.LimitReference = value.Id;
                        }
                        break;
                    case GcLimitedItemType.AnalogInput:
                        var AI = (GcAnalogInput)this.LimitedObject;
                        if (AI != null)
                        {
                            AI.Limit = (GcLimit)value;
                        }
                        break;

                    case GcLimitedItemType.AnalogOutput:
                        var AO = (GcAnalogOutput)this.LimitedObject;
                        if (AO != null)
                        {
                            AO.Limit = (GcLimit)value;
                        }
                        break;

                    case GcLimitedItemType.DigitalInput:
                        var DI = (GcDigitalInput)this.LimitedObject;
                        if (DI != null)
                        {
                            DI.Limit = (GcLimit)value;
                        }
                        break;

                    case GcLimitedItemType.DigitalOutput:
                        var DO = (GcDigitalOutput)this.LimitedObject;
                        if (DO != null)
                        {
                            DO.Limit = (GcLimit)value;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the limited object.
        /// </summary>
        /// <value>The limited object.</value>
        public object LimitedObject
        {
            get
            {
                return _limitedObject;
            }
        }

        /// <summary>
        /// Returns null for a null bearer or a bearer with no object. It also returns null when the
        /// object's type is not exactly one of the six classes, because the comparison uses type
        /// equality, so subclasses do not match. At most one branch can match.
        /// </summary>
        public static GcLimitedItem BuildLimitedItem(GcLimitBearer bearer, IGcLimitBase limit)
        {
            GcLimitedItem result = null;
            if (bearer != null && (bearer.LimitedObject != null))
            {
                var bearerType = bearer.LimitedObject.GetType();

                if (bearerType == typeof(GcResultConfig))
                {
                    result = BuildLimitedItemFromResult((GcResultConfig)bearer.LimitedObject, limit);
                }

                if (bearerType == typeof(GcExternalResult))
                {
                    result = BuildtLimitedItemFromExternalResult((GcExternalResult)bearer.LimitedObject, limit);
                }

                if (bearerType == typeof(GcAnalogInput))
                {
                    result = BuildLimitedItemFromAnalogInput((GcAnalogInput)bearer.LimitedObject, limit);
                }
                if (bearerType == typeof(GcAnalogOutput))
                {
                    result = BuildLimitedItemFromAnalogOutput((GcAnalogOutput)bearer.LimitedObject, limit);
                }
                if (bearerType == typeof(GcDigitalInput))
                {
                    result = BuildLimitedItemFromDigitalInput((GcDigitalInput)bearer.LimitedObject, limit);
                }
                if (bearerType == typeof(GcDigitalOutput))
                {
                    result = BuildLimitedItemFromDigitalOutput((GcDigitalOutput)bearer.LimitedObject, limit);
                }
            }
            return result;
        }

        /// <summary>
        /// Each typed builder hands its object and limit to the data portal, which runs the
        /// Child_Fetch with the same parameter types.
        /// </summary>
        internal static GcLimitedItem BuildLimitedItemFromResult(
            GcResultConfig result, IGcLimitBase limit)
        {
            return DataPortal.FetchChild<GcLimitedItem>(result, limit);
        }

        internal static GcLimitedItem BuildtLimitedItemFromExternalResult(GcExternalResult extResult, IGcLimitBase limit)
        {
            return DataPortal.FetchChild<GcLimitedItem>(extResult, limit);
        }

        internal static GcLimitedItem BuildLimitedItemFromAnalogInput(GcAnalogInput analogInput, IGcLimitBase limit)
        {
            return DataPortal.FetchChild<GcLimitedItem>(analogInput, limit);
        }

        internal static GcLimitedItem BuildLimitedItemFromAnalogOutput(GcAnalogOutput analogOutput, IGcLimitBase limit)
        {
            return DataPortal.FetchChild<GcLimitedItem>(analogOutput, limit);
        }

        internal static GcLimitedItem BuildLimitedItemFromDigitalInput(GcDigitalInput digitalInput, IGcLimitBase limit)
        {
            return DataPortal.FetchChild<GcLimitedItem>(digitalInput, limit);
        }

        internal static GcLimitedItem BuildLimitedItemFromDigitalOutput(GcDigitalOutput digitalOutput, IGcLimitBase limit)
        {
            return DataPortal.FetchChild<GcLimitedItem>(digitalOutput, limit);
        }

        #region Data Access

        private GcLimitedItem()
        {
            /* require parameters for standard CSLA load */
        }

        /// <summary>
        /// Produces a Result-typed item named "no name" with no limit and no object. The Limit
        /// setter on such an item changes only the field.
        /// </summary>
        private void Child_Fetch(GcAnalyzer analyzer, GcApplication application)
        {
            MarkAsChild();
            LoadProperty(typeProperty, GcLimitedItemType.Result);
            LoadProperty(nameProperty, "no name");
            _limit = null;
        }

        /// <summary>
        /// The item holds the limit passed in, which is also assigned to the result. The limit's
        /// reference count is raised before the result is pointed at it.
        /// </summary>
        private void Child_Fetch(GcResultConfig result, IGcLimitBase limit)
        {
            var lg = Logging.GetInstance();
            var eh = new EH(lg);

            MarkAsChild();
            LoadProperty(typeProperty, GcLimitedItemType.Result);
            LoadProperty(nameProperty, result.Name);
            // Fields are set before AddReference so the item already holds the pair. The `as`
            // conversion gives the result a null limit when the limit is not a GcLimit.
            _limit = limit;
            _limitedObject = result;
            limit.AddReference();
            result.Limit = limit as GcLimit;

            eh.Exit();
        }

        /// <summary>
        /// The limit must implement IDtoGcLimit for its ApplicationId. GcLimitBearer.CurrentLimit
        /// and GcLimitedItemList later use these two ids to find the limit again.
        /// </summary>
        private void Child_Fetch(GcExternalResult externalResult, IGcLimitBase limit)
        {
            var lg = Logging.GetInstance();
            var eh = new EH(lg);

            MarkAsChild();
            LoadProperty(typeProperty, GcLimitedItemType.ExternalResult);
            LoadProperty(nameProperty, externalResult.Name);
            _limit = limit;
            _limitedObject = externalResult;
            limit.AddReference();
            externalResult.LimitApplication = ((IDtoGcLimit)limit).ApplicationId;
            externalResult.LimitReference = limit.Id;
            eh.Exit();
        }

        /// <summary>
        /// The hardware overloads follow the result pattern: record the pair, raise the count, then
        /// assign the limit with an `as` conversion.
        /// </summary>
        private void Child_Fetch(GcAnalogInput analogInput, IGcLimitBase limit)
        {
            var lg = Logging.GetInstance();
            var eh = new EH(lg);

            MarkAsChild();
            LoadProperty(typeProperty, GcLimitedItemType.AnalogInput);
            LoadProperty(nameProperty, analogInput.Name);
            _limit = limit;
            _limitedObject = analogInput;
            limit.AddReference();
            analogInput.Limit = limit as GcLimit;

            eh.Exit();
        }

        private void Child_Fetch(GcAnalogOutput analogOutput, IGcLimitBase limit)
        {
            var lg = Logging.GetInstance();
            var eh = new EH(lg);

            MarkAsChild();
            LoadProperty(typeProperty, GcLimitedItemType.AnalogOutput);
            LoadProperty(nameProperty, analogOutput.Name);
            _limit = limit;
            _limitedObject = analogOutput;
            limit.AddReference();
            analogOutput.Limit = limit as GcLimit;

            eh.Exit();
        }

        private void Child_Fetch(GcDigitalInput digitalInput, IGcLimitBase limit)
        {
            var lg = Logging.GetInstance();
            var eh = new EH(lg);

            MarkAsChild();
            LoadProperty(typeProperty, GcLimitedItemType.DigitalInput);
            LoadProperty(nameProperty, digitalInput.Name);
            _limit = limit;
            _limitedObject = digitalInput;
            limit.AddReference();
            digitalInput.Limit = limit as GcLimit;
            eh.Exit();
        }

        private void Child_Fetch(GcDigitalOutput digitalOutput, IGcLimitBase limit)
        {
            var lg = Logging.GetInstance();
            var eh = new EH(lg);

            MarkAsChild();
            LoadProperty(typeProperty, GcLimitedItemType.DigitalOutput);
            LoadProperty(nameProperty, digitalOutput.Name);
            _limit = limit;
            _limitedObject = digitalOutput;
            limit.AddReference();
            digitalOutput.Limit = limit as GcLimit;
            eh.Exit();
        }

        /// <summary>
        /// Saving writes nothing for the item itself. Its state was already written into the
        /// limited object during fetch and by the Limit setter.
        /// </summary>
        private void Child_Update()
        {
            return;
        }

        private void Child_Insert()
        {
            return;
        }

        /// <summary>
        /// Needs non-null Limit and LimitedObject. The item's limit count is lowered once. For a
        /// result config only, the count of the limit the result currently holds is lowered as
        /// well, and the result's limit is cleared. The other kinds keep their link.
        /// </summary>
        private void Child_DeleteSelf()
        {
            var lg = Logging.GetInstance();
            var eh = new EH(lg);
            
            this.Limit.RemoveReference();
            if (this.LimitedObject.GetType() == typeof(GcResultConfig))
            {
                var resultConfig = this.LimitedObject as GcResultConfig;
                resultConfig.Limit.RemoveReference();
                resultConfig.Limit = null;
            }

            eh.Exit();
        }
        #endregion
    }
}
