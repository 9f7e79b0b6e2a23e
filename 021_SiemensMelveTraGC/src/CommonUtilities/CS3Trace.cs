using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.IO;

namespace Siemens.MelveTra.GC.CommonUtilities
{
   // Extension methods on System.Object - allows using CS3Trace as (t.CS3Trace()) on any type in full framework (even on primitives)
   public static class OBJECT
   {
      /// <summary>
      /// Captures the caller's frame (skip 1) so the category names the calling method and not this
      /// extension.
      /// </summary>
      static public CS3Trace CS3Trace(this object t)
      {
         var t_ = new CS3Trace(t, new StackFrame(1, false)); 
         return t_;
      }

      static public string ModuleName(this StackFrame f)
      {
         if (f.GetMethod().DeclaringType != null)
            return Path.GetFileNameWithoutExtension(f.GetMethod().DeclaringType.Module.Name);
         else
            return "Unknown Module";
      }

      static public string TypeName(this StackFrame f)
      {
         if (f.GetMethod().DeclaringType != null)
            return f.GetMethod().DeclaringType.Name;
         else
            return "Unknown Type";
      }

      static public string TypeFullName(this StackFrame f)
      {
         if (f.GetMethod().DeclaringType != null)
            return f.GetMethod().DeclaringType.FullName;
         else
            return "Unknown Type";
      }

      static public string MethodName(this StackFrame f)
      {
         return f.GetMethod().Name;
      }

      /// <summary>
      /// Seconds since dt with two decimals, e.g. 3.456 s gives "03.46".
      /// </summary>
      static public string Duration(this DateTime dt)
      {
         return string.Format("{0:00.00}", DateTime.Now.Subtract(dt).TotalSeconds);
      }
   }

   /// <summary>
   /// Trace levels, as the configuration file numbers them: debug 0, info 1, warn 2, error 3.
   /// </summary>
   public enum TraceLevels
   {
      Debug = 0,
      Level1 = 1,
      Level2 = 2,
      Level3 = 3
   }

   /// <summary>
   /// Writes leveled trace lines through System.Diagnostics.Trace; each instance records its
   /// calling frame and creation time, used for the category and the elapsed seconds.
   /// </summary>
   public class CS3Trace
   {
      const string ERRO = "ERRO";
      const string WARN = "WARN";
      const string INFH = "INFH";
      const string INFO = "INFO";

      // Messaging Configuration
      public static CS3TraceConfig Config { get; private set; }
      public static string ConfigurationFile
      {
         get { return Config != null ? Config.ConfigFile : null; }
         // Setting this loads the config and starts auto-reload; a missing file is first created
         // from the embedded default resource.
         set
         {
            try
            {
               // creates a default config file if it's doesn't exist yet
               if (!System.IO.File.Exists(value))
               {
                  var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                  var reader = new System.IO.StreamReader(assembly.GetManifestResourceStream(typeof(CS3TraceConfig).Namespace + ".CS3TraceConfiguration.txt"));
                  System.IO.File.WriteAllText(value, reader.ReadToEnd());
               }
               Config = CS3TraceConfig.ReadConfig(value);
               Config.AutoUpdate();
               new CS3Trace(null).MultiLine().InfoHigh(FileName => value);
            }
            catch (Exception e)
            {
               // On any failure an empty config is used, so every target falls back to level 1
               // (INFO).
               Config = new CS3TraceConfig();
               new CS3Trace(null).Error(Exception => e.Message, Hint => "---- Setting Default-TraceLevel: INFO ------");
            }
         }
      }

      /// <summary>
      /// Overrides TraceLevel = INFO, when no CS3TraceConfig is there
      /// </summary>
      public static int DefaultTraceLevel
      {
         // Does nothing while Config is null.
         set 
         {
            if (Config != null)
            {
               Config.OverrideDefaultTraceLevel(value);
            }
         }
      }

      // Trace Messaging Implementation
      StackFrame sf;
      DateTime created;
      bool isMultiLine;

      /// <summary>Activates output to OutputDebug, if no debugger is attached (e.g. DebugView)</summary>
      public static void SupportDebugView()
      {
         System.Diagnostics.Trace.Listeners.Add(new DebugOutputTraceListener());
      }

      /// <summary>
      /// Runs on first use of the class and loads the config from the common data folder; Config is
      /// set even when loading fails.
      /// </summary>
      static CS3Trace()
      {
         if (System.Diagnostics.Debugger.IsAttached)
         {
            SupportDebugView();
         }
         ConfigurationFile = FileHelper.GetCommonDataPath() + "\\CS3TraceConfiguration.txt";
      }

      /// <summary>
      /// The outer argument is not used; the frame of the constructor's caller defines the
      /// category.
      /// </summary>
      public CS3Trace(object outer)
      {
         this.sf = new StackFrame (1, false);
         this.created = DateTime.Now;
      }

      /// <summary>
      /// The frame of the constructor's caller defines the category.
      /// </summary>
      public CS3Trace()
      {
         this.sf = new StackFrame (1, false);
         this.created = DateTime.Now;
      }

      public CS3Trace(object outer, StackFrame sf)
      {
         this.sf = sf;
         this.created = DateTime.Now;
      }

      /// <summary>
      /// Activates MultiLine output instead of a single Line output for just one CS3Trace Object (so newly made, discarded..)
      /// </summary>
      public CS3Trace MultiLine()
      {
         this.isMultiLine = true; 
         return this; // so one can this.MultiLine().DEBUG...( );
      }

     /// <summary>
     /// Each func's parameter name becomes the label and its result the value: msg =&gt; x prints
     /// "msg=x". The func is called with null.
     /// </summary>
     public void Debug (params System.Func<object, object>[] funcs)
     {
        if (TraceLevel <= (int)TraceLevels.Debug)
        {
           var message = this.OutputMessage("...D", funcs);
           Trace.WriteLine(message);
        }
        // MultiLine applies to one call only and is always reset afterwards.
        this.isMultiLine = false;
     }

     public void Info(params System.Func<object, object>[] funcs)
     {
        if (TraceLevel <= (int)TraceLevels.Level1)
		  {
           Trace.WriteLine(this.OutputMessage(INFO, funcs));
		  }
        this.isMultiLine = false;
     }

     /// <summary>
     /// Writes at the given level, labelled as Debug, Info, Warn or Error output.
     /// </summary>
     public void Log(TraceLevels level, params System.Func<object, object>[] funcs)
     {
        if (TraceLevel <= (int)level)
        {
           string[] labels = { "...D", INFO, WARN, ERRO };
           Trace.WriteLine(this.OutputMessage(labels[(int)level], funcs));
        }
        this.isMultiLine = false;
     }

     public void Log(int depth, params System.Func<object, object>[] funcs)
     {
        if (TraceLevel <= (int)TraceLevels.Level1)
		  {
           Trace.WriteLine(this.OutputMessage("LOG" + depth.ToString(), funcs));
		  }
        this.isMultiLine = false;
     }
    	
     public void InfoHigh2(params System.Func<object,object>[] funcs)
     {
        if (TraceLevel <= (int)TraceLevels.Level1)
		  {
           Trace.WriteLine(this.OutputMessage(INFH, funcs));
		  }
        this.isMultiLine = false;
    	}

    	/// <summary>
    	/// Always multi-line, framed by padded INFH marker lines with the thread id.
    	/// </summary>
    	public void InfoHigh (params System.Func<object,object>[] funcs)
    	{
			// MULTILINE output
			if (TraceLevel <= (int)TraceLevels.Level1)
			{
                isMultiLine = true;
                var text = this.OutputMessage(INFH, funcs);
                var pad = new string(' ', 76);
                Trace.WriteLine(string.Format("[{3:D3}]INFH||{0}\n{1}\n[{3:D3}]INFH||{2}", pad, text, pad, Thread.CurrentThread.ManagedThreadId));
			}
			this.isMultiLine = false;
    	}

     /// <summary>
     /// Enable Warnings with style acs
     /// </summary>
    	public void Warn (params System.Func<object,object>[] funcs)
    	{
			// MULTILINE output
			if (TraceLevel <= (int)TraceLevels.Level2)
			{
			  isMultiLine=true;
			  Trace.WriteLine(this.OutputMessage(WARN, funcs));
			}
			isMultiLine=false;
    	}

     public void Warn2(params System.Func<object, object>[] funcs)
     {
        if (TraceLevel <= (int)TraceLevels.Level2)
		  {
           Trace.WriteLine(this.OutputMessage(WARN, funcs));
		  }
        this.isMultiLine = false;
     }
    	
     /// <summary>
     /// Enable Error with style acs
     /// </summary>
    	public void Error (params System.Func<object,object>[] funcs)
    	{
			// Always multi-line, one labelled value per line.
			if (TraceLevel <= (int)TraceLevels.Level3)
			{
                isMultiLine = true;
                var output = this.OutputMessage(ERRO, funcs);
                Trace.WriteLine(output);
			}
			this.isMultiLine = false;
    	}

     public void Error1(params System.Func<object, object>[] funcs)
     {
			if (TraceLevel <= (int)TraceLevels.Level3)
			{
            this.isMultiLine = false;
            var output = OutputMessage(ERRO, funcs);
            Trace.WriteLine(output);
			}
         this.isMultiLine = false;
     }

    	string OutputMessage(string traceLevel, params System.Func<object,object>[] funcs)
    	{
            int thread = Thread.CurrentThread.ManagedThreadId;
            var x = traceLevel + "||";
            // the hardcoded width make the printing of the messagetext neat
            var newline_prefix = String.Format("\n[{0:D3}]{1,-12}", thread, x);

           var messageParts = funcs.Select(f => 
           {
              try
              {
                 // A func that throws is printed as "label=###message" and turns the whole line
                 // into ERRO and multi-line.
                 object value = f(null);
                 string message = null;
                 if (value == null)
                 {
                    message = "<null>";
                 }
                 else
                 {
                    message = value.ToString();
                 }
                 // Embedded newlines keep the thread and level prefix so continuation lines stay
                 // aligned.
                 message = message == null ? "<null>" : message.Replace("\n", newline_prefix);
                 return string.Format(@"{0}={1}", f.Method.GetParameters()[0].Name, message);
              }
              catch (Exception e)
              {
                 traceLevel = ERRO;
                 this.isMultiLine = true;
                 return string.Format(@"{0}=###{1}", f.Method.GetParameters()[0].Name, e.Message);
              }
        	}).ToArray();

          string messages;
          if (isMultiLine)
          {
             messages = newline_prefix + String.Join(newline_prefix, messageParts);
          }
          else
          {
             messages = String.Join(", ", messageParts);
          }

          // [ThreadId]trc||12||xx.yy||Module::Type.Attachmethod()...........................................||Naviagtion=Step=Forth
          string outTraceText = String.Format("[{4:D3}]{0}||{1}|{2}| {3}", traceLevel, this.created.Duration(), this.Category, messages, thread);

          return outTraceText;
       }

       string Category
       {
          get
          {
             // Module, type and method names are shortened through the translation map; the
             // category is padded to 60 characters so messages line up.
             return String.Format("{0}::{1}.{2}()", Config.Translate(this.sf.ModuleName()), Config.Translate(this.sf.TypeName()), Config.Translate(this.sf.MethodName())).PadRight(60, '.');
           }
       }

       int TraceLevel
       {
          // Evaluated on every trace call, so a reloaded config applies at once.
          get { return Config.TraceLevel(sf.ModuleName(), sf.TypeFullName(), sf.TypeName(), sf.MethodName()); }
       }

       /// <summary>
       /// Message with Stacktrace, PS: the default outer argument of every .CS3Trace()-statemnt inside the Exception argument - is obsolete an can be removed
       /// </summary>
       public ExceptionData LogException(Exception ex)
       {
           // To resolved the "invade" of this particual exception format into Trace-system - the CategoryText is determined by "GetExceptionData" (1)
           ExceptionData ed = ExceptionHelper.GetExceptionData(ex);
           // Logged as ERRO whatever the current trace level is, and also passed to the central
           // logger.
           var output = OutputMessage(ERRO, (exception) => (ed.DetailedInformation));
           Trace.WriteLine(output);
           Logging.GetInstance().Logger.LogException(ed); // CS3-CommonFramework Legacy (1), new Logging-API

           return ed; // returned for secondary purpose only
       }

     /// <summary>
     /// Message with Stacktrace, PS: the default outer argument of every .CS3Trace()-statemnt inside the Exception argument - is obsolete an can be removed
     /// </summary>
     public ExceptionData LogExceptionInfo(Exception ex)
     {
        // To resolved the "invade" of this particual exception format into Trace-system - the CategoryText is determined by "GetExceptionData" (1)
        ExceptionData ed = ExceptionHelper.GetExceptionData(ex);
        // Same as LogException but written as INFO and logged with Information severity; it also
        // ignores the trace level.
        var output = OutputMessage(INFO, (exception) => (ed.DetailedInformation));
        Trace.WriteLine(output);
        Logging.GetInstance().Logger.LogException(ed, System.Diagnostics.EventLogEntryType.Information); // CS3-CommonFramework Legacy (1), new Logging-API

        return ed; // returned for secondary purpose only
     }
    	
   	/// <summary>
   	/// Arbitrary Message
   	/// </summary>
   	public void LogInformation (string message, LoggingSeverity severity = LoggingSeverity.Information)
   	{
           // Errors map to ERRO, warnings to WARN, and every other severity to INFH.
           string style = INFH;
           if (severity == LoggingSeverity.Error) style = ERRO;
           else if (severity == LoggingSeverity.Warning) style = WARN;
           var output = OutputMessage(style, msg => message);
           Trace.WriteLine(output);
           Logging.GetInstance().LogEvent(severity, message, new object[0]);
   	}
   }
}
