/*
 * Stores a polynomial fit as an order, a weighting mode, a goodness-of-fit value and CoeffPoints
 * coefficients, and writes them to the EZChrom binary stream or to XML. The writers use format
 * version 1 (4-byte floats) for database versions 1.0 through 3.2 and version 2 (doubles)
 * otherwise. The binary constructor reads back using the version found in the stream. CoeffPoints,
 * not the length of Coeff, decides how many coefficients are written and read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class PolynomialFit : ObjectBase.GcBusinessBase<PolynomialFit>
    {
        #region Properties

        /// <summary>
        /// Defaults to 2 and is replaced by the stream's version when the fit is read; the writers
        /// do not consult it.
        /// </summary>
        private static PropertyInfo<uint> VersionProperty = RegisterProperty<uint>(new PropertyInfo<uint>("Version", "Version", 2));
        public uint Version
        {
            get { return GetProperty(VersionProperty); }
            set { SetProperty(VersionProperty, value); }
        }

        private static PropertyInfo<int> OrderProperty = RegisterProperty<int>(new PropertyInfo<int>("Order", "Order", 0));
        public int Order
        {
            get { return GetProperty(OrderProperty); }
            set { SetProperty(OrderProperty, value); }
        }

        private static PropertyInfo<Common.WeightType> WeightProperty = RegisterProperty<Common.WeightType>(new PropertyInfo<Common.WeightType>("Weight", "Weight", Common.WeightType.eWtNone));
        public Common.WeightType Weight
        {
            get { return GetProperty(WeightProperty); }
            set { SetProperty(WeightProperty, value); }
        }

        /// <summary>
        /// Defaults to 1.0, which a new fit keeps until it is set.
        /// </summary>
        private static PropertyInfo<double> GoodnessFitProperty = RegisterProperty<double>(new PropertyInfo<double>("GoodnessFit", "GoodnessFit", 1.0));
        public double GoodnessFit
        {
            get { return GetProperty(GoodnessFitProperty); }
            set { SetProperty(GoodnessFitProperty, value); }
        }

        /// <summary>
        /// Holds the coefficient count that drives every loop over Coeff; the code here never
        /// checks it against Order.
        /// </summary>
        private static PropertyInfo<int> CoeffPointsProperty = RegisterProperty<int>(new PropertyInfo<int>("CoeffPoints", "CoeffPoints", 0));
        public int CoeffPoints
        {
            get { return GetProperty(CoeffPointsProperty); }
            set { SetProperty(CoeffPointsProperty, value); }
        }

        /// <summary>
        /// Stays null on a new fit; after a binary read it is always a list, possibly an empty one.
        /// </summary>
        private static PropertyInfo<List<double>> CoeffProperty = RegisterProperty<List<double>>(new PropertyInfo<List<double>>("Coeff", "Coeff", null));
        public List<double> Coeff
        {
            get { return GetProperty(CoeffProperty); }
            set { SetProperty(CoeffProperty, value); }
        }

        #endregion

        #region EZChromFormat Output

        public void WriteBinary(BinaryWriter bw, float dbVersion)
        {
            // Version 1 applies to database versions from 1.0 through 3.2 inclusive; for example
            // 3.2 gives 1 and 3.3 gives 2.
            uint writeVersion = 2;
            if (dbVersion.FloatCompare(1.0f) >= 0 && dbVersion.FloatCompare(3.2f) <= 0)
                writeVersion = 1;
            bw.Write(writeVersion);
            bw.Write(Order);
            // The weighting mode is stored as its underlying int value.
            bw.Write((int)Weight);
            if (writeVersion == 1)
                bw.Write((float)GoodnessFit);
            else
                bw.Write(GoodnessFit);
            // The count goes before the values. Coeff must hold at least CoeffPoints entries, and
            // with CoeffPoints 0 it is never touched, so it may be null.
            bw.Write(CoeffPoints);
            for (int i = 0; i < CoeffPoints; i++)
                if (writeVersion == 1)
                    bw.Write((float)Coeff[i]);
                else
                    bw.Write(Coeff[i]);
        }

        #endregion

        #region .Net File Save Utils

        public void WriteXml(XElement parent, float dbVersion)
        {
            uint writeVersion = 2;
            if (dbVersion.FloatCompare(1.0f) >= 0 && dbVersion.FloatCompare(3.2f) <= 0)
                writeVersion = 1;
            // Both arms of the GoodnessFit conditional have type double, so in version 1 the value
            // is rounded to float precision and then written as a double.
            XElement pf = new XElement("PolynomialFit", new XAttribute("Version", writeVersion),
                new XAttribute("Order", Order), new XAttribute("Weight", Weight),
                new XAttribute("GoodnessFit", writeVersion == 1 ? (float)GoodnessFit : GoodnessFit),
                new XAttribute("CoeffPoints", CoeffPoints));
            // Coefficients become indexed child elements, so CoeffPoints 3 produces Coeff-0,
            // Coeff-1 and Coeff-2.
            for (int i = 0; i < CoeffPoints; i++)
                pf.Add(new XElement("Coeff-" + i,
                    writeVersion == 1 ? (float)Coeff[i] : Coeff[i]));
            parent.Add(pf);
        }

        #endregion

        #region Object Utils

        public void CopyTo(PolynomialFit dest)
        {
            // Scalars are assigned only when they differ, with GoodnessFit compared through
            // MathEx.DoubleCompare, so the setters run only for real changes.
            if (this.Version != dest.Version)
                dest.Version = this.Version;
            if (this.Order != dest.Order)
                dest.Order = this.Order;
            if (this.Weight != dest.Weight)
                dest.Weight = this.Weight;
            if (MathEx.DoubleCompare(this.GoodnessFit, dest.GoodnessFit) != 0)
                dest.GoodnessFit = this.GoodnessFit;
            if (this.CoeffPoints != dest.CoeffPoints)
                dest.CoeffPoints = this.CoeffPoints;
            MathEx.DoubleEqualityComparer dblComp = new MathEx.DoubleEqualityComparer();
            // Coeff is replaced when exactly one side is null or when the contents differ under
            // DoubleEqualityComparer; two nulls or equal contents leave dest unchanged.
            if ((dest.Coeff == null && this.Coeff != null) || (dest.Coeff != null && this.Coeff == null) ||
                (this.Coeff != null && dest.Coeff != null && !this.Coeff.SequenceEqual(dest.Coeff, dblComp)))
                dest.Coeff = this.Coeff;
        }

        #endregion

        #region .Net Factory Methods

        internal static PolynomialFit NewPolynomialFit()
        {
            return new PolynomialFit();
        }

        internal static PolynomialFit GetPolynomialFit(BinaryReader br)
        {
            return new PolynomialFit(br);
        }

        #endregion

        #region .Net Data Access

        private PolynomialFit(BinaryReader br)
        {
            MarkAsChild();
            // The stored version is kept in Version and chooses float or double reads for
            // GoodnessFit and the coefficients.
            LoadProperty(VersionProperty, br.ReadUInt32());
            LoadProperty(OrderProperty, br.ReadInt32());
            LoadProperty(WeightProperty, (Common.WeightType)br.ReadInt32());
            double temp = 1;
            if (this.Version == 1)
                temp = br.ReadSingle();
            else
                temp = br.ReadDouble();
            LoadProperty(GoodnessFitProperty, temp);
            LoadProperty(CoeffPointsProperty, br.ReadInt32());
            // The list is always created, so a count of zero gives an empty list rather than null;
            // a negative count from the stream makes the List constructor throw
            // ArgumentOutOfRangeException.
            var list = new List<double>(CoeffPoints);
            for (int i=0; i < CoeffPoints; i++)
                if (this.Version == 1)
                    list.Add(br.ReadSingle());
                else
                    list.Add(br.ReadDouble());
            LoadProperty(CoeffProperty, list);
            // MarkOld flags the loaded fit as existing and unchanged.
            MarkOld();
        }
        #endregion

        #region .Net Constructor

        /// <summary>
        /// A new fit has Order 0, weight eWtNone, GoodnessFit 1.0, CoeffPoints 0 and a null Coeff,
        /// and MarkOld makes it count as existing rather than new.
        /// </summary>
        private PolynomialFit()
        {
            MarkAsChild();
            MarkOld();
        }

        #endregion
    }
}
