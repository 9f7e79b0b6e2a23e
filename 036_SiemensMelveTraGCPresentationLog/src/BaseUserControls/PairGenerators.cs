/*
 * Builds lists of id and display-text pairs from GcAnalyzer and GcApplication model objects, one
 * pair class per kind of model item, as choices for selection lists. Each class hides its
 * constructors and offers static BuildList factories that walk one model collection and wrap each
 * item, most of them ordered by id. The other factories call BuildList first and then add one
 * extra entry, such as an all, none or "---" choice, at the front or at the end depending on the
 * class. A null analyzer or application gives an empty list, to which that extra entry is still
 * added.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.Model;
    using Siemens.MelveTra.GC.PresentationLogic.UiBase;

    public class AppInfoPair : IdValuePair<string, string>
    {
        #region Constructors

        /// <summary>
        /// The numeric id is turned into a string here, so the later sort in BuildList compares
        /// text, not numbers.
        /// </summary>
        private AppInfoPair(GcApplicationInfo info)
            : base(info.Id.ToString(), info.Name) { }

        /// <summary>
        /// The "-1" id marks the all-applications entry that BuildListWithAdditional puts first.
        /// </summary>
        private AppInfoPair()
            : base("-1", MessageBuilder.BuildMessage("steCaption_AppInfoPair_AllApplications")) { }

        /// <summary>
        /// Same caption as the parameterless constructor, but the caller picks the id;
        /// BuildList_Allow_0 uses it with "0".
        /// </summary>
        private AppInfoPair(string defAppId)
            : base(defAppId, MessageBuilder.BuildMessage("steCaption_AppInfoPair_AllApplications")) { }

        /// <summary>
        /// Takes any id and text, which lets BuildListAllowNull add an entry whose id is null.
        /// </summary>
        private AppInfoPair(string id, string value)
            : base(id, value) { }

        #endregion //Constructors

        public static List<AppInfoPair> BuildList(GcAnalyzer analyzer)
        {
            // The early return makes the later null check always true when reached.
            if (analyzer == null)
            {
                return new List<AppInfoPair>();
            }

            var list = new List<AppInfoPair>();
            if (analyzer != null)
            {
                foreach (var info in analyzer.ApplicationInfoList)
                {
                    list.Add(new AppInfoPair(info));
                }
            }

			// Ids are strings, so the order is textual: ids 9 and 10 come out as "10" before "9".
			return list.OrderBy(p => p.Id).ToList();
        }

        public static List<AppInfoPair> BuildListWithAdditional(GcAnalyzer analyzer)
        {
            var list = BuildList(analyzer);
            // Inserted after sorting, so the all-applications entry stays first whatever its id.
            list.Insert(0, new AppInfoPair());
            return list;
        }

        public static List<AppInfoPair> BuildList_Allow_0(GcAnalyzer analyzer)
        {
            var list = BuildList(analyzer);
            // Same caption as BuildListWithAdditional, but the id is "0" instead of "-1".
            list.Insert(0, new AppInfoPair("0"));
            return list;
        }

        public static List<AppInfoPair> BuildListAllowNull(GcAnalyzer analyzer)
        {
            var list = BuildList(analyzer);
            // A null id paired with "---" lets a binding represent no application selected.
            list.Insert(0, new AppInfoPair(null, "---"));
            return list;
        }
    }

	public class StreamInfoPair : IdValuePair<string, string>
	{
		#region Constructors

		/// <summary>
		/// As in AppInfoPair, the id becomes text, so ids 2 and 10 are sorted as "10", "2".
		/// </summary>
		private StreamInfoPair(int id, string name)
			: base(id.ToString(), name)
		{
		}

		#endregion //Constructors

		public static List<StreamInfoPair> BuildList(GcApplication application)
		{
			var list = new List<StreamInfoPair>();

			if (application != null)
			{
				foreach (var stream in application.StreamList)
				{
					list.Add(new StreamInfoPair(stream.Id, stream.Name));
				}
			}

			return list.OrderBy(p => p.Id).ToList();
		}

		public static List<StreamInfoPair> BuildListWithAdditional(GcApplication application)
		{
			var list = BuildList(application);
			list.Insert(0, new StreamInfoPair(-1, MessageBuilder.BuildMessage("steCaption_StreamInfoPair_NoSpecificStream")));
			return list;
		}
	}

	public class SequenceInfoPair : IdValuePair<int?, string>
	{
		#region Constructors

		/// <summary>
		/// The id stays an int?, so the sort in BuildList is numeric and a null id is a possible
		/// value.
		/// </summary>
		private SequenceInfoPair(int? id, string name)
			: base(id, name)
		{
		}

		#endregion //Constructors

		public static List<SequenceInfoPair> BuildList(GcApplication application)
		{
			var list = new List<SequenceInfoPair>();

			if (application != null)
			{
				foreach (var sequence in application.SequenceList)
				{
					list.Add(new SequenceInfoPair(sequence.Id, sequence.Name));
				}
			}

			return list.OrderBy(p => p.Id).ToList();
		}

		public static List<SequenceInfoPair> BuildListWithAdditional(GcApplication application)
		{
			var list = BuildList(application);
			// default(int?) is null, so the no-sequence entry is the one without an id, placed at
			// the front.
			list.Insert(0, new SequenceInfoPair(default(int?), MessageBuilder.BuildMessage("steCaption_SequenceInfoPair_NoSequence")));
			return list;
		}
	}

	public class AnalyzerInfoPair : IdValuePair<string, string>
	{
		#region Constructors

		/// <summary>
		/// Nullable ToString gives an empty string for a null id, so the extra entries of this
		/// class carry "" rather than null.
		/// </summary>
		private AnalyzerInfoPair(int? id, string name)
			: base(id.ToString(), name)
		{
		}

		#endregion //Constructors

		public static List<AnalyzerInfoPair> BuildList(GcAnalyzer analyzer)
		{
			var list = new List<AnalyzerInfoPair>();

			if (analyzer == null)
			{
				return list;
			}

			// Sorting happens on the numeric Id before it is turned into text, so 2 comes before
			// 10 here, unlike AppInfoPair and StreamInfoPair.
			foreach (var remoteAnalyzer in analyzer.RemoteAnalyzerList.OrderBy(p => p.Id))
			{
				// The display text shows the name followed by the address in parentheses.
				string value = string.Format("{0} ({1})", remoteAnalyzer.Name, remoteAnalyzer.IpAdddress);
				list.Add(new AnalyzerInfoPair(remoteAnalyzer.Id, value));
			}

			return list;
		}

		public static List<AnalyzerInfoPair> BuildListWithAdditional(GcAnalyzer analyzer)
		{
			var list = BuildList(analyzer);
			list.Insert(0, new AnalyzerInfoPair(default(int?), MessageBuilder.BuildMessage("steCaption_AnalyzerInfoPair_NoAnalyzer")));
			return list;
		}

		public static List<AnalyzerInfoPair> BuildListAllowNull(GcAnalyzer analyzer)
		{
			var list = BuildList(analyzer);
			list.Insert(0, new AnalyzerInfoPair(default(int?), "---"));
			return list;
		}

		/// <summary>
		/// idForCurrent defaults to 0, so the current-analyzer entry gets id "0" unless the caller
		/// passes another id.
		/// </summary>
		public static List<AnalyzerInfoPair> BuildListWithAdditionalCurrent(GcAnalyzer analyzer, int idForCurrent = 0/*RQ_Analyzer_ID_0_is_allowed*/)
		{
			var list = BuildList(analyzer);
			// The caption key, a default text with a {0} placeholder and idForCurrent are all
			// handed to MessageBuilder to build the entry text.
			list.Insert(0, new AnalyzerInfoPair(idForCurrent, /*RQ_Analyzer_ID_0_is_allowed*/MessageBuilder.BuildMessage("steCaption_AnalyzerInfoPair_CurrentAnalyzer", "Current Analyzer ({0})", idForCurrent)));
			return list;
		}
	}

	public class LimitInfoPair : IdValuePair<string, string>
	{
		#region Constructors

		private LimitInfoPair(int? id, string name)
			: base(id.ToString(), name)
		{
		}

		#endregion //Constructors

		public static List<LimitInfoPair> BuildList(GcApplication application)
		{
			var list = new List<LimitInfoPair>();

			if (application != null)
			{
				// Limits are ordered by numeric Id before conversion, so the list order is
				// numeric.
				foreach (var limit in application.LimitList.OrderBy(p => p.Id))
				{
					list.Add(new LimitInfoPair(limit.Id, limit.Name));
				}
			}

			return list;
		}

		public static List<LimitInfoPair> BuildListWithAdditional(GcApplication application)
		{
			var list = BuildList(application);
			// The "---" entry goes at the end, not the front, and its id is the empty string from
			// a null int?.
			list.Add(new LimitInfoPair(default(int?), "---"));
			return list;
		}
	}

    public class AnalogOutputInfoPair : IdValuePair<string, string>
    {
        #region Constructors

        private AnalogOutputInfoPair(int? id, string name)
            : base(id.ToString(), name)
        {
        }

        #endregion //Constructors

        public static List<AnalogOutputInfoPair> BuildList(GcApplication application)
        {
            var list = new List<AnalogOutputInfoPair>();

            if (application != null)
            {
                // When application is not null, ApplicationHardware is read without a check, so it
                // must be set.
                foreach (var analogOutput in application.ApplicationHardware.AnalogOutputList.OrderBy(p => p.Id))
                {
                    list.Add(new AnalogOutputInfoPair(analogOutput.Id, analogOutput.Name));
                }
            }

            return list;
        }

        public static List<AnalogOutputInfoPair> BuildListWithAdditional(GcApplication application)
        {
            var list = BuildList(application);
            list.Add(new AnalogOutputInfoPair(default(int?), "---"));
            return list;
        }
    }

	public class RawDigitalOutputInfoPair : IdValuePair<string, string>
	{
		#region Constructors

		private RawDigitalOutputInfoPair(string id, string name)
			: base(id, name)
		{
		}

		#endregion //Constructors

		public static List<RawDigitalOutputInfoPair> BuildList(GcAnalyzer analyzer)
		{
			var list = new List<RawDigitalOutputInfoPair>();

			if (analyzer != null)
			{
				foreach (var rawDigitalOutput in analyzer.SystemHardware.SystemDigitalOutputList)
				{
					// HardwareId is both id and text, and the list keeps the order of
					// SystemDigitalOutputList without sorting.
					list.Add(new RawDigitalOutputInfoPair(rawDigitalOutput.HardwareId, rawDigitalOutput.HardwareId));
				}
			}

			return list;
		}

		public static List<RawDigitalOutputInfoPair> BuildListWithAdditional(GcAnalyzer analyzer)
		{
			var list = BuildList(analyzer);
			// Unlike the int?-based classes, this extra entry's id is a real null string.
			list.Add(new RawDigitalOutputInfoPair(null, "---"));
			return list;
		}
	}
	
	public class DigitalOutputInfoPair : IdValuePair<string, string>
	{
		#region Constructors

		private DigitalOutputInfoPair(int? id, string name)
			: base(id.ToString(), name)
		{
		}

		#endregion //Constructors

		public static List<DigitalOutputInfoPair> BuildList(GcApplication application)
		{
			var list = new List<DigitalOutputInfoPair>();

			if (application != null)
			{
				foreach (var digitalOutput in application.ApplicationHardware.DigitalOutputList.OrderBy(p => p.Id))
				{
					list.Add(new DigitalOutputInfoPair(digitalOutput.Id, digitalOutput.Name));
				}
			}

			return list;
		}

		public static List<DigitalOutputInfoPair> BuildListWithAdditional(GcApplication application)
		{
			var list = BuildList(application);
			list.Add(new DigitalOutputInfoPair(default(int?), "---"));
			return list;
		}
	}

	public class DigitalOutputInfoPair2 : IdValuePair<string, string>
	{
		#region Constructors

		private DigitalOutputInfoPair2(string id, string name)
			: base(id, name)
		{
		}

		#endregion //Constructors

		public static List<DigitalOutputInfoPair2> BuildList(GcApplication application)
		{
			var list = new List<DigitalOutputInfoPair2>();

			if (application != null)
			{
				// The system outputs come from the parent analyzer, which is used without a null
				// check, so it must be set.
				var analyzer = application.ParentAnalyzer;
				foreach (var digitalOutput in analyzer.SystemHardware.SystemDigitalOutputList)
				{
					// Each system output is matched by HardwareId against the application's
					// outputs; for system outputs A and B where only B is configured as "Valve",
					// the pairs are (A, A) and (B, Valve).
					var gcDigitalOutput = application.ApplicationHardware.DigitalOutputList.FirstOrDefault(p => p.HardwareId == digitalOutput.HardwareId);
					if (gcDigitalOutput != null)
					{
						list.Add(new DigitalOutputInfoPair2(digitalOutput.HardwareId, gcDigitalOutput.Name));
					}
					else
					{
						list.Add(new DigitalOutputInfoPair2(digitalOutput.HardwareId, digitalOutput.HardwareId));
					}
				}
			}

			return list;
		}

		/// <summary>
		/// Without an application there are no configured names, so every entry shows its
		/// HardwareId.
		/// </summary>
		public static List<DigitalOutputInfoPair2> BuildList(GcAnalyzer analyzer)
		{
			var list = new List<DigitalOutputInfoPair2>();

			if (analyzer != null)
			{
				foreach (var digitalOutput in analyzer.SystemHardware.SystemDigitalOutputList)
				{
					list.Add(new DigitalOutputInfoPair2(digitalOutput.HardwareId, digitalOutput.HardwareId));
				}
			}

			return list;
		}

		public static List<DigitalOutputInfoPair2> BuildListWithAdditional(GcApplication application)
		{
			var list = BuildList(application);
			// Appended last with a null id, as in the analyzer overload.
			list.Add(new DigitalOutputInfoPair2(null, "---"));
			return list;
		}

		/// <summary>
		/// Equality comes from the base class; an exception from it is logged through CS3Trace and
		/// rethrown with its original stack trace.
		/// </summary>
		public override bool Equals(object obj)
		{
			try
			{
				return base.Equals(obj);
			}
			catch (Exception ex)
			{
				CS3Trace trace = this.CS3Trace();
				trace.LogException(ex);
				throw;
			}
		}

		/// <summary>
		/// Overridden together with Equals and delegating to the base, so pairs that are equal keep
		/// equal hash codes.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static List<DigitalOutputInfoPair2> BuildListWithAdditional(GcAnalyzer analyzer)
		{
			var list = BuildList(analyzer);
			list.Add(new DigitalOutputInfoPair2(null, "---"));
			return list;
		}
	}

	public class AlarmHandlerInfoPair : IdValuePair<string, string>
    {
        #region Constructors

        private AlarmHandlerInfoPair(int? id, string name)
            : base(id.ToString(), name)
        {
        }

        #endregion //Constructors

        public static List<AlarmHandlerInfoPair> BuildList(GcApplication application)
        {
            var list = new List<AlarmHandlerInfoPair>();

            if (application != null)
            {
                // Alarm handlers are ordered by AlarmCode, which also serves as the id, and the
                // entry text is the handler's Text.
                foreach (var alarmHandler in application.AlarmHandlerList.OrderBy(p => p.AlarmCode))
                {
                    list.Add(new AlarmHandlerInfoPair(alarmHandler.AlarmCode, alarmHandler.Text));
                }
            }

            return list;
        }

        public static List<AlarmHandlerInfoPair> BuildListWithAdditional(GcApplication application)
        {
            var list = BuildList(application);
            list.Add(new AlarmHandlerInfoPair(default(int?), "---"));
            return list;
        }
    }
    
    public class ProgramInfoPair : IdValuePair<string, string>
	{
		#region Constructors

		private ProgramInfoPair(int? id, string name)
			: base(id.ToString(), name)
		{
		}

		#endregion //Constructors

		public static List<ProgramInfoPair> BuildList(GcApplication application)
		{
			var list = new List<ProgramInfoPair>();

			if (application != null)
			{
				// Programs come from the parent analyzer's full list, ordered by Id, and only
				// those whose ApplicationId equals this application's Id are kept.
				foreach (var program in application.ParentAnalyzer.ProgramList.OrderBy(p => p.Id))
				{
					if (program.ApplicationId == application.Id)
					{
						list.Add(new ProgramInfoPair(program.Id, program.Name));
					}
				}
			}

			return list;
		}

		public static List<ProgramInfoPair> BuildListWithAdditional(GcApplication application)
		{
			var list = BuildList(application);
			// The "---" entry is appended after the filtered programs, with an empty-string id
			// from the null int?.
			list.Add(new ProgramInfoPair(default(int?), "---"));
			return list;
		}
	}
}
