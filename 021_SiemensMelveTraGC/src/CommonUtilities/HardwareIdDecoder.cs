/*
 * Turns a delimited hardware id string into numeric address parts (box, SNE slot, module type,
 * submodule type, module slot, PIC number, channel type and channel number) and derives display
 * data from them. The constructor does all the parsing. It strips an optional leading analyzer
 * number, prefers an exact hit in a static table of fixed ids, and otherwise parses one of three
 * layouts: DUMMY, dash-free CAN, or the general seven-part form. Any exception during parsing
 * resets every field except the stored input to undefined. Signal names, SVCM ids, proposed names
 * and ids, and module classifications are computed on demand from the decoded fields; the signal
 * name and SVCM id getters also write their result back into fields that ToString reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Receives and decodes a hardwareId to enable further get data in a convenient way. 
    /// Takes a hardwareId as input and ncapsulates all logic for dissolving it into its 
    /// semantic data like type, submodule, signal name etc.
    /// </summary>
    public class HardwareIdDecoder
    {
        /// <summary>
        /// Marker for "no analyzer id". IsRemote compares against it, and ExtractAnalyzerId returns
        /// it when the prefix cannot be parsed. It has the same value as the literal -1 used to
        /// initialise the other numeric fields, so the -1 written by ResetToUndefinedState also
        /// means undefined for the analyzer id.
        /// </summary>
        private const int UNDEFINED = -1;

        // #### START regions Properties ####
        private string _hardwareId = string.Empty;

        /// <summary>
        /// Returns the hardare id as given to the decoder
        /// </summary>
        public string HardwareId
        {
            get
            {
                // Returns the string exactly as passed to the constructor, including any leading
                // analyzer number, or empty for null or empty input. It is not cleared when
                // decoding fails, so the GetHardwareModule* methods can still rebuild a decoder
                // from it.
                return _hardwareId;
            }
        }

        /// <summary>
        /// Channel number. It comes from the last part of the general layout, part 4 of the DUMMY
        /// and CAN layouts, or ChannelNum from the fixed table. It stays -1 when the input is empty
        /// or decoding fails.
        /// </summary>
        private int _channelId = -1;

        /// <summary>
        /// The channel id of the channel
        /// </summary>
        /// <remarks>
        /// Take the right one from ChannelOfPlugin
        /// </remarks>
        public int ChannelId
        {
            get
            {
                return _channelId;
            }
        }

        /// <summary>
        /// The channel type for storage modules
        /// </summary>
        public int VirtualChannelType
        {
            get
            {
                // Shifts the numeric channel type by 32, so a channel type parsed from "5" gives
                // 37. An undecoded instance still returns a number: the value of
                // HardwareChannelType.Undefined plus 32.
                return (int)_channelType + 32; //32 offset for virtual types
            }
        }

        /// <summary>
        /// Taken from the second part of the general layout by a plain enum cast, so any integer is
        /// accepted even if no enum member has that value. The DUMMY and CAN layouts set Host_CAN
        /// directly, and two literal ids are switched to PECM_PCO after parsing.
        /// </summary>
        private HardwareModuleType _moduleType = HardwareModuleType.Undefined;

        /// <summary>
        /// The type of module the channel belongs to 
        /// </summary>
        public HardwareModuleType ModuleType
        {
            get
            {
                return _moduleType;
            }
        }

        /// <summary>
        /// In the general layout this holds module type * 1000 + the third part, so module 4 with
        /// submodule 4 gives 4004; ModuleId recovers the 4 with % 1000. The DUMMY and CAN layouts
        /// assign Dummy and CAN directly.
        /// </summary>
        private HardwareSubmoduleType _submoduleType = HardwareSubmoduleType.Undefined;


        /// <summary>
        /// The submodules type the channel should appear for
        /// </summary>
        public HardwareSubmoduleType SubmoduleType
        {
            get
            {
                return _submoduleType;
            }
        }

        /// <summary>
        /// Fourth part of the general layout, or third part of the DUMMY and CAN layouts (0 for a
        /// DUMMY id without exactly five parts). Many name and id rules switch on it; slots 1 to 3
        /// select the L, C and R prefixes.
        /// </summary>
        private int _moduleSlot = -1;
        /// <summary>
        /// The physical position of the module where the channel is located
        /// </summary>
        public int ModuleSlot
        {
            get
            {
                return _moduleSlot;
            }
        }

        /// <summary>
        /// Fifth part of the general layout. DUMMY and CAN ids have no such part and get 0. The SAM
        /// and TCD rules use it to pick detector, pressure controller and cell numbers.
        /// </summary>
        private int _picNumber = -1;


        /// <summary>
        /// The physical postion of the submodule within the module where the channel is located
        /// </summary>
        public int PicNumber
        {
            get
            {
                return _picNumber;
            }
        }

        /// <summary>
        /// Sixth part of the general layout, cast to the enum without a range check, or part 3 of
        /// the DUMMY and CAN layouts. Its ToString form is appended to several proposed names, and
        /// a value with no enum member prints as digits there.
        /// </summary>
        private HardwareChannelType _channelType = HardwareChannelType.Undefined;

        /// <summary>
        /// The type of the channel
        /// </summary>
        public HardwareChannelType ChannelType
        {
            get
            {
                return _channelType;
            }
        }

        /// <summary>
        /// Starts empty or with the fixed table's name. GetSignalName overwrites it when one of its
        /// rules matches and otherwise returns it unchanged, so a table name survives unless a rule
        /// also covers that channel.
        /// </summary>
        private string _signalName = string.Empty;

        /// <summary>
        /// A excat signal name fullfilling the given type and id
        /// </summary>
        public string SignalName
        {
            get
            {
                // Runs the whole rule chain on every read and stores the result in _signalName.
                // ToString therefore shows a derived name only after this getter has been read at
                // least once.
                return GetSignalName();
            }
        }

        /// <summary>
        /// Cached SVCM identifier. GetSvcmId writes it, and the fixed-table path forces it to "".
        /// ToString prints this field, not the SvcmId getter.
        /// </summary>
        private string _svcmId = string.Empty;

        /// <summary>
        /// Retrieves an identifier string for a SVCM Valve Channel Id and "" for anything else
        /// </summary>
        public string SvcmId
        {
            get
            {
                // Recomputed on each read by GetSvcmId, which only assigns for DO channels. For
                // any other channel it returns the field as it stands, normally empty.
                return GetSvcmId();
            }
        }



        /// <summary>
        /// determines wether the Channel supports an SVCM Id or not
        /// </summary>
        public bool SupportsSvcmId
        {
            get
            {
                // A non-empty id means supported. Any DO channel on a PECM_PCO module counts, even
                // outside the valve ranges: channel 20 produces "PCO SVCM" without a digit, which
                // is still non-empty. Every DO channel on an SVCM module counts as well.
                if (SvcmId != string.Empty)
                {
                    return true;
                }

                return false;
            }
        }


        /// <summary>
        /// Gets a proposed name for the channel based on the old zoran naming scheme
        /// </summary>
        public string ProposedName
        {
            get
            {
                // Built fresh on each read from the decoded fields. It is empty when no naming
                // rule applies to the module and submodule combination.
                return GetProposedName();
            }
        }


        /// <summary>
        /// Gets a proposed id for e.g. temperature controllers
        /// </summary>
        public int ProposedId
        {
            get
            {
                // Built fresh on each read. It is -1 for channels that no numbering rule covers,
                // and GetProposedName reads it for SAM channels.
                return GetProposedId();
            }
        }

        /// <summary>
        /// Set true only at the end of a successful layout parse or on a fixed-table hit. It stays
        /// false for null or empty input and is cleared again by ResetToUndefinedState after an
        /// exception.
        /// </summary>
        private bool _decoded = false;
        /// <summary>
        /// Determines wether the given hardwareId could be decoded successfully or not
        /// </summary>
        public bool IsDecoded
        {
            get
            {
                return _decoded;
            }
        }

        /// <summary>
        /// Indicates if the underlying hardwareId belongs to a dummy
        /// </summary>
        public bool IsDummy
        {
            get
            {
                // The DUMMY layout sets this submodule type. Such ids also report Host_CAN as
                // module type, so IsCAN is true for them too.
                if (_submoduleType == HardwareSubmoduleType.Dummy)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Indicates if the underlying hardwareId belongs to an advance device
        /// </summary>
        public bool IsADH
        {
            get
            {
                // Either of the two Advance module types counts. No layout assigns them directly,
                // so they can only come from the numeric module part of the general layout.
                if ((_moduleType == HardwareModuleType.Advance_IO) || (_moduleType == HardwareModuleType.Advance))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Indicates if the underlying hardwareId belongs to a hostCan
        /// </summary>
        public bool IsCAN
        {
            get
            {
                // True for the dash-free CAN layout and for the DUMMY layout, since both assign
                // Host_CAN as module type.
                if (_moduleType == HardwareModuleType.Host_CAN)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Indicates if the underlying hardwareId belongs to a SNE subsystem
        /// </summary>
        public bool IsSNE
        {
            get
            {
                // Depends only on the module type parsed from the second part. The SNE slot field
                // is separate and is set by every layout.
                if (_moduleType == HardwareModuleType.SNE)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Leading number stripped by ExtractAnalyzerId, e.g. 3 for "3-11:4-4.7-1.6.1". It is -1
        /// when the id has no such prefix, when the prefix cannot be parsed, or after a failed
        /// decode.
        /// </summary>
        private int _analyzerId = -1;

        /// <summary>
        /// The analyzer id which identifies the GCMS/Analyzer to characterize the location in a complex plant
        /// </summary>
        public int AnalyzerId
        {
            get
            {
                return _analyzerId;
            }
        }

        /// <summary>
        /// Indicates if the given hardwareId is only known remotely by analyzerId
        /// </summary>
        public bool IsRemote
        {
            get
            {
                // Remote means a leading analyzer number was parsed. After a decode exception the
                // analyzer id is reset to -1, so a prefixed but malformed id reports false.
                if (_analyzerId == UNDEFINED)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// First digit of the first part, so "11" gives 1. DUMMY and CAN ids get 0, and an
        /// undecoded instance keeps -1.
        /// </summary>
        private int _boxId = -1;

        /// <summary>
        /// Gets the box Id  id
        /// </summary>
        public int BoxId
        {
            get
            {
                return _boxId;
            }
        }

        /// <summary>
        /// Second digit of the first part: "11" gives 1, and "123" gives 2 because later digits are
        /// ignored. A single-digit first part such as "9" sets Int32.MaxValue instead. The fixed
        /// table avoids that for its own ids by giving them box 0 and slot 9 or 0.
        /// </summary>
        private int _sneSlotId = -1;

        /// <summary>
        /// Gets the SNE Slot  id
        /// </summary>
        public int SneSlotId
        {
            get { return _sneSlotId; }
        }

        /// <summary>
        /// Exact-match table consulted after the analyzer prefix is stripped and before any layout
        /// parsing, so its entries win over every layout rule. Each key has a single-digit first
        /// part, which the general layout would turn into a box id with SNE slot Int32.MaxValue;
        /// the entries instead give box 0 with SNE slot 9 or 0, plus a signal name. The dictionary
        /// is static and shared by all instances.
        /// </summary>
        private static Dictionary<string, HW> HardwareMap =
            new Dictionary<string, HW>()
            {
                { 
                    "9:7-1.1-1.3.5", new HW(){ BoxId = 0, SneSlotId = 9, ModuleType = HardwareModuleType.CIM, SubmoduleType = HardwareSubmoduleType.CIM_IO, ModuleSlot = 1, PicNum = 1, ChannelType = HardwareChannelType.DI, ChannelNum = 5, SignalName = "DI_PURGE" }
                },
                { 
                    "9:7-1.1-1.4.2", new HW(){ BoxId = 0, SneSlotId = 9, ModuleType = HardwareModuleType.CIM, SubmoduleType = HardwareSubmoduleType.CIM_IO, ModuleSlot = 1, PicNum = 1, ChannelType = HardwareChannelType.DO, ChannelNum = 2, SignalName = "DO_2" }
                },     
                { 
                    "0:7-1.1-1.3.5", new HW(){ BoxId = 0, SneSlotId = 0, ModuleType = HardwareModuleType.CIM, SubmoduleType = HardwareSubmoduleType.CIM_IO, ModuleSlot = 1, PicNum = 1, ChannelType = HardwareChannelType.DI, ChannelNum = 5, SignalName = "DI_PURGE" }
                },
                { 
                    "0:7-1.1-1.4.1", new HW(){ BoxId = 0, SneSlotId = 0, ModuleType = HardwareModuleType.CIM, SubmoduleType = HardwareSubmoduleType.CIM_IO, ModuleSlot = 1, PicNum = 1, ChannelType = HardwareChannelType.DO, ChannelNum = 1, SignalName = "DO_MMI_FAULT" }
                },        
                { 
                    "0:7-1.1-1.4.2", new HW(){ BoxId = 0, SneSlotId = 0, ModuleType = HardwareModuleType.CIM, SubmoduleType = HardwareSubmoduleType.CIM_IO, ModuleSlot = 1, PicNum = 1, ChannelType = HardwareChannelType.DO, ChannelNum = 2, SignalName = "DO_2" }
                },     
                { 
                    "0:7-1.1-1.4.5", new HW(){ BoxId = 0, SneSlotId = 0, ModuleType = HardwareModuleType.CIM, SubmoduleType = HardwareSubmoduleType.CIM_IO, ModuleSlot = 1, PicNum = 1, ChannelType = HardwareChannelType.DO, ChannelNum = 5, SignalName = "DO_MMI_WARNING" }
                },   
            };


        /// <summary>
        /// Holds just the hardware relevant map data
        /// </summary>
        public class HW
        {
            /// <summary>
            /// Values the constructor copies one by one into the decoder's fields. PicNum becomes
            /// _picNumber, ChannelNum becomes _channelId, and the others map by name.
            /// </summary>
            public int BoxId { get; set; }

            public int SneSlotId { get; set; }

            public HardwareModuleType ModuleType { get; set; }

            public HardwareSubmoduleType SubmoduleType { get; set; }

            public int ModuleSlot { get; set; }
            
            public int PicNum { get; set; }

            public HardwareChannelType ChannelType { get; set; }
        
            public int ChannelNum { get; set; }
            
            /// <summary>
            /// Becomes the initial _signalName. GetSignalName returns it unchanged unless one of
            /// its own rules matches the same channel.
            /// </summary>
            public string SignalName { get; set; }
        }

        // #### END regions Properties ####

        // #### START regions Methods ####
        #region Methods_implementation

        /// <summary>
        /// Overloaded ctor. Gets a hardware id as input and decodes it to its values
        /// </summary>
        public HardwareIdDecoder(string hardwareId)
        {
            // Tracing helper used for the begin, empty-input, failure and end messages of this
            // decode.
            var CS3Trace = this.CS3Trace();

            CS3Trace.Debug(msg => "Begin: " + hardwareId);
            // check if id is null
            try
            {
                // Null and empty input are handled alike: nothing is parsed and the instance stays
                // undecoded.
                if (hardwareId == null || hardwareId == string.Empty)
                {
                    _hardwareId = string.Empty;
                    // ToString here shows an instance holding only initial values, since no field
                    // has been assigned yet.
                    string errormsg = string.Format("Attempt to decode empty hardware id.{0}", this.ToString());
                    CS3Trace.Debug(msg => errormsg);
                    // This early return leaves _decoded false and every field at its initializer
                    // (-1, Undefined or empty). It also skips the closing End trace.
                    return;
                }
                _decoded = false;
                // Stored before the prefix is stripped, so HardwareId keeps the analyzer prefix.
                // GetProposedId later compares this unstripped string against its two literal ids.
                _hardwareId = hardwareId;

                // check for leading analyzer id
                if (HasAnalyzerId(hardwareId))
                {
                    // ExtractAnalyzerId rewrites the local hardwareId through ref, so all later
                    // steps see only the remainder. For example, "3-11:4-4.7-1.6.1" yields
                    // analyzer id 3, and parsing continues with "11:4-4.7-1.6.1".
                    _analyzerId = ExtractAnalyzerId(ref hardwareId);
                }
                else
                {
                    // Without a prefix the id is marked local; IsRemote reads UNDEFINED as false.
                    _analyzerId = UNDEFINED;
                }

                // Splits on all three separators at once, so their order is lost: "11:4-4.7-1.6.1"
                // gives the seven parts 11, 4, 4, 7, 1, 6, 1. The array is built before the table
                // check but only the layout branches use it.
                var members = hardwareId.Split('-', ':', '.');

                // The table lookup uses the stripped id, so a prefixed form of a listed id also
                // hits the table and keeps its analyzer id.
                if (HardwareMap.ContainsKey(hardwareId))
                {
                    HW hw = HardwareMap[hardwareId];
                    _boxId = hw.BoxId;
                    _sneSlotId = hw.SneSlotId;
                    _channelId = hw.ChannelNum;
                    _channelType = hw.ChannelType;
                    _moduleSlot = hw.ModuleSlot;
                    _moduleType = hw.ModuleType;
                    _picNumber = hw.PicNum;
                    _signalName = hw.SignalName;
                    _submoduleType = hw.SubmoduleType;
                    // Forces an empty SVCM id. When SvcmId is read later, GetSvcmId still applies
                    // its own checks.
                    _svcmId = "";
                    _decoded = true;
                    // Returning here skips the layout parsing, the PECM_PCO relabelling below and
                    // the End trace.
                    return;
                }

                // DUMMY ids get fixed defaults first. Only their slot, channel type and channel
                // number can come from the string.
                if (hardwareId.StartsWith("DUMMY"))
                {
                    _boxId = 0;
                    _sneSlotId = 0;
                    _moduleType = HardwareModuleType.Host_CAN;
                    _submoduleType = HardwareSubmoduleType.Dummy;
                    _moduleSlot = 0;
                    _channelType = HardwareChannelType.undefined_0;
                    _channelId = 0;
                    if (members.Length == 5)
                    {
                        // A non-numeric part here throws FormatException. The catch then resets
                        // the defaults that were just set.
                        _moduleSlot = Int32.Parse(members[2]);
                        _channelType = (HardwareChannelType)Int32.Parse(members[3]);
                        _channelId = Int32.Parse(members[4]);
                    }
                    // The PIC number is 0 for dummies whatever the part count.
                    _picNumber = 0;
                }
                else if (!hardwareId.Contains('-'))
                {
                    // A dash-free id is read as a CAN address. Parts 2 to 4 give slot, channel
                    // type and channel, parts 0 and 1 are ignored, and extra parts are ignored
                    // too.
                    _boxId = 0;
                    _sneSlotId = 0;
                    _moduleType = HardwareModuleType.Host_CAN;
                    _submoduleType = HardwareSubmoduleType.CAN;
                    // Unlike DUMMY ids, CAN ids must be well formed. Fewer than five parts throws
                    // IndexOutOfRangeException, and a non-numeric part throws FormatException;
                    // both end in the catch as a failed decode.
                    _moduleSlot = Int32.Parse(members[2]);
                    _picNumber = 0;
                    _channelType = (HardwareChannelType)Int32.Parse(members[3]);
                    _channelId = Int32.Parse(members[4]);
                }
                else
                {
                    // The box id comes from the first character of the first part. A non-digit
                    // there throws FormatException, and an empty first part (input starting with a
                    // separator) throws IndexOutOfRangeException; the catch handles both.
                    _boxId = Int32.Parse(members[0][0].ToString(CultureInfo.InvariantCulture));
                    // A one-character first part has no SNE slot digit, so Int32.MaxValue marks
                    // it; with "9" the box id is 9.
                    if (members[0].Length > 1)
                        _sneSlotId = Int32.Parse(members[0][1].ToString(CultureInfo.InvariantCulture));
                    else
                        _sneSlotId = Int32.MaxValue;


                    // construct different hardware identification fields from corresponding members of the array
                    _moduleType = (HardwareModuleType)Int32.Parse(members[1]);
                    // Module type and submodule number are packed into one enum value as module *
                    // 1000 + submodule, so parts 4 and 4 give 4004. This keeps equal submodule
                    // numbers under different modules distinct. The enum casts accept any integer.
                    _submoduleType = (HardwareSubmoduleType)((int)_moduleType * 1000 + Int32.Parse(members[2]));
                    // Parts 3 to 6 supply slot, PIC, channel type and channel. Fewer than seven
                    // parts throws IndexOutOfRangeException into the catch, and parts beyond the
                    // seventh are ignored.
                    _moduleSlot = Int32.Parse(members[3]);
                    _picNumber = Int32.Parse(members[4]);
                    _channelType = (HardwareChannelType)Int32.Parse(members[5]);
                    _channelId = Int32.Parse(members[6]);
                }

                // Two specific ids are relabelled as PECM_PCO after parsing. Only the module type
                // changes; the submodule keeps the value packed from the parsed module number, 4 *
                // 1000 + 4 = 4004. The comparison uses the stripped id, so prefixed forms match as
                // well.
                if ((hardwareId == "11:4-4.7-1.6.1") || (hardwareId == "11:4-4.7-1.6.2"))
                {
                    _moduleType = HardwareModuleType.PECM_PCO;
                }

                // Reached by the DUMMY, CAN and general layouts. The fixed table sets the flag on
                // its own path.
                _decoded = true;
            }
            catch (Exception ex)
            {
                // The exception is logged first. ToString then records the fields as far as they
                // were set before the throw, and only after that are they reset.
                CS3Trace.LogException(ex);
                CS3Trace.LogInformation(string.Format("Problems while decoding a hardwareId! Data=> {0}",
                                                      this.ToString()), LoggingSeverity.Information);
                // Every field except _hardwareId goes back to undefined, so HardwareId still shows
                // the bad input while IsDecoded is false.
                ResetToUndefinedState();
            }

            // Logged after a successful layout parse and after a handled exception, but not after
            // the empty-input or fixed-table returns.
            CS3Trace.Debug(msg => "End: " + this.HardwareId);
        }

        /// <summary>
        /// Restores the constructor-time defaults for all decoded fields, including the analyzer id
        /// and SVCM id, and clears _decoded. _hardwareId is left as it is.
        /// </summary>
        private void ResetToUndefinedState()
        {
            _analyzerId = -1;
            _boxId = -1;
            _channelId = -1;
            _channelType = HardwareChannelType.Undefined;
            _moduleSlot = -1;
            _moduleType = HardwareModuleType.Undefined;
            _picNumber = -1;
            _signalName = string.Empty;
            _sneSlotId = -1;
            _submoduleType = HardwareSubmoduleType.Undefined;
            _svcmId = string.Empty;
            _decoded = false;
        }

        /// <summary>
        /// Extracts a compound hardware id with leading analyzer Ider where the analyzer id seperated by "-" incl. alpha and space chars
        /// </summary>
        /// <param name="hardwareId">the new hardware id without analyzer id preceding</param>
        /// <returns>the analyzer id on success, "UNDEFINED" otherwise.</returns>
        private int ExtractAnalyzerId(ref string hardwareId)
        {
            // Starts as UNDEFINED and is replaced only when the prefix parses as an Int32.
            int remoteAnalyzerId = UNDEFINED; // not known yet

            try
            {
                // Group idlog takes the leading digits, and group remain takes everything after
                // the dash that follows them. The caller has already checked the shape with
                // HasAnalyzerId, but a failed match would make Result throw, which the catch turns
                // into UNDEFINED. hardwareId is reassigned before Int32.Parse runs, so a prefix
                // too large for Int32, such as twelve digits, is still stripped while UNDEFINED is
                // returned.
                Regex idStrip = new Regex(@"^(?<idlog>\d+)-(?<remain>.*)");

                // get remote analyzer id
                string id = idStrip.Match(hardwareId).Result("${idlog}");

                // strip remote analyzer id and set new
                hardwareId = idStrip.Match(hardwareId).Result("${remain}");

                // parse string to integer
                remoteAnalyzerId = Int32.Parse(id);
            }
            catch (Exception) // exception occurred, but ignore as we just want try
            {
                // do nothing and return default
            }

            // end of method
            return remoteAnalyzerId;
        }


        /// <summary>
        /// Indicates if the passed hardware id has a leading analyzer id
        /// </summary>
        /// <param name="hardwareId">the hardware Ider to be checked for leading analyzer Ider</param>
        /// <returns>true if yes, false otherwise</returns>
        private bool HasAnalyzerId(string hardwareId)
        {
            // Matches one or more digits followed directly by '-'. A normal id such as
            // "11:4-4.7-1.6.1" has ':' after its digits and does not match, while
            // "3-11:4-4.7-1.6.1" does. Dash-free CAN ids can never match.
            bool hasAnalyzerIdid = Regex.IsMatch(hardwareId, @"^\d+-");
            return hasAnalyzerIdid;
        }

        /// <summary>
        /// Obtain the string representation of the entries of the object
        /// </summary>
        /// <returns>a string containing the entries</returns>
        public override string ToString()
        {
            // Writes the type name, then each field as name='value' followed by a comma and a
            // space.
            StringBuilder info = new StringBuilder();

            // Any exception while formatting is swallowed, and whatever was appended up to that
            // point is returned.
            try
            {
                info.AppendFormat(GetType().Name, ": ");
                info.AppendFormat("hwId='{0}', ", _hardwareId.ToString());
                info.AppendFormat("analyzerId='{0}', ", _analyzerId.ToString());
                info.AppendFormat("boxId='{0}', ", _boxId.ToString());
                info.AppendFormat("sneSlotId='{0}', ", _sneSlotId.ToString());
                info.AppendFormat("moduleType='{0}', ", _moduleType.ToString());
                info.AppendFormat("submoduleType='{0}', ", _submoduleType.ToString());
                info.AppendFormat("moduleSlot='{0}', ", _moduleSlot.ToString());
                info.AppendFormat("picNumber='{0}', ", _picNumber.ToString());
                info.AppendFormat("channelType='{0}', ", _channelType.ToString());
                info.AppendFormat("channelId='{0}', ", _channelId.ToString());
                info.AppendFormat("signalName='{0}', ", _signalName.ToString());
                info.AppendFormat("svcmId='{0}', ", _svcmId.ToString());
                // ProposedName and ProposedId are evaluated here, so the text reflects their rules
                // applied to the current, possibly half-set, fields. SignalName is not evaluated;
                // only the cached _signalName field is printed.
                info.AppendFormat("proposedName='{0}', ", this.ProposedName);
                info.AppendFormat("proposedId='{0}', ", this.ProposedId.ToString());
            }
            catch
            { }

            return info.ToString();
        }

        /// <summary>
        /// Method wich returns the enum HardwareModuleMicroSam. micro SAM= SAM (Silent Analyzer Module)
        /// </summary>
        public HardwareModuleMicroSam GetHardwareModuleOfMicroSam()
        {
            // Nothing is the result for empty ids, non-SAM modules, and channel combinations that
            // the switch does not list.
            HardwareModuleMicroSam hardware_module = HardwareModuleMicroSam.Nothing;

            if (_hardwareId != null && _hardwareId != "")
            {
                // A second decoder is built from the stored id, which repeats the constructor's
                // parsing and tracing. Because the input is the same, its fields equal this
                // instance's fields.
                HardwareIdDecoder iddüring = new HardwareIdDecoder(_hardwareId);

                // Everything below depends on the SAM module type; any other module returns
                // Nothing.
                if (iddüring.ModuleType == HardwareModuleType.SAM)
                {
                    // The channel number chooses the family. Channel 1 covers detectors, pressure
                    // controllers and the first valve, channels 2 to 5 cover only valves, and
                    // other numbers leave Nothing.
                    switch (iddüring.ChannelId)
                    {
                        case 1:
                            {
                                // Detector channels map PIC 1 to 4 onto TCD 1 to 4. A detector on
                                // any other PIC leaves Nothing.
                                if (iddüring.ChannelType == HardwareChannelType.Detector && iddüring.PicNumber == 1)
                                {
                                    hardware_module = HardwareModuleMicroSam.DetectorTcd1;
                                }
                                else if (iddüring.ChannelType == HardwareChannelType.Detector && iddüring.PicNumber == 2)
                                {
                                    hardware_module = HardwareModuleMicroSam.DetectorTcd2;
                                }
                                else if (iddüring.ChannelType == HardwareChannelType.Detector && iddüring.PicNumber == 3)
                                {
                                    hardware_module = HardwareModuleMicroSam.DetectorTcd3;
                                }
                                else if (iddüring.ChannelType == HardwareChannelType.Detector && iddüring.PicNumber == 4)
                                {
                                    hardware_module = HardwareModuleMicroSam.DetectorTcd4;
                                }

                                // These are separate ifs, not part of the detector chain, so they
                                // run after it and only the last matching assignment counts.
                                if (iddüring.ChannelType == HardwareChannelType.PressureController && iddüring.PicNumber == 1)
                                {
                                    hardware_module = HardwareModuleMicroSam.PressureControllerEpc1;
                                }

                                if (iddüring.ChannelType == HardwareChannelType.PressureController && iddüring.PicNumber == 2)
                                {
                                    hardware_module = HardwareModuleMicroSam.PressureControllerEpc2;
                                }

                                if (iddüring.ChannelType == HardwareChannelType.PressureController && iddüring.PicNumber == 3)
                                {
                                    hardware_module = HardwareModuleMicroSam.PressureControllerEpc3;
                                }

                                // Checked last, so for a Valvecontroller submodule on PIC 1 the
                                // valve result wins over any detector or pressure match above.
                                if (iddüring.SubmoduleType == HardwareSubmoduleType.Valvecontroller && iddüring.PicNumber == 1)
                                {
                                    hardware_module = HardwareModuleMicroSam.ValveMv1;
                                }

                                break;
                            }
                        case 2:
                            {
                                // Channels 2 to 5 map to valves 2 to 5 under the same
                                // Valvecontroller and PIC 1 conditions as valve 1.
                                if (iddüring.SubmoduleType == HardwareSubmoduleType.Valvecontroller && iddüring.PicNumber == 1)
                                {
                                    hardware_module = HardwareModuleMicroSam.ValveMv2;
                                }
                                break;
                            }
                        case 3:
                            {
                                if (iddüring.SubmoduleType == HardwareSubmoduleType.Valvecontroller && iddüring.PicNumber == 1)
                                {
                                    hardware_module = HardwareModuleMicroSam.ValveMv3;
                                }
                                break;
                            }
                        case 4:
                            {
                                if (iddüring.SubmoduleType == HardwareSubmoduleType.Valvecontroller && iddüring.PicNumber == 1)
                                {
                                    hardware_module = HardwareModuleMicroSam.ValveMv4;
                                }
                                break;
                            }

                        case 5:
                            {
                                if (iddüring.SubmoduleType == HardwareSubmoduleType.Valvecontroller && iddüring.PicNumber == 1)
                                {
                                    hardware_module = HardwareModuleMicroSam.ValveMv5;
                                }
                                break;
                            }
                    }
                }
                else
                {
                    hardware_module = HardwareModuleMicroSam.Nothing;
                }
            }
            else
            {
                hardware_module = HardwareModuleMicroSam.Nothing;
            }
            return hardware_module;
        }

        /// <summary>
        /// Method wich returns the enum HardwareModuleIoExtender.
        /// </summary>
        public HardwareModuleIoExtender GetHardwareModuleOfIoExtender()
        {
            // The result is Nothing unless the id decodes to the MAC_IOC module with the IO
            // extender submodule and one of the listed channel combinations.
            HardwareModuleIoExtender hardware_moduleIoExtender = HardwareModuleIoExtender.Nothing;

            if (_hardwareId != null && _hardwareId != "")
            {
                // Re-decodes the stored id in a fresh instance, as the other GetHardwareModule*
                // methods do.
                HardwareIdDecoder iddüring = new HardwareIdDecoder(_hardwareId);
                if (iddüring.ModuleType == HardwareModuleType.MAC_IOC && iddüring.SubmoduleType == HardwareSubmoduleType.SiemensIOExtender)
                {
                    // AI channels 17 to 20 also require PIC 1. The AO, DI and DO rows below check
                    // only channel type and number, so any PIC matches for them.
                    if (iddüring.ChannelId == 17 && iddüring.ChannelType == HardwareChannelType.AI && iddüring.PicNumber == 1)
                    {
                        hardware_moduleIoExtender = HardwareModuleIoExtender.AI1_1_17;
                    }
                    else if (iddüring.ChannelId == 18 && iddüring.ChannelType == HardwareChannelType.AI && iddüring.PicNumber == 1)
                    {
                        hardware_moduleIoExtender = HardwareModuleIoExtender.AI2_1_18;
                    }
                    else if (iddüring.ChannelId == 19 && iddüring.ChannelType == HardwareChannelType.AI && iddüring.PicNumber == 1)
                    {
                        hardware_moduleIoExtender = HardwareModuleIoExtender.AI1_1_19;
                    }
                    else if (iddüring.ChannelId == 20 && iddüring.ChannelType == HardwareChannelType.AI && iddüring.PicNumber == 1)
                    {
                        hardware_moduleIoExtender = HardwareModuleIoExtender.AI2_1_20;
                    }
                    else if (iddüring.ChannelId == 17 && iddüring.ChannelType == HardwareChannelType.AO)
                    {
                        // AO channels reuse numbers 17 to 20 from the AI rows; the channel type
                        // keeps the two sets apart.
                        hardware_moduleIoExtender = HardwareModuleIoExtender.AO1_2_17;
                    }
                    else if (iddüring.ChannelId == 18 && iddüring.ChannelType == HardwareChannelType.AO)
                    {
                        hardware_moduleIoExtender = HardwareModuleIoExtender.AO2_2_18;
                    }
                    else if (iddüring.ChannelId == 19 && iddüring.ChannelType == HardwareChannelType.AO)
                    {
                        hardware_moduleIoExtender = HardwareModuleIoExtender.AO3_2_19;
                    }
                    else if (iddüring.ChannelId == 20 && iddüring.ChannelType == HardwareChannelType.AO)
                    {
                        hardware_moduleIoExtender = HardwareModuleIoExtender.AO4_2_20;
                    }
                    else if (iddüring.ChannelId == 1 && iddüring.ChannelType == HardwareChannelType.DI)
                    {
                        // DI and DO both use channels 1 to 4, and the channel type decides which
                        // enum member is returned.
                        hardware_moduleIoExtender = HardwareModuleIoExtender.DI1_3_1;
                    }
                    else if (iddüring.ChannelId == 2 && iddüring.ChannelType == HardwareChannelType.DI)
                    {
                        hardware_moduleIoExtender = HardwareModuleIoExtender.DI2_3_2;
                    }
                    else if (iddüring.ChannelId == 3 && iddüring.ChannelType == HardwareChannelType.DI)
                    {
                        hardware_moduleIoExtender = HardwareModuleIoExtender.DI3_3_3;
                    }
                    else if (iddüring.ChannelId == 4 && iddüring.ChannelType == HardwareChannelType.DI)
                    {
                        hardware_moduleIoExtender = HardwareModuleIoExtender.DI4_3_4;
                    }
                    else if (iddüring.ChannelId == 1 && iddüring.ChannelType == HardwareChannelType.DO)
                    {
                        hardware_moduleIoExtender = HardwareModuleIoExtender.DO1_4_1;
                    }
                    else if (iddüring.ChannelId == 2 && iddüring.ChannelType == HardwareChannelType.DO)
                    {
                        hardware_moduleIoExtender = HardwareModuleIoExtender.DO2_4_2;
                    }
                    else if (iddüring.ChannelId == 3 && iddüring.ChannelType == HardwareChannelType.DO)
                    {
                        hardware_moduleIoExtender = HardwareModuleIoExtender.DO3_4_3;
                    }
                    else if (iddüring.ChannelId == 4 && iddüring.ChannelType == HardwareChannelType.DO)
                    {
                        hardware_moduleIoExtender = HardwareModuleIoExtender.DO4_4_4;
                    }
                    else
                    {
                        // A matching module and submodule with an unlisted channel also yields
                        // Nothing.
                        hardware_moduleIoExtender = HardwareModuleIoExtender.Nothing;
                    }
                }
                else
                {
                    hardware_moduleIoExtender = HardwareModuleIoExtender.Nothing;
                }
            }
            else
            {
                hardware_moduleIoExtender = HardwareModuleIoExtender.Nothing;
            }
            return hardware_moduleIoExtender;
        }

        /// <summary>
        /// Determines and returns the HardwareModule (enum element) for a certain Hardware id.
        /// </summary>
        public HardwareModule GetHardwareModule()
        {
            // Nothing remains for empty ids, unlisted module types, and slots outside each type's
            // range.
            HardwareModule hardware_module = HardwareModule.Nothing;

            if (_hardwareId != null && _hardwareId != "")
            {
                // A fresh decode of the stored id. The blocks below test its module type, which
                // has exactly one value, so at most one block assigns.
                HardwareIdDecoder tmp_id = new HardwareIdDecoder(_hardwareId);

                if (tmp_id.ModuleType == HardwareModuleType.EPC)
                {
                    // EPC modules map slots 1 to 4 directly onto EPC1 to EPC4; any other slot
                    // gives Nothing.
                    switch (tmp_id.ModuleSlot)
                    {
                        case 1:
                            {
                                hardware_module = HardwareModule.EPC1;
                                break;
                            }
                        case 2:
                            {
                                hardware_module = HardwareModule.EPC2;
                                break;
                            }
                        case 3:
                            {
                                hardware_module = HardwareModule.EPC3;
                                break;
                            }
                        case 4:
                            {
                                hardware_module = HardwareModule.EPC4;
                                break;
                            }
                        default:
                            {
                                hardware_module = HardwareModule.Nothing;
                                break;
                            }
                    }
                }

                // Detector modules map slot 1 to left, 2 to centre and 3 to right, the same order
                // the proposed-name helpers use for their L, C and R letters.
                if (tmp_id.ModuleType == HardwareModuleType.DPM)
                {
                    switch (tmp_id.ModuleSlot)
                    {
                        case 1:
                            {
                                hardware_module = HardwareModule.LeftDetector;
                                break;
                            }
                        case 2:
                            {
                                hardware_module = HardwareModule.CenterDetector;
                                break;
                            }
                        case 3:
                            {
                                hardware_module = HardwareModule.RightDetector;
                                break;
                            }
                        default:
                            {
                                hardware_module = HardwareModule.Nothing;
                                break;
                            }
                    }
                }

                // SVCM slots map to positions in the order upper right, right, left, which differs
                // from the DPM order above.
                if (tmp_id.ModuleType == HardwareModuleType.SVCM)
                {
                    switch (tmp_id.ModuleSlot)
                    {
                        case 1:
                            {
                                hardware_module = HardwareModule.UpperRightSVCM;
                                break;
                            }
                        case 2:
                            {
                                hardware_module = HardwareModule.RightSVCM;
                                break;
                            }
                        case 3:
                            {
                                hardware_module = HardwareModule.LeftSVCM;
                                break;
                            }
                        default:
                            {
                                hardware_module = HardwareModule.Nothing;
                                break;
                            }
                    }
                }

                // Every Host_CAN id maps to CanConnector regardless of slot, and that includes
                // DUMMY and dash-free CAN ids.
                if (tmp_id.ModuleType == HardwareModuleType.Host_CAN)
                {
                    hardware_module = HardwareModule.CanConnector;
                }

                // This includes the two literal ids that the constructor relabels as PECM_PCO.
                if (tmp_id.ModuleType == HardwareModuleType.PECM_PCO) // PECM PCO = Sample Transfer Line
                {
                    hardware_module = HardwareModule.PecmPco;
                }
                // Every SAM id maps to one base value; GetHardwareModuleOfMicroSam gives the finer
                // split.
                if (tmp_id.ModuleType == HardwareModuleType.SAM) // SAM = micro SAM
                {
                    hardware_module = HardwareModule.BaseHardwareMicroSAM;
                }
                if (tmp_id.ModuleType == HardwareModuleType.MAC_IOC)
                {
                    // All three MAC_IOC slots map to the same IOCage value; only slots outside 1
                    // to 3 fall to Nothing.
                    switch (tmp_id.ModuleSlot)
                    {
                        case 1:
                            {
                                hardware_module = HardwareModule.IOCage;
                                break;
                            }
                        case 2:
                            {
                                hardware_module = HardwareModule.IOCage;
                                break;
                            }
                        case 3:
                            {
                                hardware_module = HardwareModule.IOCage;
                                break;
                            }
                        default:
                            {
                                hardware_module = HardwareModule.Nothing;
                                break;
                            }
                    }
                }

            }
            else
            {
                hardware_module = HardwareModule.Nothing;
            }
            return hardware_module;
        }

        /// <summary>
        /// Determins the signal name for a Hardware Id when there is no name for it listed in the Main Frame MAP tables.
        /// </summary>
        private string GetSignalName()
        {
            // Module-type rules run first, and the submodule blocks after the switch can overwrite
            // their result. Inside each block the checks are separate ifs, so the last matching
            // one decides. If nothing matches, the current _signalName (a fixed-table name, an
            // earlier result or empty) is returned unchanged.
            switch (_moduleType)
            {
                // hostcan
                case HardwareModuleType.Host_CAN:
                    {
                        // Host CAN channels above 128 are fixed service signals: DO 129 and 130,
                        // AI 129 and AO 129 each have a set name.
                        if (_channelType == HardwareChannelType.DO && ChannelId == 129)
                        {
                            _signalName = "DEVICE_RESET";
                        }
                        if (_channelType == HardwareChannelType.DO && ChannelId == 130)
                        {
                            _signalName = "SELF_TEST";
                        }

                        if (_channelType == HardwareChannelType.AI && ChannelId == 129)
                        {
                            _signalName = "BOARD_TEMPERATURE";
                        }

                        if (_channelType == HardwareChannelType.AO && ChannelId == 129)
                        {
                            _signalName = "OVERTEMP_SETPOINT";
                        }

                        // Every DI channel from 129 upwards gets a numbered name, so channel 131
                        // becomes "INTERNAL_FAULT_CODE_131".
                        if (_channelType == HardwareChannelType.DI && ChannelId >= 129)
                        {
                            _signalName = "INTERNAL_FAULT_CODE_" + this.ChannelId;
                        }

                        break;
                    }
                // svcm
                case HardwareModuleType.SVCM:
                    {
                        if (_channelType == HardwareChannelType.DO)
                        {
                            // DO channels 1 to 4 form the left group. Channels 5 and up form the
                            // right group, renumbered from 1, so channel 6 becomes "Right Group,
                            // Valve 2". Channel numbers of 0 or below also fall into the left
                            // group.
                            if (ChannelId <= 4)
                            {
                                _signalName = "Left Group, Valve " + this.ChannelId;
                            }
                            else
                            {
                                _signalName = "Right Group, Valve " + (this.ChannelId - 4);
                            }
                        }
                        break;
                    }
                // epc
                case HardwareModuleType.EPC:
                    {
                        // EPC names depend on channel type. Within each type most names are
                        // matched for two numbers 16 apart (1 and 17, 145 and 161), so both
                        // numbers of a pair share one name.
                        switch (_channelType)
                        {
                            case HardwareChannelType.PressureController:
                                {
                                    // Pressure controller channels 1 and 2 get "Channel 1" or
                                    // "Channel 2"; others keep the previous name.
                                    if (_channelId == 1 || _channelId == 2)
                                    {
                                        _signalName = "Channel " + _channelId;
                                    }
                                    break;
                                }

                            case HardwareChannelType.DI:
                                {
                                    // DI names cover only the pairs 1/17 and 145/161.
                                    if (_channelId == 1 || _channelId == 17)
                                    {
                                        _signalName = "Low Supply Pressure";
                                    }
                                    if (_channelId == 145 || _channelId == 161)
                                    {
                                        _signalName = "Pressure Out-Of-Control";
                                    }
                                    break;
                                }

                            case HardwareChannelType.DO:
                                {
                                    if (_channelId == 145 || _channelId == 161)
                                    {
                                        _signalName = "Output Enable (PWM)";
                                    }
                                    break;
                                }

                            case HardwareChannelType.AI:
                                {
                                    // AI names cover 1/17 and 145/161 to 148/164; numbers in
                                    // between keep the previous name.
                                    if (_channelId == 1 || _channelId == 17)
                                    {
                                        _signalName = "Measured Pressure";
                                    }
                                    if (_channelId == 145 || _channelId == 161)
                                    {
                                        _signalName = "Target Pressure";
                                    }
                                    if (_channelId == 146 || _channelId == 162)
                                    {
                                        _signalName = "Raw A/D Value";
                                    }
                                    if (_channelId == 147 || _channelId == 163)
                                    {
                                        _signalName = "D/A Output Value";
                                    }
                                    if (_channelId == 148 || _channelId == 164)
                                    {
                                        _signalName = "Pressure Deviation";
                                    }
                                    break;
                                }

                            case HardwareChannelType.AO:
                                {
                                    // AO names cover 2/18, 3/19 and 145/161 to 148/164. AO 1 and
                                    // 17 are not named.
                                    if (_channelId == 2 || _channelId == 18)
                                    {
                                        _signalName = "Max Pressure Deviation";
                                    }
                                    if (_channelId == 3 || _channelId == 19)
                                    {
                                        _signalName = "Pressure Setpoint";
                                    }
                                    if (_channelId == 145 || _channelId == 161)
                                    {
                                        _signalName = "Time Limit Deviation UP";
                                    }
                                    if (_channelId == 146 || _channelId == 162)
                                    {
                                        _signalName = "Time Limit Deviation Down";
                                    }
                                    if (_channelId == 147 || _channelId == 163)
                                    {
                                        _signalName = "Max Pressure Setpoint";
                                    }
                                    if (_channelId == 148 || _channelId == 164)
                                    {
                                        _signalName = "Filter time";
                                    }
                                    break;
                                }
                        }
                        break;
                    }
                // sne 
                case HardwareModuleType.SNE:
                    {
                        // SNE fan signals: DO 1 and AO 1 have fixed names, while every DI channel
                        // from 1 upward is named FAN_RUNNING.
                        if (_channelType == HardwareChannelType.DO && _channelId == 1)
                        {
                            _signalName = "FAN_OVERRIDE";
                        }

                        if (_channelType == HardwareChannelType.AO && _channelId == 1)
                        {
                            _signalName = "FAN_SETPOINT";
                        }

                        if (_channelType == HardwareChannelType.DI && _channelId >= 1)
                        {
                            _signalName = "FAN_RUNNING";
                        }

                        break;
                    }
                // PECM_PCO channels are named one by one: DI 1 to 15 and 21 to 26, DO 1 to 13, and
                // the valve ranges 31 to 38, 41 to 48 and 51 to 58. Numbers outside these keep the
                // previous name.
                case HardwareModuleType.PECM_PCO:
                    {
                        if (_channelType == HardwareChannelType.DI && _channelId == 1)
                        {
                            _signalName = "Low Wattage Heater 1 Status  (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 2)
                        {
                            _signalName = "Low Wattage Heater 2 Status (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 3)
                        {
                            _signalName = "Low Wattage Heater 3 Status (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 4)
                        {
                            _signalName = "Low Wattage Heater 4 Status (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 5)
                        {
                            _signalName = "Low Wattage Heater 5A Status (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 6)
                        {
                            _signalName = "Low Wattage Heater 5B Status (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 7)
                        {
                            _signalName = "Low Wattage Heater 6A Status (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 8)
                        {
                            _signalName = "Low Wattage Heater 6B Status (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 9)
                        {
                            _signalName = "Air Bath Heater 1 Status (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 10)
                        {
                            _signalName = "Air Bath Heater 2 Status (0:OFF, 1:ON)";
                        }

                        if (_channelType == HardwareChannelType.DI && _channelId == 11)
                        {
                            _signalName = "Air Bath Heater 1 Air Status (0:Air Failure; 1:Air OK)";
                        }

                        if (_channelType == HardwareChannelType.DI && _channelId == 12)
                        {
                            _signalName = "Air Bath Heater 2 Air Status (0:Air Failure; 1:Air OK)";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 13)
                        {
                            _signalName = "Purge Status (0:Purge bad; 1:Purge OK)";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 14)
                        {
                            _signalName = "MMI 1 Connected (0:Disc.; 1:Connected)";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 15)
                        {
                            _signalName = "SysCon connected (0:Disc.; 1:Connected)";
                        }
                        // DI 21 to 26 have one name per valve group, L_L through U_R, the same six
                        // groups the DO valve names below use.
                        if (_channelType == HardwareChannelType.DI && _channelId == 21)
                        {
                            _signalName = "VALVE_ GROUP_CONNECTED_L_L ";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 22)
                        {
                            _signalName = "VALVE_ GROUP_CONNECTED_L_R";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 23)
                        {
                            _signalName = "VALVE_ GROUP_CONNECTED_R_L";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 24)
                        {
                            _signalName = "VALVE_ GROUP_CONNECTED_R_R";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 25)
                        {
                            _signalName = "VALVE_ GROUP_CONNECTED_U_L";
                        }
                        if (_channelType == HardwareChannelType.DI && _channelId == 26)
                        {
                            _signalName = "VALVE_ GROUP_CONNECTED_U_R";
                        }
                        // DO 1 to 10 mirror DI 1 to 10, with Control in place of Status. DO 11 to
                        // 13 are the three MMI LEDs.
                        if (_channelType == HardwareChannelType.DO && _channelId == 1)
                        {
                            _signalName = "Low Wattage Heater 1 Control (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 2)
                        {
                            _signalName = "Low Wattage Heater 2 Control (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 3)
                        {
                            _signalName = "Low Wattage Heater 3 Control (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 4)
                        {
                            _signalName = "Low Wattage Heater 4 Control (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 5)
                        {
                            _signalName = "Low Wattage Heater 5A Control (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 6)
                        {
                            _signalName = "Low Wattage Heater 5B Control (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 7)
                        {
                            _signalName = "Low Wattage Heater 6A Control (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 8)
                        {
                            _signalName = "Low Wattage Heater 6B Control (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 9)
                        {
                            _signalName = "Air Bath Heater 1 Control (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 10)
                        {
                            _signalName = "Air Bath Heater 2 Control (0:OFF, 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 11)
                        {
                            _signalName = "MMI_LED_NORMAL (0:OFF; 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 12)
                        {
                            _signalName = "MMI_LED_WARNING (0:OFF; 1:ON)";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 13)
                        {
                            _signalName = "MMI_LED_FAULT (0:OFF; 1:ON)";
                        }
                        // The DO valve blocks 31 to 38, 41 to 48 and 51 to 58 are the same ranges
                        // that GetSvcmId, GetSvcmName and GetProposedId use, and each block splits
                        // into two groups of four.
                        if (_channelType == HardwareChannelType.DO && _channelId == 31)
                        {
                            _signalName = "VALVE_L_L_1";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 32)
                        {
                            _signalName = "VALVE_L_L_2";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 33)
                        {
                            _signalName = "VALVE_L_L_3";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 34)
                        {
                            _signalName = "VALVE_L_L_4";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 35)
                        {
                            _signalName = "VALVE_L_R_1";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 36)
                        {
                            _signalName = "VALVE_L_R_2";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 37)
                        {
                            _signalName = "VALVE_L_R_3";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 38)
                        {
                            _signalName = "VALVE_L_R_4";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 41)
                        {
                            _signalName = "VALVE_R_L_1";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 42)
                        {
                            _signalName = "VALVE_R_L_2";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 43)
                        {
                            _signalName = "VALVE_R_L_3";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 44)
                        {
                            _signalName = "VALVE_R_L_4";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 45)
                        {
                            _signalName = "VALVE_R_R_1";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 46)
                        {
                            _signalName = "VALVE_R_R_2";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 47)
                        {
                            _signalName = "VALVE_R_R_3";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 48)
                        {
                            _signalName = "VALVE_R_R_4";
                        }

                        // The 51 to 58 block uses the U prefix. With 31 to 38 (L) and 41 to 48 (R)
                        // it completes the three valve groups.
                        if (_channelType == HardwareChannelType.DO && _channelId == 51)
                        {
                            _signalName = "VALVE_U_L_1";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 52)
                        {
                            _signalName = "VALVE_U_L_2";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 53)
                        {
                            _signalName = "VALVE_U_L_3";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 54)
                        {
                            _signalName = "VALVE_U_L_4";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 55)
                        {
                            _signalName = "VALVE_U_R_1";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 56)
                        {
                            _signalName = "VALVE_U_R_2";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 57)
                        {
                            _signalName = "VALVE_U_R_3";
                        }
                        if (_channelType == HardwareChannelType.DO && _channelId == 58)
                        {
                            _signalName = "VALVE_U_R_4";
                        }

                        break;
                    }
                // default hardware cases
                default:
                    {
                        // Other module types get no name from the switch and rely on the submodule
                        // blocks below.
                        break;
                    }
            }

            // SubmoduleType specific cases
            if (_submoduleType == HardwareSubmoduleType.TemperatureController)
            {
                // Temperature controller names apply whatever the module type, so they overwrite
                // any module-type name set above. A whole temperature channel is named from its
                // number, so channel 2 gives "Temperature Channel 2".
                if (_channelType == HardwareChannelType.TemperatureChannel)
                {
                    _signalName = "Temperature Channel " + _channelId;
                }

                if (_channelType == HardwareChannelType.DI)
                {
                    // The DI, DO, AI and AO names here follow the same pairing as the EPC rules:
                    // each name matches a number and the number 16 higher.
                    if (_channelId == 1 || _channelId == 17)
                    {
                        _signalName = "Heater On";
                    }
                }

                if (_channelType == HardwareChannelType.DI)
                {
                    if (_channelId == 2 || _channelId == 18)
                    {
                        _signalName = "Temperature Limit Reached";
                    }
                }

                if (_channelType == HardwareChannelType.DI)
                {
                    if (_channelId == 3 || _channelId == 19)
                    {
                        _signalName = "Over Temperature Shutdown";
                    }
                }

                if (_channelType == HardwareChannelType.DI)
                {
                    if (_channelId == 145 || _channelId == 161)
                    {
                        _signalName = "Temperature Channel Active";
                    }
                }

                if (_channelType == HardwareChannelType.DI)
                {
                    if (_channelId == 146 || _channelId == 162)
                    {
                        _signalName = "Temperature Ramp in Progress";
                    }
                }

                if (_channelType == HardwareChannelType.DI)
                {
                    if (_channelId == 147 || _channelId == 163)
                    {
                        _signalName = "AC synchronization in use";
                    }
                }

                // DO names here are only the pairs 145/161 to 147/163.
                if (_channelType == HardwareChannelType.DO)
                {
                    if (_channelId == 145 || _channelId == 161)
                    {
                        _signalName = "Enable Temperature Control Channel";
                    }
                }

                if (_channelType == HardwareChannelType.DO)
                {
                    if (_channelId == 146 || _channelId == 162)
                    {
                        _signalName = "PWM Direct Enable";
                    }
                }

                if (_channelType == HardwareChannelType.DO)
                {
                    if (_channelId == 147 || _channelId == 163)
                    {
                        _signalName = "Ignore AC synchronization";
                    }
                }

                // AI names cover 1/17 and 145/161 to 150/166.
                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 1 || _channelId == 17)
                    {
                        _signalName = "Measured Temperature";
                    }
                }

                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 145 || _channelId == 161)
                    {
                        _signalName = "Target Temperature";
                    }
                }

                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 146 || _channelId == 162)
                    {
                        _signalName = "Temperature Deviation";
                    }
                }

                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 147 || _channelId == 163)
                    {
                        _signalName = "PID Derivative";
                    }
                }

                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 148 || _channelId == 164)
                    {
                        _signalName = "PID Integrator";
                    }
                }

                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 149 || _channelId == 165)
                    {
                        _signalName = "PWM Output";
                    }
                }

                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 150 || _channelId == 166)
                    {
                        _signalName = "PID Output";
                    }
                }

                // AO names cover 1/17 to 3/19 and 145/161 to 151/167 as pairs.
                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 1 || _channelId == 17)
                    {
                        _signalName = "Ramp Rate";
                    }
                }

                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 2 || _channelId == 18)
                    {
                        _signalName = "Maximum Deviation";
                    }
                }

                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 3 || _channelId == 19)
                    {
                        _signalName = "Set Point";
                    }
                }

                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 145 || _channelId == 161)
                    {
                        _signalName = "KP";
                    }
                }

                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 146 || _channelId == 162)
                    {
                        _signalName = "KD1";
                    }
                }

                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 147 || _channelId == 163)
                    {
                        _signalName = "KI";
                    }
                }

                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 148 || _channelId == 164)
                    {
                        _signalName = "KD2";
                    }
                }

                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 149 || _channelId == 165)
                    {
                        _signalName = "PID Interval";
                    }
                }

                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 150 || _channelId == 166)
                    {
                        _signalName = "Old Derivative Index";
                    }
                }

                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 151 || _channelId == 167)
                    {
                        _signalName = "PWM Interval";
                    }
                }

                // After 151/167 the list resumes at 153/169, so AO 152 and 168 keep the previous
                // name.
                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 153 || _channelId == 169)
                    {
                        _signalName = "Maximum Temperature";
                    }
                }

                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 154 || _channelId == 170)
                    {
                        _signalName = "RTD Calibration Gain";
                    }
                }
                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 155 || _channelId == 171)
                    {
                        _signalName = "PWM Direct Output";
                    }
                }
            }

            // if its AdvAd Temperature Controller, define the signal name based on the hardwareId used instead of default mapping for DPM type channels
            if (_submoduleType == HardwareSubmoduleType.AdvAdTempController)
            {
                // Short names for the AdvAdTempController submodule. A second block for the same
                // submodule further down runs later and overwrites any channel both blocks name,
                // such as AI channel 1.
                if (_channelType == HardwareChannelType.TemperatureChannel && _channelId == 1) 
                {
                    _signalName = "Temperature Control Channel";
                }

                if (_channelType == HardwareChannelType.DI && _channelId == 1)
                {
                    _signalName = "HEATER";
                }

                if (_channelType == HardwareChannelType.DI && _channelId == 2)
                {
                    _signalName = "T_LIMIT";
                }
                
                if (_channelType == HardwareChannelType.DI && _channelId == 3)
                {
                    _signalName = "OTS";
                }

                if (_channelType == HardwareChannelType.DI && _channelId == 145)
                {
                    _signalName = "RUNNING";
                }

                // This first AdvAdTempController block names single numbers only, with no +16
                // partners.
                if (_channelType == HardwareChannelType.DO && _channelId == 145)
                {
                    _signalName = "RUN_ENABLE";
                }

                if (_channelType == HardwareChannelType.AI && _channelId == 1)
                {
                    _signalName = "TEMP_MEASURED";
                }

                if (_channelType == HardwareChannelType.AI && _channelId == 145)
                {
                    _signalName = "TEMP_TARGET";
                }

                if (_channelType == HardwareChannelType.AI && _channelId == 146)
                {
                    _signalName = "TEMP_DEVIATION";
                }

                if (_channelType == HardwareChannelType.AO && _channelId == 2)
                {
                    _signalName = "MAX_DEVIATION";
                }

                if (_channelType == HardwareChannelType.AO && _channelId == 3)
                {
                    _signalName = "SETPOINT";
                }

                if (_channelType == HardwareChannelType.AO && _channelId == 153)
                {
                    _signalName = "TEMP_MAX";
                }
            }

            // if its a detector - TCD or FID
            if (_submoduleType == HardwareSubmoduleType.TCD) 
            {
                // events for "Invalid Unipolar Range in degrees"
                if (_channelType == HardwareChannelType.Detector)
                {
                    // Every detector channel on a TCD submodule is named from its number, so
                    // channel 2 gives "Detector Channel2".
                    _signalName = "Detector Channel" + this.ChannelId;
                }

                // Most TCD DI names are single numbers (145 to 155) rather than pairs; only 1/17
                // and 152/168 are paired.
                if (_channelType == HardwareChannelType.DI)
                {
                    if (_channelId == 1 || _channelId == 17)
                    {
                        _signalName = "Tone Offset bit status";
                    }
                }

                if (_channelType == HardwareChannelType.DI && _channelId == 145)
                {
                    _signalName = "Flame Sense ";
                }

                if (_channelType == HardwareChannelType.DI && _channelId == 146)
                {
                    _signalName = "Ignition in progress";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 147)
                {
                    _signalName = "Bias voltage";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 148)
                {
                    _signalName = "Gain alt";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 149)
                {
                    _signalName = "Spark igniter";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 150)
                {
                    _signalName = "Ignite signal";
                }
                if (_channelType == HardwareChannelType.DI)
                {
                    if (_channelId == 152 || _channelId == 168)
                    {
                        _signalName = "Unipolar detector data scaling (0:bipolar, 1:unipolar)";
                    }
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 153)
                {
                    _signalName = "Flame enabled";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 154)
                {
                    _signalName = "Bias enabled";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 155)
                {
                    _signalName = "Gain alt capable";
                }
                // TCD DO pairs run from 145/161 to 149/165, then 151/167 and 152/168. 150 and 166
                // are not named.
                if (_channelType == HardwareChannelType.DO)
                {
                    if (_channelId == 145 || _channelId == 161)
                    {
                        _signalName = "Enable Detector";
                    }
                }
                if (_channelType == HardwareChannelType.DO)
                {
                    if (_channelId == 146 || _channelId == 162)
                    {
                        _signalName = "Disable Balance (value is ignored)";
                    }
                }
                if (_channelType == HardwareChannelType.DO)
                {
                    if (_channelId == 147 || _channelId == 163)
                    {
                        _signalName = "Balance Request";
                    }
                }
                if (_channelType == HardwareChannelType.DO)
                {
                    if (_channelId == 148 || _channelId == 164)
                    {
                        _signalName = "Simulate Signal";
                    }
                }
                if (_channelType == HardwareChannelType.DO)
                {
                    if (_channelId == 149 || _channelId == 165)
                    {
                        _signalName = "Filter 50 hz";
                    }
                }

                if (_channelType == HardwareChannelType.DO)
                {
                    if (_channelId == 151 || _channelId == 167)
                    {
                        _signalName = "CONFIG_INFO_TEST";
                    }
                }

                if (_channelType == HardwareChannelType.DO)
                {
                    if (_channelId == 152 || _channelId == 168)
                    {
                        _signalName = "SCALE_INFO_TEST";
                    }
                }

                // DO 158 to 160 are single channels without +16 partners.
                if (_channelType == HardwareChannelType.DO && _channelId == 158)
                {
                    _signalName = "Gain alt select";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 159)
                {
                    _signalName = "Disable Bias";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 160)
                {
                    _signalName = "Manual Ignition";
                }
                // AI pairs run from 1/17 to 5/21, and 4/20 and 5/21 share the same spare name.
                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 1 || _channelId == 17)
                    {
                        _signalName = "Detector Signal";
                    }
                }
                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 2 || _channelId == 18)
                    {
                        _signalName = "Range low (for detector data scaling)";
                    }
                }
                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 3 || _channelId == 19)
                    {
                        _signalName = "Range high (for detector data scaling)";
                    }
                }
                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 4 || _channelId == 20)
                    {
                        _signalName = "Spare (for detector data scaling)";
                    }
                }
                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 5 || _channelId == 21)
                    {
                        _signalName = "Spare (for detector data scaling)";
                    }
                }
                // AI 9 is the only unpaired TCD AI name.
                if (_channelType == HardwareChannelType.AI && _channelId == 9)
                {
                    _signalName = "Mezzanine ID A/D";
                }
                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 145 || _channelId == 161)
                    {
                        _signalName = "Balance Signal (value is ignored)";
                    }
                }
                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 145 || _channelId == 161)
                    {
                        _signalName = "Sample Period";
                    }
                }
                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 146 || _channelId == 162)
                    {
                        _signalName = "Balance Limit (value is ignored)";
                    }
                }
            }
            // FID detector channels 1 and 2 get their own names; the remaining FID rules mirror
            // the TCD ones with fewer channels.
            if (_submoduleType == HardwareSubmoduleType.FID)
            {
                if (_channelType == HardwareChannelType.Detector && _channelId == 1)
                {
                    _signalName = "FID Detector";
                }
                if (_channelType == HardwareChannelType.Detector && _channelId == 2)
                {
                    _signalName = "TCD Detector";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 145)
                {
                    _signalName = "Flame Sense ";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 146)
                {
                    _signalName = "Ignite";
                }
                // FID DO names are the pairs 145/161 to 148/164 plus the single channels 159 and
                // 160; DO 149 and 158 are not named here.
                if (_channelType == HardwareChannelType.DO)
                {
                    if (_channelId == 145 || _channelId == 161)
                    {
                        _signalName = "Enable Detector";
                    }
                }
                if (_channelType == HardwareChannelType.DO)
                {
                    if (_channelId == 146 || _channelId == 162)
                    {
                        _signalName = "Disable Balance";
                    }
                }
                if (_channelType == HardwareChannelType.DO)
                {
                    if (_channelId == 147 || _channelId == 163)
                    {
                        _signalName = "Balance Request";
                    }
                }
                if (_channelType == HardwareChannelType.DO)
                {
                    if (_channelId == 148 || _channelId == 164)
                    {
                        _signalName = "Simulate Signal";
                    }
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 159)
                {
                    _signalName = "Disable Bias";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 160)
                {
                    _signalName = "Manual Ignition";
                }
                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 1 || _channelId == 17)
                    {
                        _signalName = "Detector Signal";
                    }
                }
                if (_channelType == HardwareChannelType.AI)
                {
                    if (_channelId == 145 || _channelId == 161)
                    {
                        _signalName = "Balance Signal";
                    }
                }
                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 145 || _channelId == 161)
                    {
                        _signalName = "Sample Period";
                    }
                }
                if (_channelType == HardwareChannelType.AO)
                {
                    if (_channelId == 146 || _channelId == 162)
                    {
                        _signalName = "Balance Limit";
                    }
                }
            }

            // New subsystems but old ui does not use different hardware ids
            if (_submoduleType == HardwareSubmoduleType.Adapter)
            {

                // Adapter channels are named individually, DI 1 to 8 and DO 1 to 16.
                if (_channelType == HardwareChannelType.DI && _channelId == 1)
                {
                    _signalName = "DI Channel 1";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 2)
                {
                    _signalName = "DI Channel 2";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 3)
                {
                    _signalName = "DI Channel 3";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 4)
                {
                    _signalName = "DI Channel 4";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 5)
                {
                    _signalName = "Purge Loss ";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 6)
                {
                    _signalName = "Heater";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 7)
                {
                    _signalName = "Overtemp Shutdown";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 8)
                {
                    _signalName = "Spare DI 1";
                }

                // DO 1 to 8 are relays, 9 is the alarm output, and 10 to 16 are spares.
                if (_channelType == HardwareChannelType.DO && _channelId == 1)
                {
                    _signalName = "Relay #1";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 2)
                {
                    _signalName = "Relay #2";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 3)
                {
                    _signalName = "Relay #3";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 4)
                {
                    _signalName = "Relay #4";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 5)
                {
                    _signalName = "Relay #5";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 6)
                {
                    _signalName = "Relay #6";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 7)
                {
                    _signalName = "Relay #7";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 8)
                {
                    _signalName = "Relay #8";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 9)
                {
                    _signalName = "Alarm Output";
                }

                if (_channelType == HardwareChannelType.DO && _channelId == 10)
                {
                    _signalName = "Spare DO 1";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 11)
                {
                    _signalName = "Spare DO 2";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 12)
                {
                    _signalName = "Spare DO 3";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 13)
                {
                    _signalName = "Spare DO 4";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 14)
                {
                    _signalName = "Spare DO 5";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 15)
                {
                    _signalName = "Spare DO 6";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 16)
                {
                    _signalName = "Spare DO 7";
                }
            }


            // New subsystems but old ui does not use different hardware ids --> they all have same id structure
            if (_submoduleType == HardwareSubmoduleType.DetectorInterfaceBoard || _submoduleType == HardwareSubmoduleType.FIDCard)
            {

                // Both submodule types share the same four names.
                if (_channelType == HardwareChannelType.DI && _channelId == 1)
                {
                    _signalName = "Flame Sense";
                }
                // DO 4, AO 5 and AO 6 are the only output names; all other channels keep the
                // previous name.
                if (_channelType == HardwareChannelType.DO && _channelId == 4)
                {
                    _signalName = "Gain";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 5)
                {
                    _signalName = "Detector Balance";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 6)
                {
                    _signalName = "ITC Balance";
                }
            }

            // Plain I/O cards name every channel "Channel n" regardless of channel type, so
            // channel 4 gives "Channel 4".
            if (_submoduleType == HardwareSubmoduleType.AOCard)
            {
                _signalName = "Channel " + _channelId;
            }

            if (_submoduleType == HardwareSubmoduleType.AICard)
            {
                _signalName = "Channel " + _channelId;
            }

            if (_submoduleType == HardwareSubmoduleType.DICard)
            {
                _signalName = "Channel " + _channelId;
            }

            if (_submoduleType == HardwareSubmoduleType.DOCard)
            {
                _signalName = "Channel " + _channelId;
            }

            // Second AdvAdTempController block, laid out as AI 1 to 8, DI 9 to 12, AO 13 to 20 and
            // DO 21 to 24. Because it runs after the first block, its names win wherever both
            // blocks match, while channels only the first block names keep those names.
            if (_submoduleType == HardwareSubmoduleType.AdvAdTempController) 
            {
                // AI 1 to 3 describe channel A and AI 5 to 7 describe channel B; AI 4 and 8 are
                // shared values.
                if (_channelType == HardwareChannelType.AI && _channelId == 1)
                {
                    _signalName = "Temperature of Channel A";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 2)
                {
                    _signalName = "Temperature Deviation";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 3)
                {
                    _signalName = "Temperature Set Point";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 4)
                {
                    _signalName = "Full scale (+10V) Reference";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 5)
                {
                    _signalName = "Temperature of Channel B";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 6)
                {
                    _signalName = "Temperature Deviation";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 7)
                {
                    _signalName = "Temperature Set Point";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 8)
                {
                    _signalName = "Minimum Temperature";
                }

                if (_channelType == HardwareChannelType.DI && _channelId == 9)
                {
                    _signalName = "Channel A Ramp Active";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 10)
                {
                    _signalName = "Channel B Ramp Active";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 11)
                {
                    _signalName = "Over Temperature Alarm";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 12)
                {
                    _signalName = "Unused";
                }

                // AO 13 to 15 configure channel A, 16 to 18 configure channel B, and 19 and 20 are
                // unused.
                if (_channelType == HardwareChannelType.AO && _channelId == 13)
                {
                    _signalName = "Channel A Initial Temperature";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 14)
                {
                    _signalName = "Channel A Final Temperature";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 15)
                {
                    _signalName = "Channel A Ramp Rate";
                }

                if (_channelType == HardwareChannelType.AO && _channelId == 16)
                {
                    _signalName = "Channel B Initial Temperature";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 17)
                {
                    _signalName = "Channel B Final Temperature";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 18)
                {
                    _signalName = "Channel B Ramp Rate";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 19)
                {
                    _signalName = "Unused";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 20)
                {
                    _signalName = "Unused";
                }

                if (_channelType == HardwareChannelType.DO && _channelId == 21)
                {
                    _signalName = "Channel A Start Ramp";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 22)
                {
                    _signalName = "Channel B Start Ramp";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 23)
                {
                    _signalName = "Unused";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 24)
                {
                    _signalName = "Unused";
                }
            }

            // TC3 uses the same layout as the block above (AI 1 to 8, DI 9 to 12, AO 13 to 20, DO
            // 21 to 24), with only channel A in use.
            if (_submoduleType == HardwareSubmoduleType.TC3) 
            {
                if (_channelType == HardwareChannelType.AI && _channelId == 1)
                {
                    _signalName = "Channel A Temperature ";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 2)
                {
                    _signalName = "Channel A Temperature Deviation";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 3)
                {
                    _signalName = "Channel A Temperature Set Point";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 4)
                {
                    _signalName = "Not Used";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 5)
                {
                    _signalName = "Channel A Temperature Limit";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 6)
                {
                    _signalName = "Channel A Hardware interlock Status";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 7)
                {
                    _signalName = "Not Used";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 8)
                {
                    _signalName = "Minimum Temperature (Ground Reference)";
                }

                if (_channelType == HardwareChannelType.DI && _channelId == 9)
                {
                    _signalName = "Channel A Ramp Active";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 10)
                {
                    _signalName = "Not Used";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 11)
                {
                    _signalName = "Over Temperature Alarm";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 12)
                {
                    _signalName = "Unused";
                }

                if (_channelType == HardwareChannelType.AO && _channelId == 13)
                {
                    _signalName = "Channel A Initial Temperature";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 14)
                {
                    _signalName = "Channel A Final Temperature";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 15)
                {
                    _signalName = "Channel A Ramp Rate";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 16)
                {
                    _signalName = "Channel A Temp Limit";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 17)
                {
                    _signalName = "Not Used";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 18)
                {
                    _signalName = "Not Used";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 19)
                {
                    _signalName = "Not Used";
                }
                if (_channelType == HardwareChannelType.AO && _channelId == 20)
                {
                    _signalName = "Not Used";
                }

                if (_channelType == HardwareChannelType.DO && _channelId == 21)
                {
                    _signalName = "Channel A Start Ramp";       
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 22)
                {
                    _signalName = "Not Used";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 23)
                {
                    _signalName = "Not Used";
                }
                if (_channelType == HardwareChannelType.DO && _channelId == 24)
                {
                    _signalName = "Not Used";
                }
            }

            // This block tests the module type rather than the submodule and runs last, so it
            // overrides every earlier rule. It names DI 1 to 25 and AI 1 to 18.
            if (_moduleType == HardwareModuleType.Quantra) 
            {
                if (_channelType == HardwareChannelType.DI && _channelId == 1)
                {
                    _signalName = "Beam On";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 2)
                {
                    _signalName = "Filament Selection";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 3)
                {
                    _signalName = "Integration Selection";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 4)
                {
                    _signalName = "Reflection On";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 5)
                {
                    _signalName = "Integration Complete";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 6)
                {
                    _signalName = "Filament Current Regulated";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 7)
                {
                    _signalName = "Filament Current Fault";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 8)
                {
                    _signalName = "Filament Current Too Low";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 9)
                {
                    _signalName = "Filament Open";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 10)
                {
                    _signalName = "Trap Mode";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 11)
                {
                    _signalName = "Quadruple Enable";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 12)
                {
                    _signalName = "Pump Power On";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 13)
                {
                    _signalName = "Trap Mode";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 14)
                {
                    _signalName = "Ion Pump Over Current";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 15)
                {
                    _signalName = "Ion Pump Under Voltage";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 16)
                {
                    _signalName = "Reed Relay Driver State (Normally Open)";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 17)
                {
                    _signalName = "Reed Relay Driver State (Normally Closed)";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 18)
                {
                    _signalName = "Inlet Temperature Regulated";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 19)
                {
                    _signalName = "Valve Base Temperature Regulated";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 20)
                {
                    _signalName = "Oven Temperature Regulated";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 21)
                {
                    _signalName = "Inlet Over Temperature";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 22)
                {
                    _signalName = "Valve Base Over Temperature";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 23)
                {
                    _signalName = "Oven Over Temperature";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 24)
                {
                    _signalName = "Remote Sample State";
                }
                if (_channelType == HardwareChannelType.DI && _channelId == 25)
                {
                    _signalName = "Trap1/Trap2/EC2 Fault";
                }

                // AI names run from 1 to 18; AI 19 and above keep the previous name.
                if (_channelType == HardwareChannelType.AI && _channelId == 1)
                {
                    _signalName = "Integrator Set Point";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 2)
                {
                    _signalName = "Beam Current Set Point";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 3)
                {
                    _signalName = "Electron Energy";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 4)
                {
                    _signalName = "Last Trap Voltage";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 5)
                {
                    _signalName = "Source Voltage Positive";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 6)
                {
                    _signalName = "Source Voltage Negative";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 7)
                {
                    _signalName = "Post Amplifier Gain";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 8)
                {
                    _signalName = "Ion Pump Vsense";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 9)
                {
                    _signalName = "Ion Pump Isense";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 10)
                {
                    _signalName = "Inlet Temperature";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 11)
                {
                    _signalName = "Valve Base Temperature";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 12)
                {
                    _signalName = "Oven Temperature";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 13)
                {
                    _signalName = "Magnetic Field";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 14)
                {
                    _signalName = "Calibrated Magnetic Field";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 15)
                {
                    _signalName = "Corrected Magnet Field";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 16)
                {
                    _signalName = "Amplifier Temperature Sense";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 17)
                {
                    _signalName = "Over Temperature At Calibration";
                }
                if (_channelType == HardwareChannelType.AI && _channelId == 18)
                {
                    _signalName = "Cell Geometry Constant";
                }
            }


            // end of method
            return _signalName;
        }


        /// <summary>
        /// Determines and returns an identifier string for a SVCM Valve Channel Id and "" for anything else
        /// </summary>
        private string GetSvcmId()
        {
            // Only DO channels get an SVCM id. For other channel types the cached field is
            // returned as it stands.
            if (_channelType == HardwareChannelType.DO)
            {
                if (_moduleType == HardwareModuleType.PECM_PCO)
                {
                    // PCO valves use a base text plus a group digit, and the DO channel number
                    // picks the group.
                    _svcmId = "PCO SVCM";
                    // 41 to 48 is group 1, 31 to 38 is group 2, and 51 to 58 is group 3, so
                    // channel 43 gives "PCO SVCM1". A DO channel outside these ranges keeps "PCO
                    // SVCM" without a digit.
                    if (_channelId >= 41 && _channelId <= 48)
                    {
                        _svcmId += "1";
                    }

                    if (_channelId >= 31 && _channelId <= 38)
                    {
                        _svcmId += "2";
                    }

                    if (_channelId >= 51 && _channelId <= 58)
                    {
                        _svcmId += "3";
                    }
                }

                // On an SVCM module every DO channel gets the module slot appended, so slot 2
                // gives "PECM SVCM2".
                if (_moduleType == HardwareModuleType.SVCM)
                {
                    _svcmId = "PECM SVCM";
                    _svcmId += this.ModuleSlot;
                }
            }
            // The result is cached in _svcmId, where ToString and the next call see it.
            return _svcmId;
        }

        /// <summary>
        /// Determines and returns an proposed name string like in the old zoran protocol.
        /// </summary>
        private string GetProposedName()
        {
            // Starts empty. Each later matching block replaces or extends the name, so the last
            // matching block wins.
            var proposedName = string.Empty;

            // extract known details from the id
            if (_moduleType == HardwareModuleType.SAM)
            {
                // SAM TCD controllers are numbered from ProposedId + 1. For a detector channel
                // ProposedId is PIC - 1, so PIC 2 gives "TCD_2". On a channel type with no
                // proposed id, ProposedId is -1 and the name becomes "TCD_0".
                if (_submoduleType == HardwareSubmoduleType.SAMTCDController)
                {
                    proposedName = "TCD_" + (this.ProposedId + 1);
                }

                if (_channelType == HardwareChannelType.PressureController)
                {
                    // For SAM pressure channels ProposedId is 27 + slot * 2 + PIC, and its last
                    // digit plus 1 becomes the number. Slot 1 with PIC 2 gives 31, so the name is
                    // "EPC_2".
                    proposedName = "EPC_" + ((this.ProposedId % 10) + 1);
                }

                if (_channelType == HardwareChannelType.TemperatureChannel)
                {
                    // For SAM temperature channels ProposedId is 17 + slot * 2 + PIC. Slot 1 with
                    // PIC 1 gives 20, so the name is "ETC_1".
                    proposedName = "ETC_" + ((this.ProposedId % 10) + 1);
                }
            }

            // DPM detector names come from the helpers below, each starting from the empty name.
            if (_moduleType == HardwareModuleType.DPM)
            {
                if (_submoduleType == HardwareSubmoduleType.TCD)
                {
                    proposedName = GetEightCellTcdName(proposedName);
                }
                // FID, FIL and FPD all go through the flame-detector helper, and its letters
                // depend on slot and channel.
                if (((_submoduleType == HardwareSubmoduleType.FID) || (_submoduleType == HardwareSubmoduleType.FIL) || (_submoduleType == HardwareSubmoduleType.FPD)))
                {
                    proposedName = GetFlameDetectorName(proposedName);
                }
                // Channels that are neither detector nor temperature get their channel type
                // appended, so a DI channel on a TCD yields a name like "LL2_TD_DI". This also
                // runs when neither helper applied, which gives "_DI" alone.
                if ((_channelType != HardwareChannelType.Detector) && (_channelType != HardwareChannelType.TemperatureChannel))
                {
                    proposedName = proposedName + "_" + _channelType.ToString();
                }
            }

            // PECM_PCO with the PowerEntryController submodule takes its valve name from
            // GetSvcmName.
            if ((_moduleType == HardwareModuleType.PECM_PCO) && (_submoduleType == HardwareSubmoduleType.PowerEntryController))
            {
                proposedName = GetSvcmName(proposedName);
            }

            // EPC pressure controller boards use the EPC-slot-channel form.
            if ((_moduleType == HardwareModuleType.EPC) && (_submoduleType == HardwareSubmoduleType.PressureController))
            {
                proposedName = GetEpcName(proposedName);
            }

            // Temperature controller naming applies to any module type.
            // GetTemperatureControllerName replaces the name only for PECM_PCO slot 7 and for DPM;
            // otherwise it keeps what was built above and may append the channel type.
            if (_submoduleType == HardwareSubmoduleType.TemperatureController)
            {
                proposedName = GetTemperatureControllerName(proposedName);
            }

            // The CAN check and the SNE check come last, so their names replace anything built
            // earlier.
            if (_submoduleType == HardwareSubmoduleType.CAN)
            {
                proposedName = GetCanName(proposedName);
            }

            // SNE module ids get "SNE_" names even if a temperature controller rule set a name
            // before.
            if (_moduleType == HardwareModuleType.SNE)
            {
                proposedName = GetSneName(proposedName);
            }
            return proposedName;
        }

        /// <summary>
        /// Joins prefix, channel type name, slot and channel with no separators, so DO on slot 2,
        /// channel 129 gives "CAN_DO2129". The incoming name is ignored.
        /// </summary>
        private string GetCanName(string proposedName)
        {
            proposedName = "CAN_" + _channelType.ToString() + _moduleSlot.ToString() + _channelId.ToString();
            return proposedName;
        }

        private string GetSneName(string proposedName)
        {
            // Same pattern without the slot, so DO channel 1 gives "SNE_DO1".
            proposedName = "SNE_" + _channelType.ToString() + _channelId.ToString();
            return proposedName;
        }

        private string GetTemperatureControllerName(string proposedName)
        {
            // On PECM_PCO slot 7, channels 1 and 2 get the fixed names LOVEN and ROVEN, and any
            // other channel gets "TempCtrl" plus its number.
            if (_moduleType == HardwareModuleType.PECM_PCO && _moduleSlot == 7)
            {
                if (_channelId == 1)
                {
                    proposedName = "LOVEN";

                }
                else if (_channelId == 2)
                {
                    proposedName = "ROVEN";
                }
                else
                {
                    proposedName = "TempCtrl" + _channelId;
                }
            }

            if (_moduleType == HardwareModuleType.DPM)
            {
                // DPM slots 1, 2 and 3 become L, C and R prefixes; any other slot gets the plain
                // DPM prefix.
                switch (_moduleSlot)
                {
                    case 1:
                        {
                            proposedName = "L_DPM_TempCtrl" + _channelId;
                            break;
                        }
                    case 2:
                        {
                            proposedName = "C_DPM_TempCtrl" + _channelId;
                            break;
                        }
                    case 3:
                        {
                            proposedName = "R_DPM_TempCtrl" + _channelId;
                            break;
                        }
                    default:
                        {
                            proposedName = "DPM_TempCtrl" + _channelId;
                            break;
                        }
                }
            }

            // Appended for every module type, including ones that kept the incoming name: DPM slot
            // 2, DI channel 1 gives "C_DPM_TempCtrl1_DI".
            if (_channelType != HardwareChannelType.TemperatureChannel)
            {
                proposedName = proposedName + "_" + _channelType.ToString();
            }

            return proposedName;
        }

        private string GetEpcName(string proposedName)
        {
            // Slot 3, channel 2 gives "EPC-3-2", and AI channel 145 on slot 1 gives
            // "EPC-1-145_AI".
            proposedName = "EPC-" + _moduleSlot.ToString() + "-" + _channelId.ToString();
            if (_channelType != HardwareChannelType.PressureController)
            {
                proposedName = proposedName + "_" + _channelType.ToString();
            }
            return proposedName;
        }
        
        private string GetSvcmName(string proposedName)
        {
            // The incoming name is replaced. A number is appended only for the DO valve ranges
            // below.
            proposedName = "SVCM";

            // Channels 41 to 49 minus 30 give 11 to 19, so the first digit matches SVCM id group 1
            // and the second digit is the valve; 43 gives "SVCM13".
            if (_channelId > 40 && _channelId < 50)
            {
                int tmp = _channelId - 30;
                proposedName = proposedName + tmp.ToString();
            }

            // Channels 31 to 39 minus 10 give 21 to 29, which is group 2; 33 gives "SVCM23".
            if (_channelId > 30 && _channelId < 40)
            {
                int tmp = _channelId - 10;
                proposedName = proposedName + tmp.ToString();
            }

            // Channels 51 to 59 minus 20 give 31 to 39, which is group 3; 53 gives "SVCM33".
            if (_channelId > 50 && _channelId < 60)
            {
                int tmp = _channelId - 20;
                proposedName = proposedName + tmp.ToString();
            }

            // Channels below 20 append after the base text, giving "SVCMSVCM_NonValve". Numbers 20
            // to 30, 40, 50, and 60 or more leave plain "SVCM".
            if (_channelId < 20)
            {
                proposedName = proposedName + "SVCM_NonValve";
            }
            return proposedName;
        }
        
        private string GetFlameDetectorName(string proposedName)
        {
            // Slots 1 to 3 add L, C or R; other slots add nothing.
            switch (_moduleSlot)
            {
                case 1:
                    {
                        proposedName = proposedName + "L";
                        break;
                    }

                case 2:
                    {
                        proposedName = proposedName + "C";
                        break;
                    }

                case 3:
                    {
                        proposedName = proposedName + "R";
                        break;
                    }
            }

            // FIL always adds "1_FD", so slot 1 gives "L1_FD". FID and FPD name channel 1 after
            // the detector type and number other channels as FD plus channel - 1, so slot 2, FID
            // channel 3 gives "C_FD2".
            switch (_submoduleType)
            {
                case HardwareSubmoduleType.FIL:
                    {
                        proposedName = proposedName + "1_FD";
                        break;
                    }
                case HardwareSubmoduleType.FID:
                    {
                        if (_channelId == 1)
                        {
                            proposedName = proposedName + "_FID";
                        }
                        else
                        {
                            proposedName = proposedName + "_FD" + (_channelId - 1);
                        }
                        break;
                    }
                case HardwareSubmoduleType.FPD:
                    {
                        if (_channelId == 1)
                        {
                            proposedName = proposedName + "_FPD";
                        }
                        else
                        {
                            proposedName = proposedName + "_FD" + (_channelId - 1);
                        }
                        break;
                    }
            }
            return proposedName;
        }
        
        private string GetEightCellTcdName(string proposedName)
        {
            // The name is built from the slot letter, then the side letter, then the cell number,
            // then "_TD".
            switch (_moduleSlot)
            {
                case 1:
                    {
                        proposedName = proposedName + "L";
                        break;
                    }

                case 2:
                    {
                        proposedName = proposedName + "C";
                        break;
                    }

                case 3:
                    {
                        proposedName = proposedName + "R";
                        break;
                    }
            }

            // Channel 2 adds L and channel 1 adds R; other channels add no side letter.
            switch (_channelId)
            {
                // Left
                case 2:
                    {
                        proposedName = proposedName + "L";
                        break;
                    }

                // Right
                case 1:
                    {
                        proposedName = proposedName + "R";
                        break;
                    }
            }

            // PIC 2 to 4 add 1 to 3, and PIC 1 adds nothing. Slot 1, channel 2, PIC 3 gives
            // "LL2_TD", and slot 3, channel 1, PIC 1 gives "RR_TD".
            switch (_picNumber)
            {
                case 2:
                    {
                        proposedName = proposedName + "1";
                        break;
                    }
                case 3:
                    {
                        proposedName = proposedName + "2";
                        break;
                    }
                case 4:
                    {
                        proposedName = proposedName + "3";
                        break;
                    }
            }

            // add suffix
            proposedName = proposedName + "_TD";
            return proposedName;
        }

        /// <summary>
        /// Determines and returns an proposed Id for components like Temperature Controllers.
        /// They are rendered within the GC Plugins in an extra tree node directly under the generic Box Node with physical order.
        /// </summary>
        private int GetProposedId()
        {
            // -1 is returned for empty ids and for every channel type or module not handled below.
            int proposedId = -1; // ui will use order

            // no valid data work?
            if (_hardwareId != null && _hardwareId != "")
            {
                // is this SAM Common  TCs  and PCs
                switch (_channelType)
                {
                    case HardwareChannelType.TemperatureChannel:
                        {
                            // The two literal ids get the fixed numbers 26 and 27. The comparison
                            // is against _hardwareId, which still carries any analyzer prefix, so
                            // a prefixed form of these ids takes the default formula.
                            switch (_hardwareId)
                            {
                                case "11:4-4.7-1.6.1":
                                    {
                                        proposedId = 26;
                                        break;
                                    }
                                case "11:4-4.7-1.6.2":
                                    {
                                        proposedId = 27;
                                        break;
                                    }
                                default:
                                    {
                                        if (this.ModuleType != HardwareModuleType.SAM)
                                        {
                                            // Non-SAM modules use 25 - slot * 2 + channel, so slot
                                            // 3, channel 1 gives 20.
                                            proposedId = 25 - (this._moduleSlot * 2) + _channelId;
                                        }
                                        else
                                        {
                                            // SAM uses 17 + slot * 2 + PIC, so slot 1, PIC 2 gives
                                            // 21.
                                            proposedId = 17 + (this._moduleSlot * 2) + _picNumber;
                                        }
                                        break;
                                    }
                            }
                            break;
                        }
                    case HardwareChannelType.PressureController:
                        {
                            if (this.ModuleType != HardwareModuleType.SAM)
                            {
                                // A non-SAM pressure channel uses 27 + slot * 2 + channel, so slot
                                // 1, channel 2 gives 31. SAM uses PIC in place of the channel.
                                proposedId = 27 + (this._moduleSlot * 2) + _channelId;
                            }
                            else
                            {
                                proposedId = 27 + (this._moduleSlot * 2) + _picNumber;
                            }
                            break;
                        }

                    // detector as seconrd Id for single TCD
                    case HardwareChannelType.Detector:
                        {
                            // Detector numbering depends on the submodule; other submodule types
                            // leave -1.
                            switch (_submoduleType)
                            {

                                case HardwareSubmoduleType.TCD:
                                    {
                                        // Six ids per slot: channel 2 takes offsets 0 to 2 and
                                        // channel 1 offsets 3 to 5, plus PIC - 1. Slot 2, channel
                                        // 1, PIC 3 gives 6 + 3 + 2 = 11.
                                        proposedId = ((_moduleSlot - 1) * 6 + (2 - _channelId) * 3 + (_picNumber - 1));
                                        break;
                                    }

                                case HardwareSubmoduleType.FPD:
                                case HardwareSubmoduleType.FID:
                                case HardwareSubmoduleType.FIL:
                                    {
                                        // Flame detectors take six ids per slot plus the channel
                                        // number, so slot 2, channel 1 gives 7.
                                        proposedId = ((_moduleSlot - 1) * 6 + (_channelId));
                                        break;
                                    }

                                case HardwareSubmoduleType.SAMTCDController:
                                    {
                                        // SAM TCD controllers count PIC from 0, so PIC 1 gives 0.
                                        proposedId = _picNumber - 1;
                                        break;
                                    }
                            }
                            break;
                        }

                    // PCO and SVCM already done in SVCM ID determinations. Just reuse
                    case HardwareChannelType.DO:
                        {
                            // PECM_PCO valve DOs are renumbered by group using the last digit. 41
                            // to 48 give 1 to 8, 31 to 38 give 9 to 16, and 51 to 58 give 17 to
                            // 24; for example 43 gives 3, 33 gives 11 and 53 gives 19.
                            if (this._moduleType == HardwareModuleType.PECM_PCO)
                            {
                                if ((_channelId > 30) && (_channelId < 40))
                                {
                                    proposedId = (_channelId % 10) + 8;
                                }
                                else if ((_channelId > 50) && (_channelId < 60))
                                {
                                    proposedId = (_channelId % 10) + 16;
                                }
                                else if ((_channelId > 40) && (_channelId < 50))
                                {
                                    proposedId = (_channelId % 10);
                                }
                            }
                            break;
                        }
                }
            }

            // end of method
            return proposedId;
        }

        /// <summary>
        /// determines wether an instance of a Channel will own controllers like EPC/TC/TCD/FID/FIL/FPD
        /// </summary>
        public static bool IsControllerOwned(HardwareIdDecoder hardwareIdDecoded)
        {
            // False for null and for any submodule type outside the six controller and detector
            // types.
            bool retVal = false;

            // valid instance?
            if (hardwareIdDecoded != null)
            {
                // check for the different instances of controllers which have to own the controller channel includung detectors
                if ((hardwareIdDecoded.SubmoduleType == HardwareSubmoduleType.PressureController) ||
                    (hardwareIdDecoded.SubmoduleType == HardwareSubmoduleType.TemperatureController) ||
                    (hardwareIdDecoded.SubmoduleType == HardwareSubmoduleType.FIL) ||
                    (hardwareIdDecoded.SubmoduleType == HardwareSubmoduleType.TCD) ||
                    (hardwareIdDecoded.SubmoduleType == HardwareSubmoduleType.FID) ||
                    (hardwareIdDecoded.SubmoduleType == HardwareSubmoduleType.FPD))
                {
                    // Only the submodule type is checked, so module type and channel type do not
                    // matter.
                    retVal = true;
                }
            }

            // end of method. return retVal
            return retVal;
        }

        #endregion Methods_implementation
        // #### END regions Methods ####


        /// <summary>
        /// Gets the module id for this channel
        /// </summary>
        /// <remarks> 
        /// This method exposes the module id for the current channel, 
        /// which is an address component. Module id serves for elements
        /// who instantiate the front part of the Zoran stack
        /// </remarks>
        public string ModuleId
        {
            get
            {
                // Rebuilds the module-level part of the id. BoxId * 10 + SneSlotId is added as
                // integers before the string starts, so box 1 and slot 1 give 11, and % 1000
                // undoes the submodule packing, turning 4004 into 4. For example, "12:5-3.2-1.6.1"
                // gives "12:5-3.2-1".
                var moduleId = this.BoxId * 10 + this.SneSlotId + ":" + (int)this.ModuleType + "-" +
                                ((int)this.SubmoduleType % 1000) + "." + this.ModuleSlot + "-" + this.PicNumber;
                // This one computed id is returned with 4 in place of 3 as the module type; every
                // other id is returned as built.
                if (moduleId.Equals("11:3-4.7-1"))
                    return "11:4-4.7-1";
                return moduleId;
            }
        }

    }
}
