/*
 * Represents one stream-to-method link and derives its drawing style from the states of the
 * sequence entries grouped into it. Each added entry's state is stored and its PropertyChanged
 * event subscribed; a ScreenStatus change recomputes OneIsCurrent and an Enable change recomputes
 * AtLeastOneEnabled. OneIsCurrent drives Color, Thickness and ZOrder, and AtLeastOneEnabled drives
 * Opacity. Init must be called once all entries are added to set both flags at the start, and
 * Dispose unsubscribes from every stored state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    internal class ConnectionVM : InpcViewModel, IDisposable
    {
        /// <summary>
        /// Brushes are created per instance; Color returns one of these two.
        /// </summary>
        private readonly SolidColorBrush blueBrush = new SolidColorBrush(Colors.Blue);
        private readonly SolidColorBrush grayBrush = new SolidColorBrush(Colors.DarkGray);
        private bool _oneIsCurrent;
        private bool _atLeastOneEnabled;

        /// <summary>
        /// States of the grouped entries; each one is subscribed when added in the constructor or
        /// Add, and unsubscribed in Dispose.
        /// </summary>
        private List<GcSequenceEntryState> _sequenceEntries = new List<GcSequenceEntryState>();

        #region Properties

        public StreamVM Stream { get; private set; }

        public MethodVM Method { get; private set; }

        public string Name { get; private set; }

        public int Index
        {
            get { return 1; }
        }

        /// <summary>
        /// The setter announces Color, Thickness and ZOrder, which read this flag, but raises no
        /// notice for OneIsCurrent itself.
        /// </summary>
        public bool OneIsCurrent
        {
            get { return _oneIsCurrent; }
            set
            {
                _oneIsCurrent = value;
                OnPropertyChanged("Color");
                OnPropertyChanged("Thickness");
                OnPropertyChanged("ZOrder");
            }
        }

        /// <summary>
        /// Only Opacity is announced on change, as it is the one property reading this flag.
        /// </summary>
        public bool AtLeastOneEnabled
        {
            get { return _atLeastOneEnabled; }
            set
            {
                _atLeastOneEnabled = value;
                OnPropertyChanged("Opacity");
            }
        }

        /// <summary>
        /// Links with no enabled entry are faded to 0.3 opacity.
        /// </summary>
        public double Opacity
        {
            get
            {
                if (AtLeastOneEnabled)
                {
                    return 1.0;
                }
                else
                {
                    return 0.3;
                }
            }
        }

        public Brush Color
        {
            get
            {
                if (OneIsCurrent)
                {
                    return blueBrush;
                }
                else
                {
                    return grayBrush;
                }
            }
        }

        public double Thickness
        {
            get
            {
                if (OneIsCurrent)
                {
                    return 3;
                }
                else
                {
                    return 1.5;
                }
            }
        }

        /// <summary>
        /// A current link gets 3 against 2, so it is drawn above the other links.
        /// </summary>
        public double ZOrder
        {
            get
            {
                if (OneIsCurrent)
                {
                    return 3;
                }
                else
                {
                    return 2;
                }
            }
        }

        #endregion Properties
        #region Ctor

        /// <summary>
        /// A null entry or an entry with a null state leaves the connection empty, and Init then
        /// sets both flags to false.
        /// </summary>
        public ConnectionVM(GcSequenceEntry entry, StreamVM stream, MethodVM method, string name)
        {
            this.Stream = stream;
            this.Method = method;
            this.Name = name;
            if (entry != null)
                if (entry.State != null)
                {
                    this._sequenceEntries.Add(entry.State);
                    entry.State.PropertyChanged +=
                        entry_PropertyChanged;

                }
        }

        #endregion Ctor
        #region Member

        public void Init()
        {
            this.EvaluateCurrent();
            this.EvaluateEnable();
        }

        /// <summary>
        /// Works like the constructor; the same state added twice is stored and subscribed twice.
        /// </summary>
        public void Add(GcSequenceEntry entry)
        {
            if (entry != null)
                if (entry.State != null)
                {
                    this._sequenceEntries.Add(entry.State);
                    entry.State.PropertyChanged +=
                        entry_PropertyChanged;

                }
        }

        /// <summary>
        /// Any other property name is ignored.
        /// </summary>
        private void entry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ScreenStatus")
            {
                this.EvaluateCurrent();
            }
            if (e.PropertyName == "Enable")
            {
                this.EvaluateEnable();
            }
        }

        /// <summary>
        /// One enabled entry is enough: states with Enable false and true give AtLeastOneEnabled
        /// true, and no entries at all give false.
        /// </summary>
        private void EvaluateEnable()
        {
            bool enabled = false;
            foreach(GcSequenceEntryState state in this._sequenceEntries)
            {
                if (state.Enable == true)
                {
                    enabled = true;
                }
            }
            if (enabled)
            {
                this.AtLeastOneEnabled = true;
            }
            else
            {
                this.AtLeastOneEnabled = false;
            }
        }

        /// <summary>
        /// Example: entries whose statuses are Current and any other value give OneIsCurrent true;
        /// no entries give false.
        /// </summary>
        private void EvaluateCurrent()
        {
            bool oneIsCurrent = false;
            foreach(GcSequenceEntryState state in this._sequenceEntries)
            {
                // Only the two current statuses count; any other status leaves the link
                // unhighlighted.
                switch (state.ScreenStatus)
                {
                    case SequenceEntryScreenStatus.CurNext:
                    case SequenceEntryScreenStatus.Current:
                        oneIsCurrent = true;
                        break;
                }
            }
            if (oneIsCurrent)
            {
                this.OneIsCurrent = true;
            }
            else
            {
                this.OneIsCurrent = false;
            }
        } 
        #endregion //Member

        #region IDisposable Members

        /// <summary>
        /// Unsubscribing lets the entry states drop their reference to this object; the list and
        /// links are then cleared.
        /// </summary>
        public void Dispose()
        {
            foreach (var sequence in this._sequenceEntries)
            {
                sequence.PropertyChanged -=
                    entry_PropertyChanged;
            }
            this._sequenceEntries.Clear();
            this.Stream = null;
            this.Method = null;
        }

        #endregion

        public override string ToString()
        {
            return this.Name;
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }
    }
}
