using System.ComponentModel;
using System.Windows.Forms;

namespace Siemens.MelveTra.GC.SimDisModule
{
    /// <summary>
    /// A modal dialog of the SimDis pages, built in code in OnLoad: fixed border, centred on its
    /// owner, no task bar entry; its controls bind to its own properties.
    /// </summary>
    public class DialogBase : Form, INotifyPropertyChanged
    {
        public DialogBase()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
