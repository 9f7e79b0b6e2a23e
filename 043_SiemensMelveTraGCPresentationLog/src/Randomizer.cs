/*
 * Produces random names and integers from one shared Random instance.
 */
using System;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    class Randomizer
    {
        private static Random rnd = new Random();

        public static string RandomName(string prefix)
        {
            return prefix + " " + rnd.Next(1000,9999);
        }

        /// <summary>
        /// The lower bound is inclusive and max is exclusive, so RandomInteger(8) returns 1 to 7.
        /// </summary>
        public static int RandomInteger(int max)
        {
            return rnd.Next(1, max);
        }
    }
}
