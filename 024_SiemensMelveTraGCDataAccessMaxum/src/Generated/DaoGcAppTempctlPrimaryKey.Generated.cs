/*
 * Gathers values for a key object made of the application's temperature-control fields. Each
 * property is write-only: its setter hands the assigned value, under a fixed name string, to the
 * inherited AddProperty, and the class keeps no state of its own. A caller fills the object by
 * assigning only the properties it needs. A property that is never assigned makes no call. Because
 * there are no getters, nothing assigned here can be read back through this class.
 */
using System;
using Siemens.MelveTra.GC.DataAccess.Maxum;

//************************************************************* 
// Code Generated with Maxum Data Access Objects Generator
//*************************************************************


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Internal, so only code in the same assembly can build one. Every property follows the same
    /// pattern: a set accessor with no get, and a single AddProperty call. Adding a property means
    /// copying that pattern with a new name string.
    /// </summary>
    internal class DaoGcAppTempctlPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// Non-nullable int, so a null can never be passed. Assigning 0 still makes the call with
        /// 0. The only difference between an unset id and a zero id is whether this setter ran.
        /// </summary>
        public int Application_id 
        {
            set 
            {
                // The name is a literal that copies the property's spelling, capital letter and
                // underscore included. It is not taken from nameof, so renaming the property
                // leaves this string unchanged. The two must be edited together.
                this.AddProperty("Application_id", value );
            }
        }
        /// <summary>
        /// Also a plain int like Application_id. These are the only two properties here whose value
        /// can never be null.
        /// </summary>
        public int Id 
        {
            set 
            {
                this.AddProperty("Id", value );
            }
        }
        /// <summary>
        /// Nullable. Assigning null still runs the setter and calls AddProperty with a value that
        /// has no number. That is different from never assigning Ezid, which makes no call at all.
        /// </summary>
        public Nullable<Int32> Ezid 
        {
            set 
            {
                this.AddProperty("Ezid", value );
            }
        }
        /// <summary>
        /// A string is passed on as given, null or empty included. No trimming, length check or
        /// case change happens here.
        /// </summary>
        public String Hrdwr_id 
        {
            set 
            {
                this.AddProperty("Hrdwr_id", value );
            }
        }
        /// <summary>
        /// Like every setter here, assigning twice calls AddProperty twice with the same name.
        /// Nothing in this class removes or replaces the earlier value.
        /// </summary>
        public String Name 
        {
            set 
            {
                this.AddProperty("Name", value );
            }
        }
        public Nullable<Int32> Type 
        {
            set 
            {
                this.AddProperty("Type", value );
            }
        }
        public String Ezname 
        {
            set 
            {
                this.AddProperty("Ezname", value );
            }
        }
        /// <summary>
        /// A double is forwarded unrounded. NaN and infinities are not filtered here.
        /// </summary>
        public Nullable<Double> Meas 
        {
            set 
            {
                this.AddProperty("Meas", value );
            }
        }
        public Nullable<Int32> Measapp 
        {
            set 
            {
                this.AddProperty("Measapp", value );
            }
        }
        /// <summary>
        /// In each read/write/app/ref group that follows, the name strings differ only in their
        /// suffix. A typo in one suffix would send the value under a different name with no
        /// compile-time error.
        /// </summary>
        public Nullable<Int32> Measref 
        {
            set 
            {
                this.AddProperty("Measref", value );
            }
        }
        public Nullable<Int32> Status 
        {
            set 
            {
                this.AddProperty("Status", value );
            }
        }
        public Nullable<Int32> Temptype 
        {
            set 
            {
                this.AddProperty("Temptype", value );
            }
        }
        public Nullable<Int32> Unitstype 
        {
            set 
            {
                this.AddProperty("Unitstype", value );
            }
        }
        /// <summary>
        /// Setread and Setwrite are separate properties with separate name strings. Assigning one
        /// never sets the other.
        /// </summary>
        public Nullable<Double> Setread 
        {
            set 
            {
                this.AddProperty("Setread", value );
            }
        }
        public Nullable<Double> Setwrite 
        {
            set 
            {
                this.AddProperty("Setwrite", value );
            }
        }
        public Nullable<Int32> Setaoapp 
        {
            set 
            {
                this.AddProperty("Setaoapp", value );
            }
        }
        public Nullable<Int32> Setaoref 
        {
            set 
            {
                this.AddProperty("Setaoref", value );
            }
        }
        public Nullable<Double> Rampread 
        {
            set 
            {
                this.AddProperty("Rampread", value );
            }
        }
        public Nullable<Double> Rampwrite 
        {
            set 
            {
                this.AddProperty("Rampwrite", value );
            }
        }
        public Nullable<Int32> Rampaoapp 
        {
            set 
            {
                this.AddProperty("Rampaoapp", value );
            }
        }
        public Nullable<Int32> Rampaoref 
        {
            set 
            {
                this.AddProperty("Rampaoref", value );
            }
        }
        public Nullable<Double> Devread 
        {
            set 
            {
                this.AddProperty("Devread", value );
            }
        }
        public Nullable<Double> Devwrite 
        {
            set 
            {
                this.AddProperty("Devwrite", value );
            }
        }
        public Nullable<Int32> Devaoapp 
        {
            set 
            {
                this.AddProperty("Devaoapp", value );
            }
        }
        public Nullable<Int32> Devaoref 
        {
            set 
            {
                this.AddProperty("Devaoref", value );
            }
        }
        public Nullable<Double> Gainread 
        {
            set 
            {
                this.AddProperty("Gainread", value );
            }
        }
        public Nullable<Double> Gainwrite 
        {
            set 
            {
                this.AddProperty("Gainwrite", value );
            }
        }
        public Nullable<Int32> Gainaoapp 
        {
            set 
            {
                this.AddProperty("Gainaoapp", value );
            }
        }
        public Nullable<Int32> Gainaoref 
        {
            set 
            {
                this.AddProperty("Gainaoref", value );
            }
        }
        /// <summary>
        /// A nullable bool has three states: true, false and null. Each assigned state, null
        /// included, reaches AddProperty.
        /// </summary>
        public Nullable<Boolean> Enable 
        {
            set 
            {
                this.AddProperty("Enable", value );
            }
        }
        public Nullable<Boolean> Runread 
        {
            set 
            {
                this.AddProperty("Runread", value );
            }
        }
        public Nullable<Int32> Rundoapp 
        {
            set 
            {
                this.AddProperty("Rundoapp", value );
            }
        }
        public Nullable<Int32> Rundoref 
        {
            set 
            {
                this.AddProperty("Rundoref", value );
            }
        }
        public Nullable<Double> Maxread 
        {
            set 
            {
                this.AddProperty("Maxread", value );
            }
        }
        public Nullable<Double> Maxwrite 
        {
            set 
            {
                this.AddProperty("Maxwrite", value );
            }
        }
        public Nullable<Int32> Maxaoapp 
        {
            set 
            {
                this.AddProperty("Maxaoapp", value );
            }
        }
        public Nullable<Int32> Maxaoref 
        {
            set 
            {
                this.AddProperty("Maxaoref", value );
            }
        }
        public Nullable<Double> Pwm 
        {
            set 
            {
                this.AddProperty("Pwm", value );
            }
        }
        public Nullable<Int32> Pwmaiapp 
        {
            set 
            {
                this.AddProperty("Pwmaiapp", value );
            }
        }
        public Nullable<Int32> Pwmairef 
        {
            set 
            {
                this.AddProperty("Pwmairef", value );
            }
        }
        public Nullable<Double> Targetai 
        {
            set 
            {
                this.AddProperty("Targetai", value );
            }
        }
        public Nullable<Int32> Targetaiapp 
        {
            set 
            {
                this.AddProperty("Targetaiapp", value );
            }
        }
        public Nullable<Int32> Targetairef 
        {
            set 
            {
                this.AddProperty("Targetairef", value );
            }
        }
        public Nullable<Double> Dev 
        {
            set 
            {
                this.AddProperty("Dev", value );
            }
        }
        public Nullable<Int32> Devaiapp 
        {
            set 
            {
                this.AddProperty("Devaiapp", value );
            }
        }
        public Nullable<Int32> Devairef 
        {
            set 
            {
                this.AddProperty("Devairef", value );
            }
        }
        /// <summary>
        /// The underscore in the name string matches the property spelling, as with Application_id
        /// and Hrdwr_id.
        /// </summary>
        public Nullable<Boolean> Heater_on 
        {
            set 
            {
                this.AddProperty("Heater_on", value );
            }
        }
        public Nullable<Int32> Ondiapp 
        {
            set 
            {
                this.AddProperty("Ondiapp", value );
            }
        }
        public Nullable<Int32> Ondiref 
        {
            set 
            {
                this.AddProperty("Ondiref", value );
            }
        }
        public Nullable<Boolean> Tlimit 
        {
            set 
            {
                this.AddProperty("Tlimit", value );
            }
        }
        public Nullable<Int32> Limdiapp 
        {
            set 
            {
                this.AddProperty("Limdiapp", value );
            }
        }
        public Nullable<Int32> Limdiref 
        {
            set 
            {
                this.AddProperty("Limdiref", value );
            }
        }
        public Nullable<Boolean> Ots 
        {
            set 
            {
                this.AddProperty("Ots", value );
            }
        }
        public Nullable<Int32> Otsdiapp 
        {
            set 
            {
                this.AddProperty("Otsdiapp", value );
            }
        }
        public Nullable<Int32> Otsdiref 
        {
            set 
            {
                this.AddProperty("Otsdiref", value );
            }
        }
        public Nullable<Boolean> Rampable 
        {
            set 
            {
                this.AddProperty("Rampable", value );
            }
        }
        public Nullable<Boolean> Equilibrate 
        {
            set 
            {
                this.AddProperty("Equilibrate", value );
            }
        }
        /// <summary>
        /// This name string keeps its underscore, unlike most of the run-together names around it.
        /// </summary>
        public Nullable<Int32> Sne_master 
        {
            set 
            {
                this.AddProperty("Sne_master", value );
            }
        }
        public Nullable<Double> Devicemin 
        {
            set 
            {
                this.AddProperty("Devicemin", value );
            }
        }
        public Nullable<Double> Devicemax 
        {
            set 
            {
                this.AddProperty("Devicemax", value );
            }
        }
        /// <summary>
        /// An int, while Waitdelta below is a double. The type of the assigned value follows the
        /// property's declared type.
        /// </summary>
        public Nullable<Int32> Maxwait 
        {
            set 
            {
                this.AddProperty("Maxwait", value );
            }
        }
        /// <summary>
        /// The last property. Like all the others, it only forwards the value and stores nothing
        /// locally.
        /// </summary>
        public Nullable<Double> Waitdelta 
        {
            set 
            {
                this.AddProperty("Waitdelta", value );
            }
        }
    }
}
