/*
 * Builds a read-only list of limit bearers, one per object of a single chosen kind that can carry
 * a limit in an application. GetList passes the application and the kind through the data portal
 * to Child_Fetch. Child_Fetch picks the source collection for that kind and wraps each element
 * with the matching GcLimitBearer.BuildLimitBearer overload. The list is editable only while it is
 * being filled.
 */
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using System;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcLimitBearerList : GcReadOnlyListBase<GcLimitBearerList, GcLimitBearer>
    {
        public static GcLimitBearerList GetList(GcApplication application, GcLimitedItemType type)
        {
            var result = DataPortal.FetchChild<GcLimitBearerList>(application, type);
            return result;
        }

        private void Child_Fetch(GcApplication application, GcLimitedItemType type)
        {
            var lg = Logging.GetInstance();
            var eh = new EH(lg);

            // The finally block restores events and read-only status even when a source collection
            // throws or the default case throws.
            try
            {
                RaiseListChangedEvents = false;
                // Add is refused while the list is read-only, so the flag is lifted just for
                // filling.
                IsReadOnly = false;

                switch (type)
                {
                    case GcLimitedItemType.Result:
                        // Each foreach casts its element explicitly, which selects the
                        // BuildLimitBearer overload for that type.
                        foreach (GcResultConfig iter in application.ResultConfigList)
                        {
                            var _item = GcLimitBearer.BuildLimitBearer(iter);
                            Add(_item);
                        }
                        break;
                    // External results come from the parent analyzer, not the application. The
                    // list therefore holds all of the analyzer's external results.
                    case GcLimitedItemType.ExternalResult:
                        foreach (GcExternalResult iter in application.ParentAnalyzer.ExternalResultList)
                        {
                            var _item = GcLimitBearer.BuildLimitBearer(iter);
                            Add(_item);
                        }
                        break;
                    // The four hardware kinds each come from their own list on the application's
                    // hardware.
                    case GcLimitedItemType.AnalogInput:
                        foreach (GcAnalogInput iter in application.ApplicationHardware.AnalogInputList)
                        {
                            var _item = GcLimitBearer.BuildLimitBearer(iter);
                            Add(_item);
                        }
                        break;
                    case GcLimitedItemType.AnalogOutput:
                        foreach (GcAnalogOutput iter in application.ApplicationHardware.AnalogOutputList)
                        {
                            var _item = GcLimitBearer.BuildLimitBearer(iter);
                            Add(_item);
                        }
                        break;
                    case GcLimitedItemType.DigitalInput:
                        foreach (GcDigitalInput iter in application.ApplicationHardware.DigitalInputList)
                        {
                            var _item = GcLimitBearer.BuildLimitBearer(iter);
                            Add(_item);
                        }
                        break;
                    case GcLimitedItemType.DigitalOutput:
                        foreach (GcDigitalOutput iter in application.ApplicationHardware.DigitalOutputList)
                        {
                            var _item = GcLimitBearer.BuildLimitBearer(iter);
                            Add(_item);
                        }
                        break;
                    // Any other enum value throws. The finally block still restores the list's
                    // state.
                    default:
                        throw new Exception("illegal state");
                }
            }
            finally
            {
                RaiseListChangedEvents = true;
                IsReadOnly = true;
            }
        }
    }
}
