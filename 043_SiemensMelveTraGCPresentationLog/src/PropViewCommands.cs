/*
 * Five routed UI commands are created once in the static constructor and exposed through read-only
 * static properties. XAML bindings and handlers therefore share the same instances, each owned by
 * PropViewCommands.
 */
using System.Windows.Input;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class PropViewCommands
    {
        static RoutedUICommand systemPropertiesCommand;
        static RoutedUICommand applicationPropertiesCommand;
        static RoutedUICommand hardwareIdPropertiesCommand;
        static RoutedUICommand showChromatogramCommand;
        /// <summary>
        /// Here the property comes before its backing field. This is harmless, because the static
        /// constructor fills the field before any static member is first read.
        /// </summary>
        public static RoutedUICommand ToggleCommand{get { return toggleCommand; }}
        static RoutedUICommand toggleCommand;

        /// <summary>
        /// The static constructor runs once, before any static property is first read, so every
        /// getter returns a non-null shared command.
        /// </summary>
        static PropViewCommands()
        {
            // The first argument is the display text and the second is the command name;
            // typeof(PropViewCommands) registers this class as the owner.
            systemPropertiesCommand =
              new RoutedUICommand("System specific", "SysSpecific", typeof(PropViewCommands));
            applicationPropertiesCommand =
               new RoutedUICommand("Application specific", "AppSpecific", typeof(PropViewCommands));
            hardwareIdPropertiesCommand =
                new RoutedUICommand("HardwareId decoded", "HwIdDecoded", typeof(PropViewCommands));
            showChromatogramCommand =
                new RoutedUICommand("Show Chromatogram", "ViewChroma", typeof(PropViewCommands));
            toggleCommand = new RoutedUICommand("Toggle", "Toggle", typeof(PropViewCommands));
        }
     
        public static RoutedUICommand SystemPropertiesCommand
        {
            get { return systemPropertiesCommand; }
        }
        public static RoutedUICommand ApplicationPropertiesCommand
        {
            get { return applicationPropertiesCommand; }
        }
        public static RoutedUICommand HardwareIdPropertiesCommand
        {
            get { return hardwareIdPropertiesCommand; }
        }
        public static RoutedUICommand ShowChromatogramCommand
        {
            get { return showChromatogramCommand; }
        }
    }

}
