/*
 * Builds a reference diagram view model around one GC result configuration: a result node, plus
 * nodes for its chromatogram detector, its matching Modbus map entry, its limit with that limit's
 * alarm handlers and their programs and digital outputs, and the application analog and digital
 * outputs it references. Each of those nodes appears only when its reference is set and, for
 * lookups, when a match is found. Clickable nodes get DelegateCommands that resolve the main
 * module service from the Unity container when they run and then show or navigate to the
 * referenced item. The private helper gathers the limit's alarm handlers under display titles.
 */
using System.Collections.Generic;
using System.Linq;
using Unity;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class ResultReferenceDiagramHandler
    {
        /// <summary>
        /// Returns an empty diagram rather than null for a null result, so callers can bind the
        /// return value without checking it.
        /// </summary>
        public static ReferenceDiagramVM BuildVmFromResult(GcResultConfig result)
        {
            ReferenceDiagramVM refDiag = new ReferenceDiagramVM();
            if (result == null)
            {
                return refDiag;
            }
            
            // The result itself
            ReferenceDiagramItem resultItem = refDiag.AddItem(MessageBuilder.BuildMessage("steCaption_ResultReferenceDiagramHandler_Result", "Result"), 
                result.Name, ReferenceDiagramItem.ItemColor.Gold);
            // The chromatogram
            if(result.Detector != null)
            {
                ReferenceDiagramItem chromItem = refDiag.AddItem(MessageBuilder.BuildMessage("steCaption_ResultReferenceDiagramHandler_Chromatogram", "Chromatogram"), 
                result.Detector.Name, ReferenceDiagramItem.ItemColor.Red);

                // Both lambdas capture result and resolve the service on every call, so they read
                // the detector and cycle runtime as they are when clicked or re-queried, not as
                // they were at build time.
                chromItem.Command = new DelegateCommand(x =>
                {
                    IMainModuleService mainModService = Siemens.MelveTra.GC.CommonUtilities.UnityProvider.Container.Resolve<IMainModuleService>();
                    if (mainModService != null)
                    {
                        mainModService.ShowChromatogram(result.ApplicationId, result.StreamId, result.CycleRuntime.Value, result.Detector.Id);
                    }
                }, x =>
                {
                    IMainModuleService mainModService = Siemens.MelveTra.GC.CommonUtilities.UnityProvider.Container.Resolve<IMainModuleService>();
                    // The command is enabled only when a cycle runtime exists, which the execute
                    // lambda reads through Value. The database is checked first, and the analyzer
                    // is asked only when the database has no chromatogram.
                    if (mainModService != null && result.CycleRuntime.HasValue)
                    {
                        bool dbChromatAvail = mainModService.ChromatogramAvailable(result.ApplicationId, result.StreamId, result.CycleRuntime.Value, result.Detector.Id);
                        if (!dbChromatAvail)
                        {
                            return mainModService.ChromatogramAvailableOnAnalyzer(result.ApplicationId, result.StreamId, result.CycleRuntime.Value, result.Detector.Id);
                        }
                        else
                            return true;
                    }

                    return false;
                });

                // The chromatogram and Modbus edges point into the result node, while the limit,
                // AO and DO edges lead out of it.
                refDiag.AddConnection(chromItem, resultItem);
            }

            // Modbus map entries - they match Result.TransmitValue and MapItem.ResultId
            var mapItem = result.ParentAnalyzer.ModbusMap.ItemList.FirstOrDefault(p => p.ItemType == Siemens.MelveTra.GC.BusinessLogic.Interfaces.ModbusItemType.RESULT && p.ApplicationId == result.ParentApplication.Id &&
                p.ResultId == result.TransmitValue);
            
            // Only the first map entry of type RESULT in the same application whose ResultId
            // equals the result's TransmitValue is shown; without such an entry no Modbus node is
            // added.
            if (mapItem != null)
            {
                // The label joins the map item id and the register address; for example, id 7 at
                // register 40001 gives "7: 40001".
                string desc = mapItem.Id.ToString() + ": " + mapItem.ModbusRegisterAddress.ToString();
                ReferenceDiagramItem mbItem = refDiag.AddItem(MessageBuilder.BuildMessage("steCaption_ResultReferenceDiagramHandler_Modbus", "Modbus"), desc, ReferenceDiagramItem.ItemColor.MagentaLight);

                mbItem.Command = new DelegateCommand(x =>
                {
                    IMainModuleService mainModService = Siemens.MelveTra.GC.CommonUtilities.UnityProvider.Container.Resolve<IMainModuleService>();
                    mainModService.NavigateToModbus(mapItem.Id);
                }, x => true);

                if (mapItem.HostTagname != null)
                {
                    mbItem.ToolTip = mapItem.HostTagname;
                }

                refDiag.AddConnection(mbItem, resultItem);
            }

            // limit
            if (result.Limit != null)
            {
                ReferenceDiagramItem lmtItem = refDiag.AddItem(MessageBuilder.BuildMessage("steCaption_ResultReferenceDiagramHandler_Limit", "Limit"), 
                    result.Limit.Id + " " + result.Limit.Name, ReferenceDiagramItem.ItemColor.Green);

                lmtItem.Command = new DelegateCommand(x =>
                {
                    IMainModuleService mainModService = Siemens.MelveTra.GC.CommonUtilities.UnityProvider.Container.Resolve<IMainModuleService>();
                    mainModService.NavigateToLimits(result.ApplicationId, result.Limit.Id);
                }, x => true);

                // Handlers are keyed by fixed display titles, so a limit whose ids resolve to the
                // same handler still shows it once per title.
                Dictionary<string, GcAlarmHandler> foundHandlers = new Dictionary<string, GcAlarmHandler>();
                FindAndAddAlarmHandler(result.Limit, foundHandlers, result.Limit.HighHighAlarmHandlerId, "Hi Hi Handler");
                FindAndAddAlarmHandler(result.Limit, foundHandlers, result.Limit.HighAlarmHandlerId, "Hi Handler");
                FindAndAddAlarmHandler(result.Limit, foundHandlers, result.Limit.LowAlarmHandlerId, "Lo Handler");
                FindAndAddAlarmHandler(result.Limit, foundHandlers, result.Limit.LowLowAlarmHandlerId, "Lo Lo Handler");

                if (foundHandlers.Count > 0)
                {
                    // Each handler uses two rows: its own node and program on row, and its digital
                    // output on row + 1. For example, two handlers use rows 2 and 4, with their
                    // DOs on 3 and 5.
                    int row = 2;
                    foreach (var foundHandler in foundHandlers)
                    {
                        GcAlarmHandler ah = foundHandler.Value;
                        ReferenceDiagramItem hdrItem = refDiag.AddItem(foundHandler.Key, ah.AlarmCode.ToString(), ReferenceDiagramItem.ItemColor.OrangeLight, row);

                        if (ah.Program != null)
                        {
                            ReferenceDiagramItem hdrAppItem = refDiag.AddItem(MessageBuilder.BuildMessage("steCaption_ResultReferenceDiagramHandler_AlarmProgram", "Alarm Program"), 
                                ah.Program.Name, ReferenceDiagramItem.ItemColor.BlueLight, row);
                            refDiag.AddConnection(hdrItem, hdrAppItem);
                        }

                        if (ah.DigitalOutput != null)
                        {
                            ReferenceDiagramItem hdrAppItem = refDiag.AddItem(MessageBuilder.BuildMessage("steCaption_ResultReferenceDiagramHandler_AlarmDO", "Alarm DO"), 
                                ah.DigitalOutput.Name, ReferenceDiagramItem.ItemColor.BlueLight, row + 1);
                            refDiag.AddConnection(hdrItem, hdrAppItem);
                        }

                        // Every found handler is linked from the limit node, whether or not it has
                        // a program or digital output.
                        refDiag.AddConnection(lmtItem, hdrItem);
                        row += 2;
                    }
                }
                
                refDiag.AddConnection(resultItem, lmtItem);
            }

            // AO
            if (result.AoReference != null)
            {
                // AoReference holds an id that is looked up in the parent application's analog
                // output list; an id with no match adds no node.
                var ao = result.ParentApplication.ApplicationHardware.AnalogOutputList.FirstOrDefault(p => p.Id == result.AoReference.Value);
                if (ao != null)
                {
                    ReferenceDiagramItem aoItem = refDiag.AddItem(MessageBuilder.BuildMessage("steCaption_ResultReferenceDiagramHandler_ApplicationAO", "Application AO"),
                        ao.Name, ReferenceDiagramItem.ItemColor.Gold, 3);

                    refDiag.AddConnection(resultItem, aoItem);
                }
            }

            // DO
            if (result.DoReference != null)
            {
                var d_o = result.ParentApplication.ApplicationHardware.DigitalOutputList.FirstOrDefault(p => p.Id == result.DoReference.Value);
                if (d_o != null)
                {
                    // The AO and DO nodes are placed on fixed rows 3 and 4, regardless of the rows
                    // the alarm handlers above have taken.
                    ReferenceDiagramItem doItem = refDiag.AddItem(MessageBuilder.BuildMessage("steCaption_ResultReferenceDiagramHandler_ApplicationDO", "Application DO"), 
                        d_o.Name, ReferenceDiagramItem.ItemColor.Gold, 4);

                    refDiag.AddConnection(resultItem, doItem);
                }
            }

            return refDiag;
        }

        /// <summary>
        /// Adds the handler found for id under title; a null id or a lookup that returns null
        /// leaves dict unchanged. Add would throw on a repeated title, which the four distinct
        /// titles the caller passes never produce.
        /// </summary>
        private static void FindAndAddAlarmHandler(IGcLimitBase limit, Dictionary<string, GcAlarmHandler> dict, int? id, string title)
        {
            if (id != null)
            {
                GcAlarmHandler ah = limit.FindAlarmHandler(id);
                if (ah != null)
                {
                    dict.Add(title, ah);
                }
            }
        }
    }
}
