/*
 * Builds pipe-separated navigation id strings from an object type's short name and positional ids.
 * The ids are application id, method id and, for some types, a controller id or detector number.
 * Each id is read with a cast whose failure is swallowed and leaves -1. The string is produced
 * only when both application and method ids are non-negative. Unmatched types, failed lookups or
 * invalid ids return the empty string, and the controller case looks the application up through
 * AnalyzerContext.
 */
using System;
using System.Linq;
using Siemens.MelveTra.GC.GcModel;

namespace UiCommon
{
    public static class UiNavigationHelper
    {
        /// <summary>
        /// Example: (typeof(Method), 2, 5) gives "Method|AppId=2|MetId=5". Only objType.Name is
        /// compared, so namespaces are ignored.
        /// </summary>
        public static string GetUiNavigationId(Type objType, params object[] objId)
        {
            string uiNavigationId = string.Empty;

            int applicationId = -1, methodId = -1;
            if (objId != null)
            {
                if (objId.Length > 0)
                {
                    try
                    {
                        // A boxed value that is not exactly an int, such as a long or null, fails
                        // the unboxing cast and leaves -1.
                        applicationId = (int)objId[0];
                    }
                    catch { }
                }
                if (objId.Length > 1)
                {
                    try
                    {
                        methodId = (int)objId[1];
                    }
                    catch { }
                }
            }

            // A valid method id is required even for "MethodList", whose result uses only the
            // application id.
            if (applicationId >= 0 && methodId >= 0)
            {
                switch (objType.Name)
                {
                    case "MethodList":
                        uiNavigationId = string.Format("MethodList|AppId={0}", applicationId);
                        break;
                    case "Method":
                        uiNavigationId = string.Format("Method|AppId={0}|MetId={1}", applicationId, methodId);
                        break;
                    case "Cycle":
                        uiNavigationId = string.Format("CycleEvents|AppId={0}|MetId={1}", applicationId, methodId);
                        break;
                    case "DetectorEventList":
                        uiNavigationId = string.Format("DetectorEventList|AppId={0}|MetId={1}", applicationId, methodId);
                        break;
                    case "TempPressEvent":
                        // A missing third id throws IndexOutOfRangeException, which is caught and
                        // leaves -1, so the result stays empty.
                        int controllerId = -1;
                        try
                        {
                            controllerId = (int)objId[2];
                        }
                        catch { }

                        if (controllerId >= 0)
                        {
                            GcApplication application = AnalyzerContext.GetApplication(applicationId);
                            if (application != null)
                            {
                                // Temperature controllers are checked first, so an id found in
                                // both lists yields a TemperatureEventList id. The break leaves
                                // the switch with the id set.
                                AppTempController tempController = application.TemperatureControllerList.FirstOrDefault(p => p.Id == controllerId);
                                if (tempController != null)
                                {
                                    uiNavigationId = string.Format("TemperatureEventList|AppId={0}|MetId={1}|ControllerID={2}", applicationId, methodId, controllerId);
                                    break;
                                }

                                // Reached only when no temperature controller matched. If neither
                                // list matches, the result stays empty.
                                AppPressController pressController = application.PressureControllerList.FirstOrDefault(p => p.Id == controllerId);
                                if (pressController != null)
                                {
                                    uiNavigationId = string.Format("PressureEventList|AppId={0}|MetId={1}|ControllerID={2}", applicationId, methodId, controllerId);
                                    break;
                                }
                            }
                        }
                        break;
                    case "DoEventList":
                        uiNavigationId = string.Format("DoEventList|AppId={0}|MetId={1}", applicationId, methodId);
                        break;
                    case "ProgramEventList":
                        uiNavigationId = string.Format("ProgramEventList|AppId={0}|MetId={1}", applicationId, methodId);
                        break;
                    case "NamedPeakArrayList":
                        uiNavigationId = string.Format("PeakList|AppId={0}|MetId={1}", applicationId, methodId);
                        break;
                    case "GroupArrayList":
                        uiNavigationId = string.Format("GroupList|AppId={0}|MetId={1}", applicationId, methodId);
                        break;
                    case "IntEventTableList":
                        uiNavigationId = string.Format("IntegrationEventList|AppId={0}|MetId={1}", applicationId, methodId);
                        break;
                    case "NamedPeakArray":
                    case "GroupArray":
                    case "IntEventTable":
                    case "SmoothArray":
                        // Shares one detector-number read across the four types and then chooses
                        // the prefix by name. For example, NamedPeakArray with ids 2, 5, 1 gives
                        // "PeakList|AppId=2|MetId=5|DetId=1".
                        int detectorNumber = -1;
                        try
                        {
                            detectorNumber = (int)objId[2];
                        }
                        catch { }

                        if (detectorNumber >= 0)
                        {
                            if (objType.Name == "NamedPeakArray")
                            {
                                uiNavigationId = string.Format("PeakList|AppId={0}|MetId={1}|DetId={2}", applicationId, methodId, detectorNumber);
                            }
                            else if (objType.Name == "GroupArray")
                            {
                                uiNavigationId = string.Format("GroupList|AppId={0}|MetId={1}|DetId={2}", applicationId, methodId, detectorNumber);
                            }
                            else if (objType.Name == "IntEventTable")
                            {
                                uiNavigationId = string.Format("IntegrationEventList|AppId={0}|MetId={1}|DetId={2}", applicationId, methodId, detectorNumber);
                            }
                            else if (objType.Name == "SmoothArray")
                            {
                                uiNavigationId = string.Format("Smoothing|AppId={0}|MetId={1}|DetId={2}", applicationId, methodId, detectorNumber);
                            }
                        }
                        break;
                    // Type names do not always match prefixes: Cycle maps to CycleEvents,
                    // SimDisSetup to SimDis and the *ArrayList types to PeakList and GroupList.
                    case "SimDisSetup":
                        uiNavigationId = string.Format("SimDis|AppId={0}|MetId={1}", applicationId, methodId);
                        break;
                    default: break;
                }
            }
            // Empty when either id is negative, the type is unknown or a required third id or
            // controller is missing.
            return uiNavigationId;
        }
    }
}
