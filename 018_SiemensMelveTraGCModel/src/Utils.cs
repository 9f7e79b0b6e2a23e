/*
 * Attributes that mark test classes and test properties, where a property carries a version span
 * that IsSupported checks.
 */
using System;

namespace Siemens.MelveTra.GC.Model
{
    [AttributeUsage(AttributeTargets.Property)]
    public class GcTestProp : Attribute
    {
        string _starting;
        string _ending;

        public GcTestProp(string min = "0.000", string max = "9.000")
        {
            _starting = min;
            _ending = max;
        }
        /// <summary>
        /// Both ends are inclusive and the versions are compared as text, not as numbers: with the
        /// defaults, "2.500" passes because it sorts between "0.000" and "9.000".
        /// </summary>
        internal bool IsSupported(string _dbVersion)
        {
            int cmpMin = String.Compare(_dbVersion, _starting);
            int cmpMax = String.Compare(_ending, _dbVersion);
            if (cmpMin >= 0 && cmpMax >= 0)
                return true;
            return false;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class GcTestClass : Attribute
    {
        public GcTestClass() { }
    }
}
