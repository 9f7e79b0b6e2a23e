/*
 * Holds one ARCO correction factor, the value at one percent-off slot of a correction row, and
 * ties its Enabled flag to whether the factor is nonzero. The binary reader and writer use a fixed
 * field order after a class tag and version, and the XML output writes the same fields as
 * attributes.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Csla;
using Utils = Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// D86 ARCO Correction Factor Data on the corresponding % off temperature
    /// </summary>
    [Serializable]
    public class D86ArcoFactor : SimDisObjectBase.SimDisObjectBase<D86ArcoFactor>
    {
        #region Public Properties

        private static PropertyInfo<double> FactorProperty = RegisterProperty<double>(new PropertyInfo<double>("Factor", "Factor", 0.00));
        public double Factor
        {
            get
            {
                return GetProperty(FactorProperty);
            }

            set
            {
                SetProperty(FactorProperty, value);

                // Any nonzero value enables the factor and zero disables it, so an Enabled value
                // set before Factor is overwritten. For example, Factor = 0.0 always leaves
                // Enabled false.
                if (Utils.MathEx.DoubleCompare(value, 0.0) != 0)
                {
                    Enabled = true;
                }
                else
                {
                    Enabled = false;
                }
            }
        }

        #endregion //  public properties

        #region  Stream I/O

        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CD86ArcoFactor]");  // class name as string
            UInt32 nClassVersion = 1;       // version number to handle format changes
            bw.Write(nClassVersion);
            bw.Write(Enabled ? 1 : 0);
            bw.Write(ID);
            bw.Write(Factor);
        }

        internal void WriteXml(XElement parent)
        {
            UInt32 classVersion = 1;       // version number to handle format changes
            XElement root = new XElement("D86ArcoFactor",
                        new XAttribute("ObjectVersion", classVersion),
                        new XAttribute("Enabled", Enabled),
                        new XAttribute("ID", ID),
                        new XAttribute("Factor", Factor)
            );
            parent.Add(root);
        }

        internal static D86ArcoFactor NewD86ArcoFactor()
        {
            return new D86ArcoFactor();
        }

        internal static D86ArcoFactor GetD86ArcoFactor(BinaryReader br)
        {
            return new D86ArcoFactor(br);
        }

        private D86ArcoFactor(BinaryReader br)
        {
            MarkAsChild();
            EZChromBinaryUtilities.ReadString(br);       // skip class name
            UInt32 nClassVersion = br.ReadUInt32();	// read version number to handle format changes
            if (nClassVersion != 1)
            {
                throw new Exception("Invalid D86ArcoFactor object version.");
            }
            // The stored Enabled flag is read so the stream stays in position, but the nonzero
            // test on Factor below replaces it.
            LoadProperty(EnabledProperty, br.ReadInt32() > 0 ? true : false);
            LoadProperty(IDProperty, br.ReadInt32());
            LoadProperty(FactorProperty, br.ReadDouble());

            // Uses the same nonzero rule as the setter, through LoadProperty, so loading does not
            // go through SetProperty.
            if (Utils.MathEx.DoubleCompare(Factor, 0.0) != 0)
            {
                LoadProperty(EnabledProperty, true);
            }
            else
            {
                LoadProperty(EnabledProperty, false);
            }

            MarkOld();
        }

        private D86ArcoFactor()
        {
            MarkAsChild();
            // A new factor starts disabled with Factor at its 0.00 default, which agrees with the
            // nonzero rule.
            LoadProperty(EnabledProperty, false);
        }

        #endregion  //  Stream I/O
    }   // D86ArcoFactor
}
