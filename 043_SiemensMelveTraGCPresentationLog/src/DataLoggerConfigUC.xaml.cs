/*
 * Code-behind for the DataLoggerConfigUC control, which declares only a public parameterless
 * constructor with an empty body.
 */
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for DataLoggerConfigUC.xaml
    /// </summary>
    public partial class DataLoggerConfigUC : UserControl
    {
        public DataLoggerConfigUC()
        {
        }
    }
}
