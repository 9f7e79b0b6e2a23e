/*
 * Three-state validity codes 0 to 2 for a date value, with Description text.
 */
using System.ComponentModel;

namespace Common
{
    public enum DateValidType
    {
        [Description("Valid")]
        eValid = 0,

        [Description("Invalid")]
        eInvalid = 1,

        [Description("Null")]
        eNull = 2
    }


}
