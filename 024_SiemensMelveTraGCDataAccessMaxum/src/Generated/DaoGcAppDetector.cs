/*
 * Carries one detector record as typed properties, each stored in its own private backing field.
 * Every setter stores the new value and then passes a fixed lower-case field name to AddUsedField,
 * which is inherited from DaoGcBase. The base therefore receives one name per assignment, in the
 * order the properties are set. Getters only return their backing field and never call
 * AddUsedField, so reading a property leaves the base untouched. Application_id and Id start at 0,
 * every other value starts as null, and ToString prints only those first two.
 */
using System;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Class for the table GCAPPDETECTOR.
    /// </summary>   
    internal class DaoGcAppDetector : DaoGcBase 
    {        
        /// <summary>
        /// Application_id and Id are the only non-nullable numbers in the class. An instance that
        /// was never assigned reads 0 for both, and a getter cannot tell that apart from an
        /// explicit 0. They are also the only values that ToString prints.
        /// </summary>
        public int Application_id
        {
            get { return _application_id; }
            set 
            { 
                // The backing field is written before AddUsedField runs. The name is passed on
                // every assignment, including one that repeats the current value, because nothing
                // here compares the old and new values.
                _application_id = value; 
                // This literal must stay the exact lower-case name that the base expects. The
                // compiler does not check the string against the property, so a misspelt name
                // still builds and simply passes a different name to the base.
                AddUsedField("application_id");
            }
        }
        /// <summary>
        /// There is no initializer, so the field starts at 0, the default for int.
        /// </summary>
        private int _application_id;        

        public int Id
        {
            get { return _id; }
            set 
            { 
                _id = value; 
                // No setter in this class validates sign or range. A negative Id, for example -1,
                // is stored and its name passed exactly like a positive one.
                AddUsedField("id");
            }
        }
        private int _id;        

        /// <summary>
        /// Nullable properties start as null, so a getter returning null may mean "never assigned"
        /// or "explicitly set to null". Only AddUsedField sees the difference, because assigning
        /// null still makes the call with "ezid".
        /// </summary>
        public Nullable< int> Ezid
        {
            get { return _ezid; }
            set 
            { 
                _ezid = value; 
                AddUsedField("ezid");
            }
        }
        /// <summary>
        /// The explicit = null only restates the default for Nullable&lt;int&gt;. Removing it would
        /// not change the starting value.
        /// </summary>
        private Nullable< int> _ezid  = null;        

        /// <summary>
        /// String properties accept null, empty or text of any length. Nothing trims or checks the
        /// value before it is stored and its name is passed on.
        /// </summary>
        public String Hrdwr_id
        {
            get { return _hrdwr_id; }
            set 
            { 
                _hrdwr_id = value; 
                AddUsedField("hrdwr_id");
            }
        }
        /// <summary>
        /// Without an initializer this reference starts as null, which is the same starting state
        /// as the nullable value fields.
        /// </summary>
        private String _hrdwr_id;        

        /// <summary>
        /// Name is stored exactly as given. ToString leaves it out, so two objects with different
        /// names but the same application_id and id produce the same text.
        /// </summary>
        public String Name
        {
            get { return _name; }
            set 
            { 
                _name = value; 
                AddUsedField("name");
            }
        }
        private String _name;        

        /// <summary>
        /// Type takes any int value or null, and nothing checks it against a list of allowed
        /// values. The name passed to the base is the literal "type".
        /// </summary>
        public Nullable< int> Type
        {
            get { return _type; }
            set 
            { 
                _type = value; 
                AddUsedField("type");
            }
        }
        private Nullable< int> _type  = null;        

        public String Ezname
        {
            get { return _ezname; }
            set 
            { 
                _ezname = value; 
                AddUsedField("ezname");
            }
        }
        private String _ezname;        

        /// <summary>
        /// Double values are stored without range checks. NaN, infinities and negatives are kept as
        /// given and reported to AddUsedField like any other value.
        /// </summary>
        public Nullable< double> Meas
        {
            get { return _meas; }
            set 
            { 
                _meas = value; 
                AddUsedField("meas");
            }
        }
        private Nullable< double> _meas  = null;        

        /// <summary>
        /// Measapp and Measref are assigned one at a time, and setting one neither sets nor clears
        /// the other. After setting only Measapp, the base has received "measapp" alone.
        /// </summary>
        public Nullable< int> Measapp
        {
            get { return _measapp; }
            set 
            { 
                _measapp = value; 
                AddUsedField("measapp");
            }
        }
        private Nullable< int> _measapp  = null;        

        public Nullable< int> Measref
        {
            get { return _measref; }
            set 
            { 
                _measref = value; 
                AddUsedField("measref");
            }
        }
        private Nullable< int> _measref  = null;        

        public Nullable< int> Status
        {
            get { return _status; }
            set 
            { 
                _status = value; 
                AddUsedField("status");
            }
        }
        private Nullable< int> _status  = null;        

        /// <summary>
        /// Dettype and Status are separate nullable ints with no rule between them. Either can be
        /// null while the other holds a value.
        /// </summary>
        public Nullable< int> Dettype
        {
            get { return _dettype; }
            set 
            { 
                _dettype = value; 
                AddUsedField("dettype");
            }
        }
        private Nullable< int> _dettype  = null;        

        /// <summary>
        /// Minsamp and Maxsamp are independent. Nothing keeps Minsamp at or below Maxsamp, so
        /// Minsamp = 5.0 with Maxsamp = 2.0 is stored as is.
        /// </summary>
        public Nullable< double> Minsamp
        {
            get { return _minsamp; }
            set 
            { 
                _minsamp = value; 
                AddUsedField("minsamp");
            }
        }
        private Nullable< double> _minsamp  = null;        

        public Nullable< double> Maxsamp
        {
            get { return _maxsamp; }
            set 
            { 
                // Setting Maxsamp before Minsamp is allowed. The order only changes the order in
                // which "maxsamp" and "minsamp" reach AddUsedField.
                _maxsamp = value; 
                AddUsedField("maxsamp");
            }
        }
        private Nullable< double> _maxsamp  = null;        

        public Nullable< int> Chrom_status
        {
            get { return _chrom_status; }
            set 
            { 
                _chrom_status = value; 
                AddUsedField("chrom_status");
            }
        }
        private Nullable< int> _chrom_status  = null;        

        /// <summary>
        /// Yunits is a plain string like Hrdwr_id and Ezname. An empty string and null are both
        /// stored as given, and each assignment passes "yunits".
        /// </summary>
        public String Yunits
        {
            get { return _yunits; }
            set 
            { 
                _yunits = value; 
                AddUsedField("yunits");
            }
        }
        private String _yunits;        

        /// <summary>
        /// No getter in the class derives its result from another field; each property returns only
        /// its own backing field. Ymult is therefore stored and returned but never combined with
        /// Meas or any other value here.
        /// </summary>
        public Nullable< double> Ymult
        {
            get { return _ymult; }
            set 
            { 
                _ymult = value; 
                AddUsedField("ymult");
            }
        }
        private Nullable< double> _ymult  = null;        

        /// <summary>
        /// Nullable bool gives three states: null, true and false. Setting Dobalance = false both
        /// stores false and passes "dobalance", so it stays distinct from a property that was never
        /// set.
        /// </summary>
        public Nullable< bool> Dobalance
        {
            get { return _dobalance; }
            set 
            { 
                _dobalance = value; 
                AddUsedField("dobalance");
            }
        }
        private Nullable< bool> _dobalance  = null;        

        /// <summary>
        /// Dobalancelimit can be set whatever Dobalance holds, including null or false. The class
        /// enforces no link between the flag and the limit.
        /// </summary>
        public Nullable< double> Dobalancelimit
        {
            get { return _dobalancelimit; }
            set 
            { 
                _dobalancelimit = value; 
                AddUsedField("dobalancelimit");
            }
        }
        private Nullable< double> _dobalancelimit  = null;        

        public Nullable< bool> Flame
        {
            get { return _flame; }
            set 
            { 
                _flame = value; 
                AddUsedField("flame");
            }
        }
        private Nullable< bool> _flame  = null;        

        /// <summary>
        /// Flamediapp and Flamediref follow the same pattern as the other app/ref pairs. They are
        /// two unrelated nullable ints, and each one's name is reported only when that property
        /// itself is assigned.
        /// </summary>
        public Nullable< int> Flamediapp
        {
            get { return _flamediapp; }
            set 
            { 
                _flamediapp = value; 
                AddUsedField("flamediapp");
            }
        }
        private Nullable< int> _flamediapp  = null;        

        public Nullable< int> Flamediref
        {
            get { return _flamediref; }
            set 
            { 
                _flamediref = value; 
                AddUsedField("flamediref");
            }
        }
        private Nullable< int> _flamediref  = null;        

        /// <summary>
        /// Each write/read flag pair, such as Manigwrite and Manigread, has two separate backing
        /// fields. Assigning Manigwrite = true leaves Manigread unchanged, still null if it was
        /// never set.
        /// </summary>
        public Nullable< bool> Manigwrite
        {
            get { return _manigwrite; }
            set 
            { 
                _manigwrite = value; 
                AddUsedField("manigwrite");
            }
        }
        private Nullable< bool> _manigwrite  = null;        

        public Nullable< bool> Manigread
        {
            get { return _manigread; }
            set 
            { 
                _manigread = value; 
                AddUsedField("manigread");
            }
        }
        private Nullable< bool> _manigread  = null;        

        public Nullable< int> Mandoapp
        {
            get { return _mandoapp; }
            set 
            { 
                _mandoapp = value; 
                AddUsedField("mandoapp");
            }
        }
        private Nullable< int> _mandoapp  = null;        

        public Nullable< int> Mandoref
        {
            get { return _mandoref; }
            set 
            { 
                _mandoref = value; 
                AddUsedField("mandoref");
            }
        }
        private Nullable< int> _mandoref  = null;        

        /// <summary>
        /// Disablewrite and Disableread behave like the Manig pair: independent flags, each
        /// reported under its own name.
        /// </summary>
        public Nullable< bool> Disablewrite
        {
            get { return _disablewrite; }
            set 
            { 
                _disablewrite = value; 
                AddUsedField("disablewrite");
            }
        }
        private Nullable< bool> _disablewrite  = null;        

        public Nullable< bool> Disableread
        {
            get { return _disableread; }
            set 
            { 
                _disableread = value; 
                AddUsedField("disableread");
            }
        }
        private Nullable< bool> _disableread  = null;        

        public Nullable< int> Disdoapp
        {
            get { return _disdoapp; }
            set 
            { 
                _disdoapp = value; 
                AddUsedField("disdoapp");
            }
        }
        private Nullable< int> _disdoapp  = null;        

        public Nullable< int> Disdoref
        {
            get { return _disdoref; }
            set 
            { 
                _disdoref = value; 
                AddUsedField("disdoref");
            }
        }
        private Nullable< int> _disdoref  = null;        

        /// <summary>
        /// Balance_sig is a nullable double with the underscore kept in the passed name
        /// "balance_sig". Its literal differs from names such as "balanceread", which have no
        /// underscore.
        /// </summary>
        public Nullable< double> Balance_sig
        {
            get { return _balance_sig; }
            set 
            { 
                _balance_sig = value; 
                AddUsedField("balance_sig");
            }
        }
        private Nullable< double> _balance_sig  = null;        

        public Nullable< int> Balaiapp
        {
            get { return _balaiapp; }
            set 
            { 
                _balaiapp = value; 
                AddUsedField("balaiapp");
            }
        }
        private Nullable< int> _balaiapp  = null;        

        public Nullable< int> Balairef
        {
            get { return _balairef; }
            set 
            { 
                _balairef = value; 
                AddUsedField("balairef");
            }
        }
        private Nullable< int> _balairef  = null;        

        /// <summary>
        /// Balanceread and Balancewrite are separate doubles. Assigning Balancewrite = 1.5 does not
        /// change Balanceread, and only "balancewrite" is passed.
        /// </summary>
        public Nullable< double> Balanceread
        {
            get { return _balanceread; }
            set 
            { 
                _balanceread = value; 
                AddUsedField("balanceread");
            }
        }
        private Nullable< double> _balanceread  = null;        

        public Nullable< double> Balancewrite
        {
            get { return _balancewrite; }
            set 
            { 
                _balancewrite = value; 
                AddUsedField("balancewrite");
            }
        }
        private Nullable< double> _balancewrite  = null;        

        public Nullable< int> Balaoapp
        {
            get { return _balaoapp; }
            set 
            { 
                _balaoapp = value; 
                AddUsedField("balaoapp");
            }
        }
        private Nullable< int> _balaoapp  = null;        

        public Nullable< int> Balaoref
        {
            get { return _balaoref; }
            set 
            { 
                _balaoref = value; 
                AddUsedField("balaoref");
            }
        }
        private Nullable< int> _balaoref  = null;        

        /// <summary>
        /// Gainwrite and Gainread are two more independent nullable flags. Neither one's value
        /// limits the other.
        /// </summary>
        public Nullable< bool> Gainwrite
        {
            get { return _gainwrite; }
            set 
            { 
                _gainwrite = value; 
                AddUsedField("gainwrite");
            }
        }
        private Nullable< bool> _gainwrite  = null;        

        public Nullable< bool> Gainread
        {
            get { return _gainread; }
            set 
            { 
                _gainread = value; 
                AddUsedField("gainread");
            }
        }
        private Nullable< bool> _gainread  = null;        

        public Nullable< int> Gaindoapp
        {
            get { return _gaindoapp; }
            set 
            { 
                _gaindoapp = value; 
                AddUsedField("gaindoapp");
            }
        }
        private Nullable< int> _gaindoapp  = null;        

        public Nullable< int> Gaindoref
        {
            get { return _gaindoref; }
            set 
            { 
                _gaindoref = value; 
                AddUsedField("gaindoref");
            }
        }
        private Nullable< int> _gaindoref  = null;        

        public Nullable< bool> Invertwrite
        {
            get { return _invertwrite; }
            set 
            { 
                _invertwrite = value; 
                AddUsedField("invertwrite");
            }
        }
        private Nullable< bool> _invertwrite  = null;        

        public Nullable< bool> Invertread
        {
            get { return _invertread; }
            set 
            { 
                _invertread = value; 
                AddUsedField("invertread");
            }
        }
        private Nullable< bool> _invertread  = null;        

        public Nullable< int> Invertdoapp
        {
            get { return _invertdoapp; }
            set 
            { 
                _invertdoapp = value; 
                AddUsedField("invertdoapp");
            }
        }
        private Nullable< int> _invertdoapp  = null;        

        public Nullable< int> Invertdoref
        {
            get { return _invertdoref; }
            set 
            { 
                _invertdoref = value; 
                AddUsedField("invertdoref");
            }
        }
        private Nullable< int> _invertdoref  = null;        

        /// <summary>
        /// Gain_di_app passes "gain_di_app" with underscores, unlike Gaindoapp, which passes
        /// "gaindoapp". Each literal is its own name, and the code here does not relate them.
        /// </summary>
        public Nullable< int> Gain_di_app
        {
            get { return _gain_di_app; }
            set 
            { 
                _gain_di_app = value; 
                AddUsedField("gain_di_app");
            }
        }
        private Nullable< int> _gain_di_app  = null;        

        public Nullable< int> Gain_di_ref
        {
            get { return _gain_di_ref; }
            set 
            { 
                _gain_di_ref = value; 
                AddUsedField("gain_di_ref");
            }
        }
        private Nullable< int> _gain_di_ref  = null;        

        /// <summary>
        /// Gain_en is a nullable flag that is separate from Gainwrite and Gainread. Setting any one
        /// of the three leaves the others as they were.
        /// </summary>
        public Nullable< bool> Gain_en
        {
            get { return _gain_en; }
            set 
            { 
                _gain_en = value; 
                AddUsedField("gain_en");
            }
        }
        private Nullable< bool> _gain_en  = null;        

        public Nullable< int> Gain_en_di_app
        {
            get { return _gain_en_di_app; }
            set 
            { 
                _gain_en_di_app = value; 
                AddUsedField("gain_en_di_app");
            }
        }
        private Nullable< int> _gain_en_di_app  = null;        

        public Nullable< int> Gain_en_di_ref
        {
            get { return _gain_en_di_ref; }
            set 
            { 
                _gain_en_di_ref = value; 
                AddUsedField("gain_en_di_ref");
            }
        }
        private Nullable< int> _gain_en_di_ref  = null;        

        /// <summary>
        /// Flame_en and Flame are separate flags with separate names passed to AddUsedField.
        /// Setting one never sets the other.
        /// </summary>
        public Nullable< bool> Flame_en
        {
            get { return _flame_en; }
            set 
            { 
                _flame_en = value; 
                AddUsedField("flame_en");
            }
        }
        private Nullable< bool> _flame_en  = null;        

        public Nullable< int> Flame_en_di_app
        {
            get { return _flame_en_di_app; }
            set 
            { 
                _flame_en_di_app = value; 
                AddUsedField("flame_en_di_app");
            }
        }
        private Nullable< int> _flame_en_di_app  = null;        

        public Nullable< int> Flame_en_di_ref
        {
            get { return _flame_en_di_ref; }
            set 
            { 
                _flame_en_di_ref = value; 
                AddUsedField("flame_en_di_ref");
            }
        }
        private Nullable< int> _flame_en_di_ref  = null;        

        /// <summary>
        /// Bias_en has no read or write counterpart in this class, only its own app/ref pair that
        /// follows.
        /// </summary>
        public Nullable< bool> Bias_en
        {
            get { return _bias_en; }
            set 
            { 
                _bias_en = value; 
                AddUsedField("bias_en");
            }
        }
        private Nullable< bool> _bias_en  = null;        

        public Nullable< int> Bias_en_di_app
        {
            get { return _bias_en_di_app; }
            set 
            { 
                _bias_en_di_app = value; 
                AddUsedField("bias_en_di_app");
            }
        }
        private Nullable< int> _bias_en_di_app  = null;        

        public Nullable< int> Bias_en_di_ref
        {
            get { return _bias_en_di_ref; }
            set 
            { 
                _bias_en_di_ref = value; 
                AddUsedField("bias_en_di_ref");
            }
        }
        private Nullable< int> _bias_en_di_ref  = null;        

        /// <summary>
        /// Bridge_volt_read and Bridge_volt_write are distinct doubles. The class never copies a
        /// written value into the read field.
        /// </summary>
        public Nullable< double> Bridge_volt_read
        {
            get { return _bridge_volt_read; }
            set 
            { 
                _bridge_volt_read = value; 
                AddUsedField("bridge_volt_read");
            }
        }
        private Nullable< double> _bridge_volt_read  = null;        

        public Nullable< double> Bridge_volt_write
        {
            get { return _bridge_volt_write; }
            set 
            { 
                _bridge_volt_write = value; 
                AddUsedField("bridge_volt_write");
            }
        }
        private Nullable< double> _bridge_volt_write  = null;        

        /// <summary>
        /// The aoapp/aoref pair below is stored like every other nullable int. Assigning null still
        /// passes the name, for example "bridge_volt_aoapp".
        /// </summary>
        public Nullable< int> Bridge_volt_aoapp
        {
            get { return _bridge_volt_aoapp; }
            set 
            { 
                _bridge_volt_aoapp = value; 
                AddUsedField("bridge_volt_aoapp");
            }
        }
        private Nullable< int> _bridge_volt_aoapp  = null;        

        public Nullable< int> Bridge_volt_aoref
        {
            get { return _bridge_volt_aoref; }
            set 
            { 
                _bridge_volt_aoref = value; 
                AddUsedField("bridge_volt_aoref");
            }
        }
        private Nullable< int> _bridge_volt_aoref  = null;        

        /// <summary>
        /// Bridge_current_read has no write counterpart in this class. It appears only with its
        /// aiapp/airef pair.
        /// </summary>
        public Nullable< double> Bridge_current_read
        {
            get { return _bridge_current_read; }
            set 
            { 
                _bridge_current_read = value; 
                AddUsedField("bridge_current_read");
            }
        }
        private Nullable< double> _bridge_current_read  = null;        

        public Nullable< int> Bridge_current_aiapp
        {
            get { return _bridge_current_aiapp; }
            set 
            { 
                _bridge_current_aiapp = value; 
                AddUsedField("bridge_current_aiapp");
            }
        }
        private Nullable< int> _bridge_current_aiapp  = null;        

        public Nullable< int> Bridge_current_airef
        {
            get { return _bridge_current_airef; }
            set 
            { 
                _bridge_current_airef = value; 
                AddUsedField("bridge_current_airef");
            }
        }
        private Nullable< int> _bridge_current_airef  = null;        

        /// <summary>
        /// Bridge_enable_write and Bridge_enable_read are independent nullable flags. Setting the
        /// write flag does not update the read flag.
        /// </summary>
        public Nullable< bool> Bridge_enable_write
        {
            get { return _bridge_enable_write; }
            set 
            { 
                _bridge_enable_write = value; 
                AddUsedField("bridge_enable_write");
            }
        }
        private Nullable< bool> _bridge_enable_write  = null;        

        public Nullable< bool> Bridge_enable_read
        {
            get { return _bridge_enable_read; }
            set 
            { 
                _bridge_enable_read = value; 
                AddUsedField("bridge_enable_read");
            }
        }
        private Nullable< bool> _bridge_enable_read  = null;        

        public Nullable< int> Bridge_enable_doapp
        {
            get { return _bridge_enable_doapp; }
            set 
            { 
                _bridge_enable_doapp = value; 
                AddUsedField("bridge_enable_doapp");
            }
        }
        private Nullable< int> _bridge_enable_doapp  = null;        

        public Nullable< int> Bridge_enable_doref
        {
            get { return _bridge_enable_doref; }
            set 
            { 
                _bridge_enable_doref = value; 
                AddUsedField("bridge_enable_doref");
            }
        }
        private Nullable< int> _bridge_enable_doref  = null;        

        /// <summary>
        /// Bridge_gain_write and Bridge_gain_read are separate doubles, with no check that they
        /// match.
        /// </summary>
        public Nullable< double> Bridge_gain_write
        {
            get { return _bridge_gain_write; }
            set 
            { 
                _bridge_gain_write = value; 
                AddUsedField("bridge_gain_write");
            }
        }
        private Nullable< double> _bridge_gain_write  = null;        

        public Nullable< double> Bridge_gain_read
        {
            get { return _bridge_gain_read; }
            set 
            { 
                _bridge_gain_read = value; 
                AddUsedField("bridge_gain_read");
            }
        }
        private Nullable< double> _bridge_gain_read  = null;        

        public Nullable< int> Bridge_gain_aoapp
        {
            get { return _bridge_gain_aoapp; }
            set 
            { 
                _bridge_gain_aoapp = value; 
                AddUsedField("bridge_gain_aoapp");
            }
        }
        private Nullable< int> _bridge_gain_aoapp  = null;        

        public Nullable< int> Bridge_gain_aoref
        {
            get { return _bridge_gain_aoref; }
            set 
            { 
                _bridge_gain_aoref = value; 
                AddUsedField("bridge_gain_aoref");
            }
        }
        private Nullable< int> _bridge_gain_aoref  = null;        

        /// <summary>
        /// Bridge_voltai_read passes "bridge_voltai_read", a different name from
        /// "bridge_volt_read". Swapping the two literals would still compile but would report each
        /// property under the other's name.
        /// </summary>
        public Nullable< double> Bridge_voltai_read
        {
            get { return _bridge_voltai_read; }
            set 
            { 
                _bridge_voltai_read = value; 
                AddUsedField("bridge_voltai_read");
            }
        }
        private Nullable< double> _bridge_voltai_read  = null;        

        public Nullable< int> Bridge_volt_aiapp
        {
            get { return _bridge_volt_aiapp; }
            set 
            { 
                _bridge_volt_aiapp = value; 
                AddUsedField("bridge_volt_aiapp");
            }
        }
        private Nullable< int> _bridge_volt_aiapp  = null;        

        public Nullable< int> Bridge_volt_airef
        {
            get { return _bridge_volt_airef; }
            set 
            { 
                _bridge_volt_airef = value; 
                AddUsedField("bridge_volt_airef");
            }
        }
        private Nullable< int> _bridge_volt_airef  = null;        

        /// <summary>
        /// Bridge_power_read is a read-side double with its own aiapp/airef pair. Nothing here
        /// computes it from the voltage or current properties.
        /// </summary>
        public Nullable< double> Bridge_power_read
        {
            get { return _bridge_power_read; }
            set 
            { 
                _bridge_power_read = value; 
                AddUsedField("bridge_power_read");
            }
        }
        private Nullable< double> _bridge_power_read  = null;        

        public Nullable< int> Bridge_power_aiapp
        {
            get { return _bridge_power_aiapp; }
            set 
            { 
                _bridge_power_aiapp = value; 
                AddUsedField("bridge_power_aiapp");
            }
        }
        private Nullable< int> _bridge_power_aiapp  = null;        

        public Nullable< int> Bridge_power_airef
        {
            get { return _bridge_power_airef; }
            set 
            { 
                _bridge_power_airef = value; 
                AddUsedField("bridge_power_airef");
            }
        }
        private Nullable< int> _bridge_power_airef  = null;        

        /// <summary>
        /// Bridge_carrier takes any int or null, with no range check.
        /// </summary>
        public Nullable< int> Bridge_carrier
        {
            get { return _bridge_carrier; }
            set 
            { 
                _bridge_carrier = value; 
                AddUsedField("bridge_carrier");
            }
        }
        private Nullable< int> _bridge_carrier  = null;        

        /// <summary>
        /// Bridge_setcarrier is independent of Bridge_carrier. Assigning a carrier value does not
        /// set this flag, and setting the flag does not require a carrier value.
        /// </summary>
        public Nullable< bool> Bridge_setcarrier
        {
            get { return _bridge_setcarrier; }
            set 
            { 
                _bridge_setcarrier = value; 
                AddUsedField("bridge_setcarrier");
            }
        }
        private Nullable< bool> _bridge_setcarrier  = null;        

        /// <summary>
        /// Only the two non-nullable fields are printed, and the text ends with a trailing ", "
        /// followed by an empty string. For example, application_id = 3 and id = 7 give
        /// "DaoGcAppDetector: application_id=3, id=7, ". Both values are ints, so ToString on them
        /// cannot fail on null.
        /// </summary>
        public override String ToString() { return "DaoGcAppDetector: " + "application_id=" + _application_id.ToString() + ", " + "id=" + _id.ToString() + ", " + ""; } 
    }
}
