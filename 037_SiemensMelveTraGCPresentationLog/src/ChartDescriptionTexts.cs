/*
 * Holds the user-visible strings for the chart viewers as independent read/write properties, each
 * backed by a private field that starts with an English default. Callers that want another
 * language replace each text through its setter after construction; nothing is loaded or
 * translated here. The properties share no state and can be set in any order. No event is raised
 * when a text changes, so code that has already read a string keeps the one it got.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.Chart
{
    /// <summary>
    /// Texts shown at Chart Viewer occasions 
    /// <para/>
    /// Texts should be provided in target language
    /// </summary>
    public class ChartDescriptionTexts
    {
        /// <summary>
        /// Each field belongs to the instance, so every new ChartDescriptionTexts starts with these
        /// English defaults whatever another instance was set to.
        /// </summary>
        private string _noDataAvailable = "No data available";
        /// <summary>
        /// No data available	
        /// </summary>
        public string NoDataAvailable
        {
            get { return _noDataAvailable; }
            // The setter stores the value unchanged with no check, so null or an empty string is
            // accepted and later returned as-is by the getter; the same holds for every property
            // below.
            set { _noDataAvailable = value; }
        }

        private string _toolTipOfChart = "A Mouse-Click publishes current coordinates";
        /// <summary>
        /// A Mouse-Click publishes current coordinates	
        /// </summary>
        public string ToolTipOfChart
        {
            get { return _toolTipOfChart; }
            set { _toolTipOfChart = value; }
        }

        /// <summary>
        /// Like every default here, this text has no format placeholder such as {0}, so it reads
        /// the same whether it is shown directly or joined to other text.
        /// </summary>
        private string _printMonoChrom = "Print in Monochrome Viewing Style";
        /// <summary>
        /// Print in Monochrome Viewing Style	
        /// </summary>
        public string PrintMonoChrom
        {
            get { return _printMonoChrom; }
            set { _printMonoChrom = value; }
        }

        private string _printOrientation = "Print Orientation";
        /// <summary>
        /// Orientation
        /// </summary>
        public string PrintOrientation
        {
            get { return _printOrientation; }
            set { _printOrientation = value; }
        }

        /// <summary>
        /// The property name keeps the two-word spelling of its default, so callers bind to
        /// PrintLandScape exactly as written, and a replacement text does not change the name.
        /// </summary>
        private string _printLandScape = "Land Scape";
        /// <summary>
        /// Land Scape
        /// </summary>
        public string PrintLandScape
        {
            get { return _printLandScape; }
            set { _printLandScape = value; }
        }

        private string _printPortrait = "Portrait";
        /// <summary>
        /// Portrait
        /// </summary>
        public string PrintPortrait
        {
            get { return _printPortrait; }
            set { _printPortrait = value; }
        }

        /// <summary>
        /// Each getter returns the current field, so a value set here is what every later read gets
        /// until it is set again.
        /// </summary>
        private string _print = "Click Here to Print";
        /// <summary>
        /// Click Here to Print	
        /// </summary>
        public string Print
        {
            get { return _print; }
            set { _print = value; }
        }

        private string _copyToClipBoard = "Copy chart to clipBoard";
        /// <summary>
        /// Copy chart to clipBoard	
        /// </summary>
        public string CopyToClipBoard
        {
            get { return _copyToClipBoard; }
            set { _copyToClipBoard = value; }
        }

        /// <summary>
        /// The two free-annotation texts are separate properties, so a translation has to set both;
        /// setting one leaves the other at its English default.
        /// </summary>
        private string _addFreeAnnotation = "Add here a free annotation to graphic";
        /// <summary>
        /// Add here a free annotation to graphic
        /// </summary>
        public string AddFreeAnnotation
        {
            get { return _addFreeAnnotation; }
            set { _addFreeAnnotation = value; }
        }

        private string _addFreeAnnotationTitle = "Input the text for a free annotation";
        /// <summary>
        /// Input the text for a free annotation
        /// </summary>
        public string AddFreeAnnotationTitle
        {
            get { return _addFreeAnnotationTitle; }
            set { _addFreeAnnotationTitle = value; }
        }

        /// <summary>
        /// The three repeatability labels are short forms, two with a trailing period; a
        /// replacement should be short enough to fit wherever these abbreviations fit.
        /// </summary>
        private string _repeatabilityMaximum = "max.";
        /// <summary>
        /// max.
        /// </summary>
        public string RepeatabilityMaximum
        {
            get { return _repeatabilityMaximum; }
            set { _repeatabilityMaximum = value; }
        }

        private string _repeatabilityAverage = "average";
        /// <summary>
        /// average
        /// </summary>
        public string RepeatabilityAverage
        {
            get { return _repeatabilityAverage; }
            set { _repeatabilityAverage = value; }
        }

        private string _repeatabilityMinimum = "min.";
        /// <summary>
        /// min.
        /// </summary>
        public string RepeatabilityMinimum
        {
            get { return _repeatabilityMinimum; }
            set { _repeatabilityMinimum = value; }
        }

        /// <summary>
        /// Each of the three chart titles is an independent property, so changing one viewer's
        /// title leaves the other two at their defaults.
        /// </summary>
        private string _chartTitleChromatogram = "Chromatogram Viewer";
        /// <summary>
        /// Chromatogram Viewer
        /// </summary>
        public string ChartTitleChromatogram
        {
            get { return _chartTitleChromatogram; }
            set { _chartTitleChromatogram = value; }
        }

        private string _chartTitleTrend = "Trend Viewer";
        /// <summary>
        /// Trend Viewer
        /// </summary>
        public string ChartTitleTrend
        {
            get { return _chartTitleTrend; }
            set { _chartTitleTrend = value; }
        }

        private string _chartTitleRepeatability = "Repeatability Viewer";
        /// <summary>
        /// Repeatability Viewer
        /// </summary>
        public string ChartTitleRepeatability
        {
            get { return _chartTitleRepeatability; }
            set { _chartTitleRepeatability = value; }
        }

        /// <summary>
        /// The trend texts from here to Programs are six independent labels; nothing here ties them
        /// to a count or an order, so each is replaced on its own.
        /// </summary>
        private string _chartTrendDetectors = "Detectors";
        /// <summary>
        /// Detectors
        /// </summary>
        public string ChartTrendDetectors
        {
            get { return _chartTrendDetectors; }
            set { _chartTrendDetectors = value; }
        }

        private string _chartTrendPressures = "Pressures";
        /// <summary>
        /// Pressures
        /// </summary>
        public string ChartTrendPressures
        {
            get { return _chartTrendPressures; }
            set { _chartTrendPressures = value; }
        }

        private string _chartTrendTemperatures = "Temperatures";
        /// <summary>
        /// Temperatures
        /// </summary>
        public string ChartTrendTemperatures
        {
            get { return _chartTrendTemperatures; }
            set { _chartTrendTemperatures = value; }
        }

        private string _chartTrendOvenWait = "Oven wait";
        /// <summary>
        /// Oven wait
        /// </summary>
        public string ChartTrendOvenWait
        {
            get { return _chartTrendOvenWait; }
            set { _chartTrendOvenWait = value; }
        }

        private string _chartTrendValves = "Valves";
        /// <summary>
        /// Valves
        /// </summary>
        public string ChartTrendValves
        {
            get { return _chartTrendValves; }
            set { _chartTrendValves = value; }
        }

        private string _chartTrendPrograms = "Programs";
        /// <summary>
        /// Programs
        /// </summary>
        public string ChartTrendPrograms
        {
            get { return _chartTrendPrograms; }
            set { _chartTrendPrograms = value; }
        }

        private string _chartXAxisTime = "Time";
        /// <summary>
        /// Time
        /// </summary>
        public string ChartXAxisTime
        {
            get { return _chartXAxisTime; }
            set { _chartXAxisTime = value; }
        }

        /// <summary>
        /// The unit texts hold only the unit, with no value or spacing around it.
        /// </summary>
        private string _chartUoMVolt = "Volt";
        /// <summary>
        /// Volt
        /// </summary>
        public string ChartUoMVolt
        {
            get { return _chartUoMVolt; }
            set { _chartUoMVolt = value; }
        }

        private string _chartUoMSeconds = "Seconds";
        /// <summary>
        /// Seconds
        /// </summary>
        public string ChartUoMSeconds
        {
            get { return _chartUoMSeconds; }
            set { _chartUoMSeconds = value; }
        }

        /// <summary>
        /// This default and the degree sign below contain non-ASCII characters, so the source file
        /// has to be saved in an encoding that keeps them, or the defaults are corrupted at build
        /// time.
        /// </summary>
        private string _chartUoMPressure = "Atü";
        /// <summary>
        /// Atü
        /// </summary>
        public string ChartUoMPressure
        {
            get { return _chartUoMPressure; }
            set { _chartUoMPressure = value; }
        }

        private string _chartUoMCelcius = "°C";
        /// <summary>
        /// °C
        /// </summary>
        public string ChartUoMCelcius
        {
            get { return _chartUoMCelcius; }
            set { _chartUoMCelcius = value; }
        }

        private string _chartUoMOnOff = "on/off";
        /// <summary>
        /// on/off
        /// </summary>
        public string ChartUoMOnOff
        {
            get { return _chartUoMOnOff; }
            set { _chartUoMOnOff = value; }
        }
    }
}
