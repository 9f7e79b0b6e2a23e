/*
 * Enumerates the selectable properties (name, molecular weight, boiling point, relative density,
 * normal paraffin), numbered 0 to 4, each carrying a Description attribute with its display text.
 */
using System.ComponentModel;
namespace Siemens.MelveTra.GC.GcModel
{
    public enum PropertyType
    {
        [Description("Name")]                                                   Name= 0,
        [Description("Molecular Weight")]                                       MolWeight = 1,
        [Description("Boiling Point")]                                          BoilingPoint = 2,
        [Description("Relative Density")]                                       RelDensity = 3,
        [Description("Normal Paraffin")]                                        NormalParaffin = 4,
    }
}
