/*
 * Reads a trace configuration text file into two maps: name abbreviations used in printed trace
 * categories, and trace levels keyed by method, type, module or "*". TraceLevel walks from the
 * most specific key to the least and falls back to 1, the info level. AutoUpdate watches the file
 * and swaps in freshly read maps whenever it changes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;

namespace Siemens.MelveTra.GC.CommonUtilities
{
   public class CS3TraceConfig
   {
      public CS3TraceConfig()
      {
         this.ConfigFile = ""; this.TranslationMap = new Dictionary<string,string>(); this.TraceLevelMap = new Dictionary<string,int>();
      }

      /// <summary>
      /// Two line forms: "name =&gt; abbrev", and "level : target", where target is letters,
      /// digits, underscores and dots, or "*". The pattern is not anchored, so it can match
      /// anywhere in a line.
      /// </summary>
      static Regex regex = new Regex(@"(?x)
        ( (?'name'\S+) \s* => \s* (?'abbrev'\S+) )	|	
        ( (?'tracelevel'\S+) \s* : \s* (?'obj'[a-zA-Z0-9_.]+|\* )  )");

      public static CS3TraceConfig ReadConfig(string file)
      {
         // Level names are matched lower-cased and an unknown name drops the line. Example:
         // "Warning : MyType.Run" stores MyType.Run with level 2.
         var traceDict = new Dictionary<string, int> 
         { 
            {"debug", 0}, {"info", 1}, {"warn", 2}, {"warning", 2}, {"error", 3}
         };

         var tmap = new Dictionary<string, string>();
         var tlevel = new Dictionary<string, int>();

         // - evaluating Name => abbrev
         var matches =
            from l in File.ReadAllLines(file)
            where !l.StartsWith("#")
            let mx = regex.Match(l)
            where (mx.Success)
            select mx;

         foreach (Match m in matches)
         {
            if (m.Groups["tracelevel"].Success)
            {
               if (traceDict.ContainsKey(m.Groups["tracelevel"].Value.ToLower()))
               {
                  // A later line for the same target overwrites an earlier one.
                  tlevel[m.Groups["obj"].Value] = traceDict[m.Groups["tracelevel"].Value.ToLower()];
               }
            }
            else
            {
               tmap[m.Groups["name"].Value] = m.Groups["abbrev"].Value;
            }
         }

         return new CS3TraceConfig
         {
            ConfigFile = file,
            TranslationMap = tmap,
            TraceLevelMap = tlevel
         };
      }

      public string ConfigFile { get; set; }
      public Dictionary<string, string> TranslationMap { get; set; }
      public Dictionary<string, int> TraceLevelMap { get; set; }

      /// <summary>
      /// A name without an abbreviation comes back unchanged.
      /// </summary>
      public string Translate(string s)
      {
         string abbrev = null;
         if (TranslationMap.TryGetValue(s, out abbrev))
            return abbrev;
         else
            return s;
      }

      public int TraceLevel(string modName, string typeFullName, string typeName, string methName)
      {
         int lvl;

         // Example: with "*" at 3 and "Pump.Start" at 0, a trace in Pump.Start gets 0 and every
         // other method of Pump gets 3.
         if (TraceLevelMap.TryGetValue(typeName + "." + methName, out lvl))
            return lvl;
         if (TraceLevelMap.TryGetValue(typeFullName + "." + methName, out lvl))
            return lvl;
         if (TraceLevelMap.TryGetValue(typeName, out lvl))
            return lvl;
         if (TraceLevelMap.TryGetValue(typeFullName, out lvl))
            return lvl;
         if (TraceLevelMap.TryGetValue(modName, out lvl))
            return lvl;
         if (TraceLevelMap.TryGetValue("*", out lvl))
            return lvl;

         return 1;
      }

      internal void OverrideDefaultTraceLevel(int level)
      {
         // A reload in AutoUpdate replaces the whole map, so this override lasts only until the
         // file next changes, unless the file sets "*" itself.
         this.TraceLevelMap["*"] = level;
      }

      System.IO.FileSystemWatcher watcher;
      public void AutoUpdate()
      {
         // Only one watcher per config object; repeated calls do nothing.
         if (watcher != null) return;

         watcher = new FileSystemWatcher(Path.GetDirectoryName(ConfigFile), Path.GetFileName(ConfigFile));

         watcher.Changed += delegate(object obj, FileSystemEventArgs e)
         {
            // Brief wait so the writer can finish before the file is read; a failed read keeps
            // the current maps.
            System.Threading.Thread.Sleep(100);
            CS3TraceConfig newConfig;
            try { newConfig = CS3TraceConfig.ReadConfig(ConfigFile); }
            catch (IOException) { return; }
            // The maps are replaced whole rather than edited in place.
            this.TraceLevelMap = newConfig.TraceLevelMap;
            this.TranslationMap = newConfig.TranslationMap;

            this.CS3Trace().InfoHigh(Msg => "CS3TraceConfig changed");
         };

         watcher.EnableRaisingEvents = true;

      }
   }
}
