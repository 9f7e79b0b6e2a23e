/*
 * Adapts a GcProgramSchedule model for a schedule editor: radio-button flags, weekday check boxes,
 * a day-of-month field and application/program dropdowns all read and write the model's
 * ScheduleMode, ScheduleDay, TimeUnit, ApplicationId, ProgramId and ProgramReference rather than
 * keeping state of their own. ScheduleDay encodes the non-cyclic kind: 127 means daily, values
 * above 200 mean monthly with the day as the offset from 200, and values below 127 form a weekly
 * bit mask. The ScheduleMode setter drives the flag setters and then raises change notifications
 * for every dependent property. The dropdown lists are drawn from the model's ParentAnalyzer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GCEntities = Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class GcProgramScheduleVM : EntityViewModel<GCEntities.GcProgramSchedule>
    {
        public bool IsOld
        {
            get { return !this.Model.IsNew; }
        }

        #region ScheduleTypes

        // Helper property, represents radio button setting
        // NOT a property of model
        public ScheduleMode ScheduleMode
        {
            get
            {
                // A Cyclic model reads as Cyclic whatever ScheduleDay holds; the three Scheduled
                // checks test disjoint ranges, so their order does not matter.
                if (IsCyclic)
                    return ScheduleMode.Cyclic;
                if (IsDaily)
                    return ScheduleMode.Daily;
                if (IsMonthly)
                    return ScheduleMode.Monthly;
                if (IsWeekly)
                    return ScheduleMode.Weekly;
                // Reached for a Scheduled model whose ScheduleDay is null or from 128 to 200, for
                // example 200 from DayOfMonth 0.
                return ScheduleMode.Null;
            }
            set
            {
                // Each flag setter ignores the bool it receives and only writes ScheduleDay and
                // TimeUnit. Example: Monthly runs IsMonthly's setter, which stores 201 and clears
                // TimeUnit; with Scheduled set below, the getter reads 201 > 200 as Monthly.
                if (value == ScheduleMode.Cyclic)
                    IsCyclic = true;
                if (value == ScheduleMode.Daily)
                    IsDaily = true;
                if (value == ScheduleMode.Monthly)
                    IsMonthly = true;
                if (value == ScheduleMode.Weekly)
                    IsWeekly = true;
                if (value == ScheduleMode.Null)
                {
                    // Assigning false still runs each setter in turn; the last one,
                    // IsStartTimeNeeded, leaves ScheduleDay null and TimeUnit NULL, which with
                    // Scheduled set below reads back as ScheduleMode.Null.
                    IsCyclic = false;
                    IsDaily = false;
                    IsMonthly = false;
                    IsWeekly = false;
                    IsStartTimeNeeded = false;
                }

                // This must come after the flag setters, because every non-cyclic mode is stored
                // as Scheduled and told apart only by ScheduleDay.
                if (value == ScheduleMode.Cyclic)
                    this.Model.ScheduleMode = ProgramScheduleMode.Cyclic;
                else
                    this.Model.ScheduleMode = ProgramScheduleMode.Scheduled;

                // Each of these is computed from the model fields just rewritten, so all are
                // announced; DayOfMonth is raised by its own setter on the monthly path.
                RaisePropertyChanged("StartTime");
                RaisePropertyChanged("Sunday");
                RaisePropertyChanged("Monday");
                RaisePropertyChanged("Tuesday");
                RaisePropertyChanged("Wednesday");
                RaisePropertyChanged("Thursday");
                RaisePropertyChanged("Friday");
                RaisePropertyChanged("Saturday");
                RaisePropertyChanged("IsDaily");
                RaisePropertyChanged("IsCyclic");
                RaisePropertyChanged("IsStartTimeNeeded");
                RaisePropertyChanged("IsMonthly");
                RaisePropertyChanged("IsWeekly");
                RaisePropertyChanged("TimeUnit");
            }
        }

        // Represents the value of the cyclic radio button setting
        // in the GUI
        public bool IsCyclic
        {
            get { return this.Model.ScheduleMode == ProgramScheduleMode.Cyclic; }
            set
            {
                // Cyclic schedules carry no day; an existing time unit is kept, and only a NULL
                // one is replaced by Minute.
                this.Model.ScheduleDay = null;
                if (this.Model.TimeUnit == ProgramScheduleTimeUnitType.NULL) this.Model.TimeUnit = ProgramScheduleTimeUnitType.Minute;
            }
        }

        // Represents the value of the daily radio button setting
        // in the GUI
        public bool IsDaily
        {
            get { return this.Model.ScheduleMode == ProgramScheduleMode.Scheduled && this.Model.ScheduleDay == 127; }
            set
            {
                // 127 is the exact value the IsDaily getter tests; the time unit is cleared as for
                // every non-cyclic mode.
                this.Model.ScheduleDay = 127;
                this.Model.TimeUnit = ProgramScheduleTimeUnitType.NULL;
            }
        }

        // Represents the value of the monthly radio button setting
        // in the GUI
        public bool IsMonthly
        {
            get { return this.Model.ScheduleMode == ProgramScheduleMode.Scheduled && this.Model.ScheduleDay > 200; }
            set
            {
                // Goes through DayOfMonth, so ScheduleDay becomes 201 and DayOfMonth is notified.
                DayOfMonth = 1;
                this.Model.TimeUnit = ProgramScheduleTimeUnitType.NULL;
            }
        }

        // Represents the value of the weekly radio button setting
        // in the GUI. See also day of week settings below.
        public bool IsWeekly
        {
            get { return this.Model.ScheduleMode == ProgramScheduleMode.Scheduled && this.Model.ScheduleDay < 127 && this.Model.ScheduleDay != null; }
            set
            {
                // 0 is a weekly mask with no day bits, so every weekday box reads unchecked.
                this.Model.ScheduleDay = 0;
                this.Model.TimeUnit = ProgramScheduleTimeUnitType.NULL;
            }
        }

        // Used to determine if input for start time field is needed in GUI
        public bool IsStartTimeNeeded
        {
            get
            {
                if (this.ScheduleMode == PresentationLogic.UserControls.ScheduleMode.Null)
                    return false;
                if (this.ScheduleMode == PresentationLogic.UserControls.ScheduleMode.Cyclic)
                    return false;
                return true;
            }
            set
            {
                // Whatever value is assigned, ScheduleDay and TimeUnit are emptied.
                this.Model.ScheduleDay = null;
                this.Model.TimeUnit = ProgramScheduleTimeUnitType.NULL;
            }
        }
        #endregion ScheduleTypes

        public string StartTime
        {
            // Passed straight through as text; no format check happens here.
            get { return this.Model.ScheduleTime; }
            set { this.Model.ScheduleTime = value; }
        }

        #region bits of ScheduleDay field

        public int? DayOfMonth
        {
            get
            {
                // No mode check: 215 gives 15, but a weekly mask of 5 gives -195, so the result is
                // a day only while IsMonthly holds.
                int? day = this.Model.ScheduleDay;
                if (day == null)
                    return null;
                return day - 200;
            }
            set
            {
                // A null value makes ScheduleDay null through lifted nullable addition.
                Model.ScheduleDay = 200 + value;
                RaisePropertyChanged("DayOfMonth");
            }
        }

        private void SetWeekDay(Day day, bool on)
        {
            // OR sets the day's bit and XOR in the else branch flips it, so unchecking clears only
            // a bit that is set; a null ScheduleDay stays null under both.
            if (on)
                Model.ScheduleDay = Model.ScheduleDay | (int)day;
            else
                Model.ScheduleDay = Model.ScheduleDay ^ (int)day;
        }

        private bool IsWeekDaySet(Day day)
        {
            if (this.Model.ScheduleDay != null)
            {
                // A day counts as set when its bit survives the AND; the value is read bitwise
                // whatever the mode.
                int? weekDay = this.Model.ScheduleDay & (int)day;

                if (weekDay != 0 || weekDay == null)
                    return true;
            }

            // A null ScheduleDay, as in cyclic mode, shows every day unchecked.
            return false;
        }

        /// <summary>
        /// Each weekday property maps one check box to one Day bit and raises no notification
        /// itself.
        /// </summary>
        public bool Sunday
        {
            get { return IsWeekDaySet(Day.Sunday); }
            set { SetWeekDay(Day.Sunday, value); }
        }

        public bool Monday
        {
            get { return IsWeekDaySet(Day.Monday); }
            set { SetWeekDay(Day.Monday, value); }
        }

        public bool Tuesday
        {
            get { return IsWeekDaySet(Day.Tuesday); }
            set { SetWeekDay(Day.Tuesday, value); }
        }

        public bool Wednesday
        {
            get { return IsWeekDaySet(Day.Wednesday); }
            set { SetWeekDay(Day.Wednesday, value); }
        }

        public bool Thursday
        {
            get { return IsWeekDaySet(Day.Thursday); }
            set { SetWeekDay(Day.Thursday, value); }
        }

        public bool Friday
        {
            get { return IsWeekDaySet(Day.Friday); }
            set { SetWeekDay(Day.Friday, value); }
        }

        public bool Saturday
        {
            get { return IsWeekDaySet(Day.Saturday); }
            set { SetWeekDay(Day.Saturday, value); }
        }

        #endregion bits of ScheduleDay field

        #region Dropdowns

        public ProgramScheduleTimeUnitType TimeUnit
        {
            // Minute by default for cyclic schedules, NULL for the other modes.
            get { return this.Model.TimeUnit; }
            set { this.Model.TimeUnit = value; }
        }

        public List<object> Applications
        {
            get
            {
                // Items are typed object so the anonymous "All Apps" entry with Id 0 can precede
                // the GcApplicationInfo items; a new list is built on each read.
                List<object> apps = (from GcApplicationInfo node in Model.ParentAnalyzer.ApplicationInfoList
                                     select (object)node).ToList();
                apps.Insert(0, new { Id = 0, Name = "All Apps" });
                return apps;
            }
        }

        public object SelectedApplication
        {
            get
            {
                // A fresh anonymous instance equals the one in Applications, since C# anonymous
                // types compare by property values; with no match below, null is returned.
                if (this.Model.ApplicationId == 0)
                    return new { Id = 0, Name = "All Apps" };
                return Model.ParentAnalyzer.ApplicationInfoList.FirstOrDefault(ai => ai.Id == this.Model.ApplicationId);
            }
            set
            {
                // A null selection keeps the current ApplicationId.
                if (value == null)
                    return;

                // dynamic reads Id at run time from either the anonymous entry or a
                // GcApplicationInfo; Programs is announced because its filter uses ApplicationId.
                this.Model.ApplicationId = ((dynamic)value).Id;
                RaisePropertyChanged("Programs");
            }
        }

        public List<GcProgram> Programs
        {
            get
            {
                // With "All Apps" selected this lists programs whose ApplicationId is 0.
                return (from GcProgram node in Model.ParentAnalyzer.ProgramList
                        where node.ApplicationId == this.Model.ApplicationId
                        select node).OrderBy(p => p.Id).ToList();
            }
        }

        public GcProgram SelectedProgram
        {
            get
            {
                if (Programs == null)
                    return null;

                // A program is matched by Id together with Instance, which the setter stores as
                // ProgramReference; null results when the stored program is not under the selected
                // application.
                return Programs.FirstOrDefault(p => p.Id == this.Model.ProgramId && p.Instance == this.Model.ProgramReference);
            }
            set
            {
                // A null selection leaves ProgramId and ProgramReference untouched.
                if (value == null)
                    return;

                this.Model.ProgramId = value.Id;
                this.Model.ProgramReference = value.Instance;
            }
        }
        #endregion Dropdowns
    }
}
