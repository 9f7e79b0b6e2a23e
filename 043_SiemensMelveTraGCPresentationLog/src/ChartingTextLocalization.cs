/*
 * Builds, on first use, one shared ChartDescriptionTexts object that holds every caption and unit
 * label the charts display. Each caption comes from MessageBuilder.BuildMessage, called with a
 * resource key and an English text. Later reads return the cached object unchanged.
 */
using System;
using Siemens.MelveTra.GC.PresentationLogic.Chart;
using Siemens.MelveTra.GC.CommonUtilities; 

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class ChartingTextLocalization
    {
        /// <summary>
        /// Backing cache for DescriptionTexts. It stays null until the property is first read, and
        /// is never reset in this class.
        /// </summary>
        private static ChartDescriptionTexts _descriptionTexts;
        public static ChartDescriptionTexts DescriptionTexts
        {
            get
            {
                // The captions are resolved only on the first read. Every later read returns the
                // same instance, so any caption resolved here keeps its first value for the rest
                // of the process.
                if (_descriptionTexts== null)
                {
                    // The field is assigned before the captions are filled in. If a BuildMessage
                    // call throws partway through, the field is already non-null. Later reads then
                    // return this object with the remaining captions unset.
                    _descriptionTexts = new ChartDescriptionTexts();
                    _descriptionTexts.AddFreeAnnotation = MessageBuilder.BuildMessage("steCaption_ChartAddFreeAnnotation","Add here a free annotation to graphic" );
                    _descriptionTexts.AddFreeAnnotationTitle = MessageBuilder.BuildMessage("steCaption_ChartAddFreeAnnotationTitle", "Input the text for a free annotation");
                    _descriptionTexts.CopyToClipBoard = MessageBuilder.BuildMessage("steCaption_ChartCopyToClipBoard", "Copy chart to clipBoard");
                    _descriptionTexts.NoDataAvailable = MessageBuilder.BuildMessage("steCaption_ChartNoDataAvailable", "No data available");
                    _descriptionTexts.Print = MessageBuilder.BuildMessage("steCaption_CharttPrint", "Click Here to Print");
                    _descriptionTexts.PrintLandScape = MessageBuilder.BuildMessage("steCaption_ChartPrintLandScape", "Land Scape");
                    _descriptionTexts.PrintMonoChrom = MessageBuilder.BuildMessage("steCaption_ChartPrintMonoChrom", "Print in Monochrome Viewing Style");
                    _descriptionTexts.PrintOrientation = MessageBuilder.BuildMessage("steCaption_ChartPrintOrientation", "Print Orientation");
                    _descriptionTexts.PrintPortrait = MessageBuilder.BuildMessage("steCaption_ChartPrintPortrait", "Portrait");
                    _descriptionTexts.ToolTipOfChart = MessageBuilder.BuildMessage("steCaption_ChartToolTip", "A Mouse-Click publishes current coordinates");
                    // The three repeatability captions label the minimum, maximum and average
                    // lines of the repeatability chart.
                    _descriptionTexts.RepeatabilityMinimum = MessageBuilder.BuildMessage("steCaption_ChartLineMinimum", "min.");
                    _descriptionTexts.RepeatabilityMaximum = MessageBuilder.BuildMessage("steCaption_ChartLineMaximum", "max.");
                    _descriptionTexts.RepeatabilityAverage = MessageBuilder.BuildMessage("steCaption_ChartLineAverage", "average");
                    _descriptionTexts.ChartTitleChromatogram = MessageBuilder.BuildMessage("steCaption_ChartTitleChromatogram", "Chromatogram Viewer");
                    _descriptionTexts.ChartTitleRepeatability = MessageBuilder.BuildMessage("steCaption_ChartTitleRepeatability", "Repeatability Viewer"); 
                    _descriptionTexts.ChartTitleTrend = MessageBuilder.BuildMessage("steCaption_ChartTitleTrend", "Trend Viewer"); 
                    // The trend captions name the groups of values that the trend viewer can show:
                    // detectors, pressures, temperatures, oven wait, valves and programs.
                    _descriptionTexts.ChartTrendDetectors = MessageBuilder.BuildMessage("steCaption_ChartTrendDetectors", "Detectors");
                    _descriptionTexts.ChartTrendPressures = MessageBuilder.BuildMessage("steCaption_ChartTrendPressures", "Pressures");
                    _descriptionTexts.ChartTrendTemperatures = MessageBuilder.BuildMessage("steCaption_ChartTrendTemperatures", "Temperatures");
                    _descriptionTexts.ChartTrendOvenWait = MessageBuilder.BuildMessage("steCaption_ChartTrendOvenWait", "Oven wait");
                    _descriptionTexts.ChartTrendValves = MessageBuilder.BuildMessage("steCaption_ChartTrendValves", "Valves");
                    _descriptionTexts.ChartTrendPrograms = MessageBuilder.BuildMessage("steCaption_ChartTrendPrograms", "Programs");
                    //Labels
                    _descriptionTexts.ChartXAxisTime = MessageBuilder.BuildMessage("steCaption_ChartXAxisTime", "Time");
                    //Unit of Measure
                    _descriptionTexts.ChartUoMVolt = MessageBuilder.BuildMessage("steCaption_ChartUoMVolt", "Volt");
                    // The unit texts are passed as short symbols or words, such as "°C" and
                    // "on/off". Code that appends them to axis labels receives them exactly as
                    // resolved here.
                    _descriptionTexts.ChartUoMSeconds = MessageBuilder.BuildMessage("steCaption_ChartUoMSeconds", "Seconds");
                    _descriptionTexts.ChartUoMCelcius = MessageBuilder.BuildMessage("steCaption_ChartUoMCelsius", "°C");
                    _descriptionTexts.ChartUoMPressure = MessageBuilder.BuildMessage("steCaption_ChartUoMPressure", "Atü");
                    _descriptionTexts.ChartUoMOnOff = MessageBuilder.BuildMessage("steCaption_ChartUoMOnOff", "on/off"); 
                }
                // The same instance is returned on every call, so callers that modify its
                // properties change the captions for all charts.
                return _descriptionTexts;
            }
        }
    }
}
