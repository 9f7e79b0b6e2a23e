/*
 * Holds one Exxon coefficient for a D86 method together with a reference to the temperature array
 * it applies to. The coefficient, ID and Enabled flag are written as a binary record or as XML
 * attributes. The temperature array is set only by the three-argument factory or the property
 * setter, and it is not part of either output, so an object read from a stream has a null array
 * until one is assigned.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Csla;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// D86 Exxon Coefficient Data
    /// Coeff - Default Exxon Coefficient on This Temp Array
    /// </summary>
    [Serializable]
    public class D86ExxonCoeff : SimDisObjectBase.SimDisObjectBase<D86ExxonCoeff>
    {
        #region Public Properties

        private static PropertyInfo<double> CoeffProperty = RegisterProperty<double>(new PropertyInfo<double>("Coeff", "Coeff", 0.00));
        public double Coeff
        {
            get
            {
                return GetProperty(CoeffProperty);
            }

            set
            {
                SetProperty(CoeffProperty, value);
            }
        }

        private static PropertyInfo<D86ExxonTempArray> D86ExxonTempArrayProperty = RegisterProperty<D86ExxonTempArray>(new PropertyInfo<D86ExxonTempArray>("D86ExxonTempArray", "D86ExxonTempArray", null));
        public D86ExxonTempArray D86ExxonTempArray
        {
            get
            {
                // Unlike the factor list in D86ArcoCorr, this getter creates nothing. It returns
                // the registered null default when no array was loaded or set.
                return GetProperty(D86ExxonTempArrayProperty);
            }

            set
            {
                SetProperty(D86ExxonTempArrayProperty, value);
            }
        }

        #endregion public properites

        #region  Stream I/O

        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CD86ExxonCoeff]");  // class name as string
            UInt32 nClassVersion = 1;       // version number to handle format changes
            bw.Write(nClassVersion);
            // The field order Enabled, ID, Coeff must match the BinaryReader constructor.
            bw.Write(Enabled ? 1 : 0);
            bw.Write(ID);
            bw.Write(Coeff);
        }

        internal void WriteXml(XElement parent)
        {
            UInt32 classVersion = 1;       // version number to handle format changes
            XElement root = new XElement("D86ExxonCoeff",
                        new XAttribute("ObjectVersion", classVersion),
                        new XAttribute("Enabled", Enabled),
                        new XAttribute("ID", ID),
                        new XAttribute("Coeff", Coeff)
            );
            parent.Add(root);
        }

        internal static D86ExxonCoeff NewD86ExxonCoeff()
        {
            return new D86ExxonCoeff();
        }

        internal static D86ExxonCoeff NewD86ExxonCoeff(int id, double coeff, D86ExxonTempArray tempArray)
        {
            return new D86ExxonCoeff(id, coeff, tempArray);
        }

        internal static D86ExxonCoeff GetD86ExxonCoeff(BinaryReader br)
        {
            return new D86ExxonCoeff(br);
        }

        private D86ExxonCoeff(BinaryReader br)
        {
            MarkAsChild();
            EZChromBinaryUtilities.ReadString(br);       // skip class name
            UInt32 nClassVersion = br.ReadUInt32();	// read version number to handle format changes
            if (nClassVersion != 1)
            {
                throw new Exception("Invalid D86ExxonCoeff object version.");
            }
            // Any positive int reads as enabled. Nothing after Coeff is read, which matches what
            // WriteBinary writes.
            LoadProperty(EnabledProperty, br.ReadInt32() > 0 ? true : false);
            LoadProperty(IDProperty, br.ReadInt32());
            LoadProperty(CoeffProperty, br.ReadDouble());
            // MarkOld marks the loaded coefficient as existing rather than new.
            MarkOld();
        }
        
        private D86ExxonCoeff(int id, double coeff, D86ExxonTempArray tempArray)
        {
            MarkAsChild();
            LoadProperty(IDProperty, id);
            LoadProperty(CoeffProperty, coeff);
            // Loaded without change tracking; no other constructor sets the array.
            LoadProperty(D86ExxonTempArrayProperty, tempArray);

        }
       

        private D86ExxonCoeff()
        {
            // Leaves Coeff at 0.00 and the temperature array at its null default.
            MarkAsChild();
        }
        #endregion  //  Stream I/O
    }   // D86ExxonCoeff
}
