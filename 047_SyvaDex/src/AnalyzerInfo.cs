/*
 * Holds one analyzer's values for a grid row. Each setter stores the new value and then raises
 * PropertyChanged with that property's name. The setters don't compare against the old value, so
 * assigning an unchanged value still raises the event. The constructor sets only the address and
 * printer id; the other strings start empty, the counts at zero and LastRetrieved at null.
 */
using System;
using System.ComponentModel;

namespace SyvaDex
{
    /// <summary>
    /// One row of the analyzer grid: the analyzer's address and printer id, where its print jobs
    /// go and what the last poll found. Changes are announced so the bound grid and the main
    /// window's list handler see them.
    /// </summary>
    public class AnalyzerInfo : INotifyPropertyChanged
    {
        private string _ipAddress = string.Empty;
        private int _printerId;
        private string _status = string.Empty;
        private bool _print;
        private string _reportFilePath = string.Empty;
        private int _totalPrintJobCount;
        /// <summary>
        /// Stays null until LastRetrieved is assigned, because the constructor never sets it.
        /// </summary>
        private DateTime? _lastRetrieved;

        public AnalyzerInfo(string ipAddress, int printerId)
        {
            // The constructor writes the fields directly, so building an instance raises no
            // PropertyChanged.
            _ipAddress = ipAddress;
            _printerId = printerId;
        }

        public string IpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; OnPropertyChanged("IpAddress"); }
        }

        public int PrinterId
        {
            get { return _printerId; }
            set { _printerId = value; OnPropertyChanged("PrinterId"); }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; OnPropertyChanged("Status"); }
        }

        public bool Print
        {
            get { return _print; }
            set { _print = value; OnPropertyChanged("Print"); }
        }

        public string ReportFilePath
        {
            get { return _reportFilePath; }
            set { _reportFilePath = value; OnPropertyChanged("ReportFilePath"); }
        }

        public int TotalPrintJobCount
        {
            get { return _totalPrintJobCount; }
            set { _totalPrintJobCount = value; OnPropertyChanged("TotalPrintJobCount"); }
        }

        public DateTime? LastRetrieved
        {
            get { return _lastRetrieved; }
            set { _lastRetrieved = value; OnPropertyChanged("LastRetrieved"); }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event for one property name; when no handler is attached, nothing happens.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged Members
    }
}
