/*
 * Maps alarm codes to localized text triples and builds display strings from them.
 * GetTextAlarmValueList calls DataPortal_Fetch with the current UI culture, and the fetch loads
 * each AlarmCodeResxReader entry as code → [text, description, action]. GetText falls back to the
 * code as a string. GetDescription and GetRecommendedAction fall back to an empty string. Each
 * fallback applies both when the code is missing and when the stored element is null. CompleteText
 * fills placeholders and strips a leading marker. The IUndoableObject members only track an
 * edit-level counter.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using Csla;
    using Csla.Core;
    using Siemens.MelveTra.GC.CommonUtilities;

    [Serializable]
    public class GcTextAlarmValueList : GcNameValueListBase<int, string[]>, IUndoableObject
    {
        /// <summary>
        /// Contains the current edit level.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected int _EditLevel;

        /// <summary>
        /// Accepts the changes.
        /// </summary>
        /// <param name="parentEditLevel">
        /// The parent edit level.
        /// </param>
        /// <param name="parentBindingEdit">
        /// The parent binding edit.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void AcceptChanges(int parentEditLevel, bool parentBindingEdit)
        {
            // Edit-level bookkeeping only: Accept and Undo lower the counter, CopyState raises it,
            // and no values are saved or restored.
            this._EditLevel -= 1;
        }

        /// <summary>
        /// Copies the states.
        /// </summary>
        /// <param name="parentEditLevel">
        /// The parent edit level.
        /// </param>
        /// <param name="parentBindingEdit">
        /// The parent binding edit.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void CopyState(int parentEditLevel, bool parentBindingEdit)
        {
            this._EditLevel += 1;
        }

        /// <summary>
        /// Gets the edit level.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int EditLevel
        {
            get
            {
                return this._EditLevel;
            }
        }

        /// <summary>
        /// Undoes the changes.
        /// </summary>
        /// <param name="parentEditLevel">
        /// The parent edit level.
        /// </param>
        /// <param name="parentBindingEdit">
        /// The parent binding edit.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UndoChanges(int parentEditLevel, bool parentBindingEdit)
        {
            this._EditLevel -= 1;
        }
        
        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <param name="alarmCode">
        /// The alarm code.
        /// </param>
        /// <returns>
        /// The text.
        /// </returns>
        public string GetText(int alarmCode)
        {
            string result;

            // Example: an unknown code 42 yields "42".
            if (!this.ContainsKey(alarmCode))
            {
                return alarmCode.ToString();
            }

            // Index 0 is the alarm text, following the array order built in DataPortal_Fetch.
            result = base.Value(alarmCode)[0];

            if (result == null)
            {
                result = alarmCode.ToString();
            }

            return result;
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <param name="alarmCode">
        /// The alarm code.
        /// </param>
        /// <returns>
        /// The description.
        /// </returns>
        public string GetDescription(int alarmCode)
        {
            string result;
            
            if (!this.ContainsKey(alarmCode))
            {
                return string.Empty;
            }

            // Index 1 is the description.
            result = base.Value(alarmCode)[1];

            if (result == null)
            {
                result = string.Empty;
            }

            return result;
        }

        public string GetRecommendedAction(int alarmCode)
        {
            string result;

            if (!this.ContainsKey(alarmCode))
            {
                return string.Empty;
            }

            // Index 2 is the recommended action.
            result = base.Value(alarmCode)[2];

            if (result == null)
            {
                result = string.Empty;
            }

            return result;
        }

        public string CompleteText(string description, params string[] parameters)
        {
            // A null description stays null through both steps, so the result is null.
            string result = description;
                        
            if (description != null)
            {
                result = fillInParameters(description, parameters);
            }

            // Prefixes are stripped after placeholders are filled.
            result = removePrefixes(result);

            return result;
        }

        private string removePrefixes(string result)
        {
            // Remove the prefixes '+ ', '? ' and '! '.
            if (result != null && (result.StartsWith("+ ") || result.StartsWith("? ") || result.StartsWith("! ")))
            {
                // Only one two-character prefix is removed; for example "! Pump failure" becomes
                // "Pump failure".
                result = result.Remove(0, 2);
            }

            return result;
        }

        private static string fillInParameters(string result, string[] parameter)
        {
            // Composite formatting runs only when a brace is present and at least one parameter
            // was given. For example "Value {0}" with ["5"] gives "Value 5". A format item beyond
            // the parameter count makes string.Format throw FormatException.
            if (result.Contains("{") && parameter.Length > 0)
            {
                result = string.Format(result, parameter);
            }

            // Percent placeholders are one-based: "%1 of %2" with ["3", "4"] gives "3 of 4". A
            // null parameter leaves its placeholder in place.
            if (result.Contains("%"))
            {
                for (int i = 0; i < parameter.Length; i++)
                {
                    int index = i + 1;

                    if (parameter[i] != null)
                    {
                        result = result.Replace(string.Format("%{0}", index), parameter[i]);
                    }
                }
            }

            return result;
        }

        internal static GcTextAlarmValueList GetTextAlarmValueList()
        {
            // The culture is read at call time, and every call performs a new fetch.
            return DataPortal.Fetch<GcTextAlarmValueList>(
                new GcTextAlarmCriteria { CultureInfo = CultureInfo.CurrentUICulture });
        }

        private GcTextAlarmValueList()
        {
        }

        private void DataPortal_Fetch(GcTextAlarmCriteria criteria)
        {
            // Events are suspended and the list is unlocked for the bulk load, then both are
            // restored.
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            IEnumerable<ITextAlarm> textAlarmList = AlarmCodeResxReader.Load(criteria.CultureInfo);
            foreach (ITextAlarm textAlarm in textAlarmList)
            {
                // The array order fixes the indexes 0, 1 and 2 that the getters above read.
                this.Add(new NameValuePair(textAlarm.AlarmCode, new string[] { textAlarm.AlarmText, textAlarm.Description, textAlarm.Action }));
            }

            IsReadOnly = true;
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Carries the culture to DataPortal_Fetch.
        /// </summary>
        private class GcTextAlarmCriteria
        {
            public CultureInfo CultureInfo;
        }
    }
}
