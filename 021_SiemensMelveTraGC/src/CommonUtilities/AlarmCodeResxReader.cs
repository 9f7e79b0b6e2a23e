/*
 * Builds the list of localized alarm texts from two resx files under the install path. Load first
 * reads the help file into a dictionary holding a description and an action per alarm code. It
 * then reads the alarm file, turns each "Alarm_<code>" key into an int, rewrites the %1 to %9
 * placeholders into format slots and attaches any help found for the same code. An entry that
 * fails to convert is traced and skipped, so the rest still load. A missing alarm file gives an
 * empty list; a failure while reading the help file is logged and leaves the help gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Resources;

namespace Siemens.MelveTra.GC.CommonUtilities
{
   public class AlarmCodeResxReader
   {
      /// <summary>
      /// Filled once in Load and handed out as ITextAlarm; Description and Action stay null when
      /// the help file has nothing for the code.
      /// </summary>
      private class Dto : ITextAlarm
      {
         public int AlarmCode { get; internal set; }
         public string AlarmText { get; internal set; }
         public string Description { get; internal set; }
         public string Action { get; internal set; }
      }

      private class AlarmHelpDictionary : Dictionary<int, AlarmHelpText> { }

      private class AlarmHelpText
      {
         public string Description;
         public string Action;
      }

      // needed for our Trace Infrastructure Hack
      private static object outer = new AlarmCodeResxReader();

      public static IEnumerable<ITextAlarm> Load(CultureInfo cultureInfo)
      {
         CS3Trace trc = new CS3Trace(outer);

         AlarmHelpDictionary helpDict = LoadAlarmHelp(cultureInfo);

         List<ITextAlarm> alarmList = new List<ITextAlarm>();

         string resxFile = FileHelper.GetInstallPath() + @"\LocalizationResources\alarmResources.resx";

         // A missing file is traced and gives an empty list rather than stopping the caller.
         if (!File.Exists(resxFile))
         {
            trc.Error(msg => "Couldn't find file:" + resxFile);
            return alarmList;
         }

         using (ResXResourceReader reader = new ResXResourceReader(resxFile))
         {
            foreach (System.Collections.DictionaryEntry entry in reader)
            {
               try
               {
                  // Example: key "Alarm_1042" with value "Pump %1 stopped" gives code 1042 and
                  // text "Pump {0} stopped". A key that stays non-numeric after the prefix is
                  // removed throws FormatException and is traced in the catch.
                  Dto alarm = new Dto()
                  {
                     AlarmCode = Convert.ToInt32(entry.Key.ToString().Replace("Alarm_", string.Empty)),
                     AlarmText = PrepareAlarmText(entry.Value)
                  };

                  if (helpDict.ContainsKey(alarm.AlarmCode))
                  {
                     var text = helpDict[alarm.AlarmCode];
                     alarm.Description = text.Description;
                     alarm.Action = text.Action;
                  }

                  alarmList.Add(alarm);
               }
               catch (Exception ex)
               {
                  trc.Error(msg => ex.Message, element => entry.Key);
               }
            }
         }

         return alarmList;
      }

      /// <summary>
      /// Get-or-add, so the description entry and action entry for one code fill the same object in
      /// whichever order the file lists them.
      /// </summary>
      private static AlarmHelpText GetText(AlarmHelpDictionary dict, int key)
      {
         AlarmHelpText text;

         if (dict.ContainsKey(key))
         {
            text = dict[key];
         }
         else
         {
            text = new AlarmHelpText();
            dict.Add(key, text);
         }
         return text;
      }

      private static AlarmHelpDictionary LoadAlarmHelp(CultureInfo cultureInfo)
      {
         CS3Trace trc = new CS3Trace(outer);

         AlarmHelpDictionary helpDict = new AlarmHelpDictionary();

         // process Help
         string resxHelpFile = FileHelper.GetInstallPath() + @"\LocalizationResources\alarmHelpResources.resx";

         try
         {
            using (ResXResourceReader helpReader = new ResXResourceReader(resxHelpFile))
            {
               string descriptionOrCode;
               string modifierTag;
               int code;

               foreach (System.Collections.DictionaryEntry entry in helpReader)
               {
                  try
                  {
                     descriptionOrCode = entry.Value.ToString();
                     modifierTag = entry.Key.ToString();
                     // Keys that start with neither prefix are ignored.
                     if (modifierTag.StartsWith("AlarmDesc_"))
                     {
                        code = Convert.ToInt32(modifierTag.Replace("AlarmDesc_", string.Empty));
                        AlarmHelpText text = GetText(helpDict, code);
                        text.Description = descriptionOrCode;
                     }
                     else if (modifierTag.StartsWith("AlarmAction_"))
                     {
                        code = Convert.ToInt32(modifierTag.Replace("AlarmAction_", string.Empty));
                        AlarmHelpText text = GetText(helpDict, code);
                        text.Action = descriptionOrCode;
                     }
                  }
                  catch (Exception ex)
                  {
                     trc.Error(msg => ex.Message, element => entry.Key);
                  }
               }
            }
         }
         catch (Exception ex)
         {
            // A failure of the reader itself is logged at information level, and the help gathered
            // so far is still returned.
            trc.LogExceptionInfo(ex);
         }

         return helpDict;
      }

      /// <summary>
      /// Maps %1..%9 to {0}..{8} so the text can be passed to string.Format.
      /// </summary>
      private static string PrepareAlarmText(object value)
      {
         string alarmText = value.ToString();

         alarmText = alarmText.Replace("%1", "{0}");
         alarmText = alarmText.Replace("%2", "{1}");
         alarmText = alarmText.Replace("%3", "{2}");
         alarmText = alarmText.Replace("%4", "{3}");
         alarmText = alarmText.Replace("%5", "{4}");
         alarmText = alarmText.Replace("%6", "{5}");
         alarmText = alarmText.Replace("%7", "{6}");
         alarmText = alarmText.Replace("%8", "{7}");
         alarmText = alarmText.Replace("%9", "{8}");

         return alarmText;
      }

      /// <summary>
      /// Maps German, Spanish and French to a ".de", ".es" or ".fr" suffix; any other language
      /// gives an empty string.
      /// </summary>
      private static string DecodeCulture(CultureInfo cultureInfo)
      {
         switch (cultureInfo.TwoLetterISOLanguageName)
         {
            case "de": return ".de";
            case "es": return ".es";
            case "fr": return ".fr";
            default:
               return string.Empty;
         }
      }
   }
}
