/*
 * Defines the LINQ to SQL row class for the Alarms table, with one property per mapped column and
 * an optional many-to-one link to a Cycle. Every column setter follows the same pattern: compare
 * with the stored value, then raise PropertyChanging, write the field and raise PropertyChanged,
 * so a DataContext can track edits. The Cycle1 setter and Cycle's attach/detach callbacks for its
 * Alarms set keep both ends of the link and FK_Cycle_Id in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Siemens.MelveTra.GC.Network.DataLogger {
	/// <summary>
	/// Alarm is log entity for Alarms
	/// </summary>
	[Table(Name="Alarms")]
	public class Alarm : ILogEntity, INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging raise, so
		/// no setter allocates event args for it and listeners are never told which property is
		/// about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// These lengths equal the sizes in the DbType strings below: NVARCHAR(32) for
		/// SerialNumber, NVARCHAR(1) for AlarmType and NVARCHAR(255) for AlarmText.
		/// </summary>
		internal const int SerialNumberLength = 32;
		internal const int AlarmTypeLength = 1;
		internal const int AlarmTextLength = 255;
		/// <summary>
		/// Matches the NVARCHAR(255) declared on each of Param3 through Param9.
		/// </summary>
		internal const int ParamLength = 255;

		private int _Id;

		/// <summary>
		/// Backing store of the SerialNumber property and column, referenced by that name in its
		/// Storage attribute.
		/// </summary>
		private string _IPAddress;

		private System.DateTime _LogTime;
        
        private int _ApplicationId;

        private int _StreamId;

        private int _AlarmCode;
        
        private System.DateTime _PostTime;

        private string _AlarmType;

        private string _AlarmText;
        
        /// <summary>
        /// The System.Nullable fields map to nullable Int, Float and datetime columns, so a null
        /// here is written as NULL rather than as zero or a default date.
        /// </summary>
        private System.Nullable<int> _AlarmCount;

        private System.Nullable<int> _Status;

        private System.Nullable<double> _CycleTime;

        private System.Nullable<System.DateTime> _CheckTime;

        private string _Param3;

        private string _Param4;

        private string _Param5;

        private string _Param6;

        private string _Param7;

        private string _Param8;

        private string _Param9;

        /// <summary>
        /// Nullable, so an alarm can be stored with no cycle at all; it is written directly only
        /// through the FK_Cycle_Id setter and otherwise follows the Cycle1 setter.
        /// </summary>
        private System.Nullable<int> _FK_Cycle_Id;

        /// <summary>
        /// Holds the linked Cycle entity; while at its default it has neither loaded nor been
        /// assigned a value, which is what the FK_Cycle_Id guard and the Cycle1 setter test.
        /// </summary>
        private EntityRef<Cycle> _Cycle1;

        public Alarm()
        {
                        // Leaves the reference in its unassigned state, so the first Cycle1
                        // assignment always passes that setter's check, even when the value
                        // assigned is null.
                        this._Cycle1 = default(EntityRef<Cycle>);
                }
        
        /// <summary>
        /// The database generates the identity; with AutoSync.OnInsert LINQ to SQL reads it back
        /// into _Id after an insert, and UpdateCheck.Never keeps this and every other column here
        /// out of the optimistic concurrency check.
        /// </summary>
        [Column(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // Setting the value already held returns without raising either event, so the
                // change tracker never sees a no-op assignment.
                if ((this._Id != value))
                {
                    // PropertyChanging must fire before the field is written so a tracker can
                    // capture the original value; PropertyChanged follows the write.
                    this.SendPropertyChanging();
                    this._Id = value;
                    this.SendPropertyChanged("Id");
                }
            }
        }
        
        /// <summary>
        /// The only column in this class declared with CanBeNull=false, that is, a NOT NULL column.
        /// </summary>
        [Column(Storage="_IPAddress", DbType="NVARCHAR(32)", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
        public string SerialNumber
        {
            get
            {
                return this._IPAddress;
            }
            set
            {
                // String != compares contents ordinally, so assigning an equal string held in a
                // different instance raises no events.
                if ((this._IPAddress != value))
                {
                    this.SendPropertyChanging();
                    this._IPAddress = value;
                    this.SendPropertyChanged("SerialNumber");
                }
            }
        }
        
        [Column(Storage="_LogTime", DbType="datetime", UpdateCheck=UpdateCheck.Never)]
        public System.DateTime LogTime
        {
            get
            {
                return this._LogTime;
            }
            set
            {
                if ((this._LogTime != value))
                {
                    this.SendPropertyChanging();
                    this._LogTime = value;
                    this.SendPropertyChanged("LogTime");
                }
            }
        }
        
        [Column(Storage="_ApplicationId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
        public int ApplicationId
        {
            get
            {
                return this._ApplicationId;
            }
            set
            {
                if ((this._ApplicationId != value))
                {
                    this.SendPropertyChanging();
                    this._ApplicationId = value;
                    this.SendPropertyChanged("ApplicationId");
                }
            }
        }
        
        [Column(Storage="_StreamId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
        public int StreamId
        {
            get
            {
                return this._StreamId;
            }
            set
            {
                if ((this._StreamId != value))
                {
                    this.SendPropertyChanging();
                    this._StreamId = value;
                    this.SendPropertyChanged("StreamId");
                }
            }
        }
        
        [Column(Storage="_AlarmCode", DbType="Int", UpdateCheck=UpdateCheck.Never)]
        public int AlarmCode
        {
            get
            {
                return this._AlarmCode;
            }
            set
            {
                if ((this._AlarmCode != value))
                {
                    this.SendPropertyChanging();
                    this._AlarmCode = value;
                    this.SendPropertyChanged("AlarmCode");
                }
            }
        }
        
        [Column(Storage="_PostTime", DbType="datetime", UpdateCheck=UpdateCheck.Never)]
        public System.DateTime PostTime
        {
            get
            {
                return this._PostTime;
            }
            set
            {
                if ((this._PostTime != value))
                {
                    this.SendPropertyChanging();
                    this._PostTime = value;
                    this.SendPropertyChanged("PostTime");
                }
            }
        }
        
        /// <summary>
        /// A one-character column, matching AlarmTypeLength.
        /// </summary>
        [Column(Storage="_AlarmType", DbType="NVARCHAR(1)", UpdateCheck=UpdateCheck.Never)]
        public string AlarmType
        {
            get
            {
                return this._AlarmType;
            }
            set
            {
                if ((this._AlarmType != value))
                {
                    this.SendPropertyChanging();
                    this._AlarmType = value;
                    this.SendPropertyChanged("AlarmType");
                }
            }
        }
        
        [Column(Storage="_AlarmText", DbType="NVARCHAR(255)", UpdateCheck=UpdateCheck.Never)]
        public string AlarmText
        {
            get
            {
                return this._AlarmText;
            }
            set
            {
                if ((this._AlarmText != value))
                {
                    this.SendPropertyChanging();
                    this._AlarmText = value;
                    this.SendPropertyChanged("AlarmText");
                }
            }
        }
        
        [Column(Storage="_AlarmCount", DbType="Int", UpdateCheck=UpdateCheck.Never)]
        public System.Nullable<int> AlarmCount
        {
            get
            {
                return this._AlarmCount;
            }
            set
            {
                if ((this._AlarmCount != value))
                {
                    this.SendPropertyChanging();
                    this._AlarmCount = value;
                    this.SendPropertyChanged("AlarmCount");
                }
            }
        }
        
        [Column(Storage="_Status", DbType="Int", UpdateCheck=UpdateCheck.Never)]
        public System.Nullable<int> Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                if ((this._Status != value))
                {
                    this.SendPropertyChanging();
                    this._Status = value;
                    this.SendPropertyChanged("Status");
                }
            }
        }
        
        [Column(Storage="_CycleTime", DbType="Float", UpdateCheck=UpdateCheck.Never)]
        public System.Nullable<double> CycleTime
        {
            get
            {
                return this._CycleTime;
            }
            set
            {
                // Lifted nullable comparison: null against a number counts as a change, and
                // because NaN never equals itself, assigning NaN raises events every time, even
                // when NaN is already held.
                if ((this._CycleTime != value))
                {
                    this.SendPropertyChanging();
                    this._CycleTime = value;
                    this.SendPropertyChanged("CycleTime");
                }
            }
        }
        
        [Column(Storage="_CheckTime", DbType="datetime", UpdateCheck=UpdateCheck.Never)]
        public System.Nullable<System.DateTime> CheckTime
        {
            get
            {
                return this._CheckTime;
            }
            set
            {
                // Null against any date counts as a change; two nulls compare equal and raise
                // nothing.
                if ((this._CheckTime != value))
                {
                    this.SendPropertyChanging();
                    this._CheckTime = value;
                    this.SendPropertyChanged("CheckTime");
                }
            }
        }
        
        /// <summary>
        /// Param3 through Param9 all follow the same NVARCHAR(255) nullable-string pattern.
        /// </summary>
        [Column(Storage="_Param3", DbType="NVARCHAR(255)", UpdateCheck=UpdateCheck.Never)]
        public string Param3
        {
            get
            {
                return this._Param3;
            }
            set
            {
                if ((this._Param3 != value))
                {
                    this.SendPropertyChanging();
                    this._Param3 = value;
                    this.SendPropertyChanged("Param3");
                }
            }
        }
        
        [Column(Storage="_Param4", DbType="NVARCHAR(255)", UpdateCheck=UpdateCheck.Never)]
        public string Param4
        {
            get
            {
                return this._Param4;
            }
            set
            {
                if ((this._Param4 != value))
                {
                    this.SendPropertyChanging();
                    this._Param4 = value;
                    this.SendPropertyChanged("Param4");
                }
            }
        }
        
        [Column(Storage="_Param5", DbType="NVARCHAR(255)", UpdateCheck=UpdateCheck.Never)]
        public string Param5
        {
            get
            {
                return this._Param5;
            }
            set
            {
                if ((this._Param5 != value))
                {
                    this.SendPropertyChanging();
                    this._Param5 = value;
                    this.SendPropertyChanged("Param5");
                }
            }
        }
        
        [Column(Storage="_Param6", DbType="NVARCHAR(255)", UpdateCheck=UpdateCheck.Never)]
        public string Param6
        {
            get
            {
                return this._Param6;
            }
            set
            {
                if ((this._Param6 != value))
                {
                    this.SendPropertyChanging();
                    this._Param6 = value;
                    this.SendPropertyChanged("Param6");
                }
            }
        }
        
        [Column(Storage="_Param7", DbType="NVARCHAR(255)", UpdateCheck=UpdateCheck.Never)]
        public string Param7
        {
            get
            {
                return this._Param7;
            }
            set
            {
                if ((this._Param7 != value))
                {
                    this.SendPropertyChanging();
                    this._Param7 = value;
                    this.SendPropertyChanged("Param7");
                }
            }
        }
        
        [Column(Storage="_Param8", DbType="NVARCHAR(255)", UpdateCheck=UpdateCheck.Never)]
        public string Param8
        {
            get
            {
                return this._Param8;
            }
            set
            {
                if ((this._Param8 != value))
                {
                    this.SendPropertyChanging();
                    this._Param8 = value;
                    this.SendPropertyChanged("Param8");
                }
            }
        }
        
        [Column(Storage="_Param9", DbType="NVARCHAR(255)", UpdateCheck=UpdateCheck.Never)]
        public string Param9
        {
            get
            {
                return this._Param9;
            }
            set
            {
                if ((this._Param9 != value))
                {
                    this.SendPropertyChanging();
                    this._Param9 = value;
                    this.SendPropertyChanged("Param9");
                }
            }
        }
        
        /// <summary>
        /// Foreign key to Cycle.Id; the association below, not this column, is the usual way to
        /// change the link.
        /// </summary>
        [Column(Storage="_FK_Cycle_Id", DbType="int", UpdateCheck=UpdateCheck.Never)]
        public System.Nullable<int> FK_Cycle_Id
        {
            get
            {
                return this._FK_Cycle_Id;
            }
            set
            {
                if ((this._FK_Cycle_Id != value))
                {
					// Once the Cycle1 reference has been loaded or assigned, the key may only
					// change through Cycle1; setting it directly then throws, so the two cannot
					// disagree.
					if (this._Cycle1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.SendPropertyChanging();
                    this._FK_Cycle_Id = value;
                    this.SendPropertyChanged("FK_Cycle_Id");
                }
            }
        }
        
        /// <summary>
        /// IsForeignKey marks this side as the owner of the Cycle_Alarm key; ThisKey FK_Cycle_Id
        /// pairs with Cycle.Id.
        /// </summary>
        [Association(Name="Cycle_Alarm", Storage="_Cycle1", ThisKey="FK_Cycle_Id", OtherKey="Id", IsForeignKey=true)]
        public Cycle Cycle1
        {
            get
            {
                return this._Cycle1.Entity;
            }
            set
            {
                Siemens.MelveTra.GC.Network.DataLogger.Cycle previousValue = this._Cycle1.Entity;
                // Runs when the target differs, or when the reference has never been assigned, so
                // that a first assignment of null still marks it as assigned.
                if (((previousValue != value) 
                            || (this._Cycle1.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The entity is cleared before leaving the old cycle's set: removal calls
                        // that cycle's detach callback, which sets Cycle1 to null again, and with
                        // the reference already null and assigned that nested call changes
                        // nothing.
                        this._Cycle1.Entity = null;
                        previousValue.Alarms.Remove(this);
                    }
                    // Set before joining the new set for the same reason: Add calls the cycle's
                    // attach callback, which assigns this same cycle back to Cycle1 and finds
                    // nothing to change.
                    this._Cycle1.Entity = value;
                    if ((value != null))
                    {
                        value.Alarms.Add(this);
                        // The key is copied from the cycle's Id as it is at this moment, and is
                        // written to the field directly, bypassing the FK_Cycle_Id guard that
                        // would otherwise throw now that the reference is assigned.
                        this._FK_Cycle_Id = value.Id;
                    }
                    else
                    {
                        // Detaching from every cycle clears the key to null, so a cleared link and
                        // a NULL column go together.
                        this._FK_Cycle_Id = default(Nullable<int>);
                    }
                    // Unlike the column setters, only this one event names Cycle1, although the
                    // key field changes too.
                    this.SendPropertyChanged("Cycle1");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;
        
        /// <summary>
        /// Virtual so that a derived class can change how the notification is raised; every setter
        /// and the cycle's callbacks reach listeners through it.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The event is copied nowhere before it is invoked; the null check only skips the raise
        /// when no handler is attached.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                // A new PropertyChangedEventArgs is built on each call because, unlike the
                // changing event, this one names the property.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
