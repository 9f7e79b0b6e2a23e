/*
 * Wires the info control's ActionButton to a command that toggles the application's run mode. The
 * button's command parameter is the current GcRunMode. RunModeButtonConverter maps it to the
 * opposite GcSetRunMode, and that value is passed to
 * WindowContext.Instance.CurrentApplication.NewRunMode. The same converter can turn the target
 * mode into display text through StringTableValueConverter, which suits it for labelling the
 * button as well.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Practices.Composite.Presentation.Commands;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for GenericInfoUserControl.xaml
    /// </summary>
    public partial class GenericInfoUserControl : UserControl
    {
        public GenericInfoUserControl()
        {
            InitializeComponent();
            // The command is assigned each time Loaded fires, replacing any earlier one.
            Loaded += (s, e) => ActionButton.Command = new DelegateCommand<object>(ActionButton_Executed, ActionButton_CanExecute);
        }

        /// <summary>
        /// A null parameter does nothing; a parameter that is not a boxed GcRunMode makes the cast
        /// throw InvalidCastException.
        /// </summary>
        private void ActionButton_Executed(object obj)
        {

            WindowContext  wc = WindowContext.Instance;
            RunModeButtonConverter converter = new RunModeButtonConverter();
            if (obj != null)
            {
                GcRunMode grm = (GcRunMode)obj;
                // Asking for typeof(GcSetRunMode) makes the converter return the enum value rather
                // than text.
                GcSetRunMode run_mode = (GcSetRunMode)converter.Convert(grm, typeof(GcSetRunMode), null, null);
                wc.CurrentApplication.NewRunMode(run_mode);
            }


        }

        /// <summary>
        /// Always true, so the command never disables the button.
        /// </summary>
        private bool ActionButton_CanExecute(object obj)
        {
            return true;
        }

    }

    public class RunModeButtonConverter : IValueConverter
    {
        StringTableValueConverter enumConverter=new StringTableValueConverter();
        
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            GcSetRunMode mode = GcSetRunMode.SetHold;
            GcRunMode run_mode = (GcRunMode)value;

            // Running and Run map to SetHold; every other mode maps to SetRun.
            if (run_mode == GcRunMode.Running || run_mode == GcRunMode.Run) 
               mode = GcSetRunMode.SetHold;
            else 
                 mode = GcSetRunMode.SetRun;

            if (targetType == typeof(GcSetRunMode))
                return mode;
            else
            {
                // For any other target type, the chosen mode is passed on to
                // StringTableValueConverter.
                return enumConverter.Convert(mode, targetType, parameter, culture);
                
            }
        }

       

        /// <summary>
        /// Only a GcSetRunMode target is handled, by delegating to StringTableValueConverter; any
        /// other target throws NotImplementedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
             if (targetType == typeof(GcSetRunMode))

                return enumConverter.ConvertBack(value, targetType, parameter, culture);
            throw new NotImplementedException();
        }
    }
}
