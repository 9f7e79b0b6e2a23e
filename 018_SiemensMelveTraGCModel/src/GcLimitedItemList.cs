/*
 * Holds every limit assignment in one application as an editable child list, rebuilt from the
 * objects that carry a limit at fetch time. Child_Fetch walks result configs, the analyzer's
 * external results, then analog inputs, analog outputs, digital inputs and digital outputs in that
 * order. It builds one GcLimitedItem per linked object, and each build raises that limit's
 * reference count by one. RemoveItem undoes one assignment: it removes the item, lowers the count
 * and clears the link on the object.
 */
namespace Siemens.MelveTra.GC.Model
{
    using Csla;
    using Siemens.MelveTra.GC.CommonUtilities;
    using System;

    [Serializable]
    public class GcLimitedItemList :
        GcBusinessListBase<GcLimitedItemList, GcLimitedItem>
    {
        /// <summary>
        /// The item must have a non-null Limit. Removal from the list comes first, but the item
        /// still holds its object and limit, so both can be read afterwards.
        /// </summary>
        public void RemoveItem(GcLimitedItem item)
        {
            this.Remove(item);
            var obj = item.LimitedObject;
            var limit = item.Limit;
            limit.RemoveReference();
            if (obj is GcResultConfig)
            {
                var resultConfig = obj as GcResultConfig;
                resultConfig.Limit = null;
            }

            // External results carry no limit object, so both ids are cleared instead.
            if (obj is GcExternalResult)
            {
                var externalResult = obj as GcExternalResult;
                externalResult.LimitReference = null;
                externalResult.LimitApplication = null;
            }

            if (obj is GcAnalogInput)
            {
                var analogInput = obj as GcAnalogInput;
                analogInput.Limit = null;
            }

            if (obj is GcAnalogOutput)
            {
                var analogOutput = obj as GcAnalogOutput;
                analogOutput.Limit = null;
            }

            if (obj is GcDigitalInput)
            {
                var digitalInput = obj as GcDigitalInput;
                digitalInput.Limit = null;
            }

            if (obj is GcDigitalOutput)
            {
                var digitalOutput = obj as GcDigitalOutput;
                digitalOutput.Limit = null;
            }
        }

        public static GcLimitedItemList GetListByApplication(GcApplication application)
        {
            var result = DataPortal.FetchChild<GcLimitedItemList>(application);
            return result;
        }

        #region data access

        private GcLimitedItemList()
        {
            /* require parameters for standard CSLA load */
        }

        private void Child_Fetch(GcApplication application)
        {
            var lg = Logging.GetInstance();
            var eh = new EH(lg);
            MarkAsChild();
            var analyzer = application.ParentAnalyzer;

            // Events stay off while the whole list is rebuilt and are switched back on after the
            // last loop.
            RaiseListChangedEvents = false;

            // Each build passes the object's own current limit. The fetch assigns that limit back
            // to the object and raises its count, so every fetch of this list raises each found
            // limit's count once more.
            foreach (var resultConfig in application.ResultConfigList)
            {
                if (resultConfig.Limit != null)
                {
                    var item = GcLimitedItem.BuildLimitedItemFromResult(resultConfig, resultConfig.Limit);
                    this.Add(item);
                }
            }

            // The analyzer's full external-result list is searched. A result is included whenever
            // its stored application id and limit id resolve, even when that limit belongs to
            // another application. A missing id, an unknown application or an unknown limit skips
            // the result without error.
            foreach (var extResult in analyzer.ExternalResultList)
            {
                if (extResult.LimitReference != null)
                {
                    if (extResult.LimitApplication != null)
                    {
                        var appInfo = analyzer.ApplicationInfoList.GetApplicationInfoById((int)extResult.LimitApplication);
                        if (appInfo != null)
                        {
                            var limit = appInfo.Application.LimitList.FindById((int)extResult.LimitReference);
                            if (limit != null)
                            {
                                var item = GcLimitedItem.BuildtLimitedItemFromExternalResult(extResult, limit);
                                this.Add(item);
                            }
                        }
                    }
                }
            }

            // The four hardware loops include only inputs and outputs whose Limit is set.
            foreach (var analogInput in application.ApplicationHardware.AnalogInputList)
            {
                if (analogInput.Limit != null)
                {
                    var item = GcLimitedItem.BuildLimitedItemFromAnalogInput(analogInput, analogInput.Limit);
                    this.Add(item);
                }
            }

            foreach (var analogOutput in application.ApplicationHardware.AnalogOutputList)
            {
                if (analogOutput.Limit != null)
                {
                    var item = GcLimitedItem.BuildLimitedItemFromAnalogOutput(analogOutput, analogOutput.Limit);
                    this.Add(item);
                }
            }

            foreach (var digitalInput in application.ApplicationHardware.DigitalInputList)
            {
                if (digitalInput.Limit != null)
                {
                    var item = GcLimitedItem.BuildLimitedItemFromDigitalInput(digitalInput, digitalInput.Limit);
                    this.Add(item);
                }
            }

            foreach (var digitalOutput in application.ApplicationHardware.DigitalOutputList)
            {
                if (digitalOutput.Limit != null)
                {
                    var item = GcLimitedItem.BuildLimitedItemFromDigitalOutput(digitalOutput, digitalOutput.Limit);
                    this.Add(item);
                }
            }

            RaiseListChangedEvents = true;
            eh.Exit();
        }

        #endregion
    }
}
