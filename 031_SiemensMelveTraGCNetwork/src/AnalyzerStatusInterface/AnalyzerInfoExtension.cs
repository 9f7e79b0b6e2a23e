/*
 * Holds an analyzer's UTC offset and its list of application records as serializable fields, and
 * raises PropertyChanged whenever either property setter runs. Copy builds a new instance that
 * gets the same offset and a new list filled with each entry's own Copy, so the two instances
 * never share a list object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Siemens.MelveTra.GC.Network.AnalyzerStatusInterface
{
    /// <summary>
    /// Holds information collected from Analyzer and product configuration about analyzer
    ///  and it's process applications
    /// * Add application's specific information associated with analyzer
    /// </summary>
    [DataContract]
    public class AnalyzerInfoExtension : INotifyPropertyChanged
    {
        /// <summary>
        /// DataMember sits on the private fields, not the properties, so serialization reads and
        /// writes the fields directly and raises no change notification.
        /// </summary>
        [DataMember]
        private TimeSpan _analyzerUTCDelta = TimeSpan.Zero;
        public TimeSpan AnalyzerUTCDelta
        {
            get { return _analyzerUTCDelta; }
            set
            {
                _analyzerUTCDelta = value;
                // Raised on every assignment, even when the new value equals the old one.
                OnPropertyChanged("AnalyzerUTCDelta");
            }
        }

        [DataMember]
        private List<ApplicationInfo> _applicationInfoList = null;
        public List<ApplicationInfo> ApplicationInfoList
        {
            get { return _applicationInfoList; }
            set
            {
                _applicationInfoList = value;
                OnPropertyChanged("ApplicationInfoList");
            }
        }

        internal AnalyzerInfoExtension Copy()
        {
            // The initializer goes through the setters, but the new instance has no subscribers
            // yet, so no listener sees those events.
            AnalyzerInfoExtension newAnalyzerInfoExtension = new AnalyzerInfoExtension()
            {
                AnalyzerUTCDelta = this.AnalyzerUTCDelta,
                ApplicationInfoList = this.CopyApplicationInfoList()
            };
            return newAnalyzerInfoExtension;
        }

        private List<ApplicationInfo> CopyApplicationInfoList()
        {
            // The field starts null; a null ApplicationInfoList is copied as null.
            if (ApplicationInfoList == null)
            { return null; }
            List<ApplicationInfo> newApplicationInfoList = new List<ApplicationInfo>();
            foreach (ApplicationInfo appInfo in ApplicationInfoList)
            { newApplicationInfoList.Add(appInfo.Copy()); }
            return newApplicationInfoList;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propName)
        {
            // Without subscribers the event is null, and the check skips raising it.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
