using System;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// PropertySet class
    /// </summary>
    [Serializable]
    public class PropertySet
    {
        /// <summary>
        /// Holds one compound's data. Unknown values use the same sentinels as the reader: 0 for
        /// molecular weight and density, -300 for boiling point.
        /// </summary>
        public PropertySet(string cas, string[] names, double molWeight, double boilingPoint, double relDensity, bool normalParaffin)
        {
            CAS = cas;
            Names = names;
            MolWeight = molWeight;
            BoilingPoint = boilingPoint;
            RelDensity = relDensity;
            NormalParaffin = normalParaffin;
        }

        /// <summary>
        /// The CAS number
        /// </summary>
        public string CAS { get; set; }

        /// <summary>
        /// The list of names
        /// </summary>
        public string[] Names { get; set; }

        /// <summary>
        /// THe molecular weight
        /// </summary>
        public double MolWeight { get; set; }

        /// <summary>
        /// The boiling point
        /// </summary>
        public double BoilingPoint { get; set; }

        /// <summary>
        /// The relative density
        /// </summary>
        public double RelDensity { get; set; }

        /// <summary>
        /// Whether or not it's a normal paraffin
        /// </summary>
        public bool NormalParaffin { get; set; }
    }
}
