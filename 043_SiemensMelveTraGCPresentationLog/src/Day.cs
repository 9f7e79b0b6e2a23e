/*
 * Days of the week as bit flags, so several days can be combined into one value.
 */
using System;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
  [Flags]
  public enum Day
  {
    /// <summary>
    /// Each day is a distinct power of two, from Saturday (1) up to Sunday (64), so Monday | Friday
    /// is 34; these numbers differ from System.DayOfWeek.
    /// </summary>
    Saturday = 1,
    Friday = 2,
    Thursday = 4,
    Wednesday = 8,
    Tuesday = 16,
    Monday = 32,
    Sunday = 64,
  }
}
