/*
 * Holds the settings of one calibration curve fit as a child business object and moves them to and
 * from a tagged binary stream, XML, or another instance. Type selects which of three fit
 * sub-objects is active: point-to-point, polynomial (shared by linear, quadratic and cubic), or
 * average response factor. Writing, reading and copying touch only the active sub-object, so the
 * binary record is a tag string, a version and four int-coded fields, followed by the selected
 * fit's own record. Sub-objects are created up front for new instances and lazily by their getters
 * otherwise.
 */
using System;
using Csla;
using System.Data.SqlClient;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Common;
using System.IO;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel {
    [Serializable]
    public class CurveFit : GcBusinessBase<CurveFit> {
        #region Private Fields

        /// <summary>
        /// With this default, a new instance writes and copies through the point-to-point
        /// sub-object until Type is changed.
        /// </summary>
        private static PropertyInfo<CurveFitType> TypeProperty =
            RegisterProperty<CurveFitType>(new PropertyInfo<CurveFitType>("Type", "Type", CurveFitType.PointToPoint));
        private static PropertyInfo<bool> ForceThruZeroProperty =
            RegisterProperty<bool>(new PropertyInfo<bool>("ForceThruZero", "ForceThruZero", false));
        private static PropertyInfo<bool> ValidProperty =
            RegisterProperty<bool>(new PropertyInfo<bool>("Valid", "Valid", false));
        private static PropertyInfo<bool> InvertedFitProperty =
            RegisterProperty<bool>(new PropertyInfo<bool>("InvertedFit", "Valid", false));
        /// <summary>
        /// The three fit properties default to null, and the getters below fill them on first
        /// access, so other code should reach them through the getters rather than the fields.
        /// </summary>
        private static PropertyInfo<PointToPointFit> PointToPointFitProperty =
            RegisterProperty<PointToPointFit>(new PropertyInfo<PointToPointFit>("PointToPointFit", "PointToPointFit", null));
        private static PropertyInfo<PolynomialFit> PolynomialFitProperty =
            RegisterProperty<PolynomialFit>(new PropertyInfo<PolynomialFit>("PolynomialFit", "PolynomialFit", null));
        private static PropertyInfo<AvgRfFit> AvgRfFitProperty =
            RegisterProperty<AvgRfFit>(new PropertyInfo<AvgRfFit>("AvgRfFit", "AvgRfFit", null));


        #endregion

        #region Business Methods

        /// <summary>
        /// Determines the type of curve fit to use.
        /// </summary>
        public CurveFitType Type {
            get { return GetProperty<CurveFitType>(TypeProperty); }
            set { SetProperty<CurveFitType>(TypeProperty, value); }
        }

        /// <summary>
        /// Force regression through 0 (e.g., constant y-intercept of 0)?
        /// </summary>
        public bool ForceThruZero {
            get { return GetProperty<bool>(ForceThruZeroProperty); }
            set { SetProperty<bool>(ForceThruZeroProperty, value); }
        }

        /// <summary>
        /// Determines if residual standard deviation of current curve fit meets residual standard deviation limit.
        /// </summary>
        public bool Valid {
            get { return GetProperty<bool>(ValidProperty); }
            set { SetProperty<bool>(ValidProperty, value); }
        }

        /// <summary>
        /// Does the curve fit line have a negative slope?
        /// </summary>
        public bool InvertedFit {
            get { return GetProperty<bool>(InvertedFitProperty); }
            set { SetProperty<bool>(InvertedFitProperty, value); }
        }

        /// <summary>
        /// When the field is absent or null, a fresh fit is stored with LoadProperty, so creating
        /// it lazily does not count as a property change on this object.
        /// </summary>
        public PointToPointFit PointToPointFit {
            get {
                if (!FieldExistsAndIsNotNull(PointToPointFitProperty))
                    LoadProperty<PointToPointFit>(PointToPointFitProperty,PointToPointFit.NewPointToPointFit());
                return GetProperty<PointToPointFit>(PointToPointFitProperty);
            }
        }

        public PolynomialFit PolynomialFit {
            get {
                if (!FieldExistsAndIsNotNull(PolynomialFitProperty))
                    LoadProperty<PolynomialFit>(PolynomialFitProperty,PolynomialFit.NewPolynomialFit());
                return GetProperty<PolynomialFit>(PolynomialFitProperty);
            }
        }

        public AvgRfFit AvgRfFit {
            get {
                if (!FieldExistsAndIsNotNull(AvgRfFitProperty))
                    LoadProperty<AvgRfFit>(AvgRfFitProperty,AvgRfFit.NewAvgRfFit());
                return GetProperty<AvgRfFit>(AvgRfFitProperty);
            }
        }

        #endregion

        #region Overrides

        #region Serialization

        /// <summary>
        /// Writes the tag string and object version 1, then Type, ForceThruZero, Valid and
        /// InvertedFit as 32-bit ints (booleans as 1 or 0), then the active fit's record. The
        /// reading constructor consumes the fields in this same order, so the two must change
        /// together. An unknown Type throws only after the header is already in the stream.
        /// </summary>
        public void WriteBinary(BinaryWriter bw, float dbVersion) {
            #region Parameter Validation

            #endregion

            EZChromBinaryUtilities.WriteString(bw, "[CCurveFit]");
            uint objVersion = 1;
            bw.Write(objVersion);
            bw.Write((int)Type); 
            bw.Write(ForceThruZero ? 1 : 0);
            bw.Write(Valid ? 1 : 0);
            bw.Write(InvertedFit ? 1 : 0);
            // Linear, Quadratic and Cubic all go through the single PolynomialFit sub-object.
            switch (Type) {
                case CurveFitType.PointToPoint:
                    PointToPointFit.WriteBinary(bw, dbVersion);
                    break;
                case CurveFitType.Linear:
                case CurveFitType.Quadratic:
                case CurveFitType.Cubic:
                    PolynomialFit.WriteBinary(bw, dbVersion);
                    break;
                case CurveFitType.AvgRf:
                    AvgRfFit.WriteBinary(bw, dbVersion);
                    break;
                default:
                    throw new Exception("Invalid curve fit type.");
            }
        }

        /// <summary>
        /// Builds a CurveFit element whose attributes mirror the binary header, nests the active
        /// fit inside it, and appends it to parent. Unlike WriteBinary, an unrecognised Type is not
        /// an error here: the element is written with no fit child.
        /// </summary>
        public void WriteXml(XElement parent, float dbVersion) {
            #region Parameter Validation

            #endregion

            uint objVersion = 1;

            XElement xeCurveFit = new XElement("CurveFit",
                new XAttribute("ObjectVersion", objVersion),
                new XAttribute("Type", Type),
                new XAttribute("ForceThruZero", ForceThruZero),
                new XAttribute("Valid", Valid),
                new XAttribute("InvertedFit", InvertedFit));
            switch (Type) {
                case CurveFitType.PointToPoint:
                    PointToPointFit.WriteXml(xeCurveFit, dbVersion);
                    break;
                case CurveFitType.Linear:
                case CurveFitType.Quadratic:
                case CurveFitType.Cubic:
                    PolynomialFit.WriteXml(xeCurveFit, dbVersion);
                    break;
                case CurveFitType.AvgRf:
                    AvgRfFit.WriteXml(xeCurveFit, dbVersion);
                    break;
            }
            parent.Add(xeCurveFit);
        }

        #endregion

        /// <summary>
        /// Copies the header values, then only the fit that matches this object's Type. Each scalar
        /// is assigned only when it differs, so unchanged values never pass through dest's setters.
        /// Fits of other types in dest keep their previous contents.
        /// </summary>
        public void CopyTo(CurveFit dest) {
            #region Parameter Validation

            #endregion

            if (Type != dest.Type)
                dest.Type = Type;

            if (ForceThruZero != dest.ForceThruZero)
                dest.ForceThruZero = ForceThruZero;

            if (Valid != dest.Valid)
                dest.Valid = Valid;

            if (InvertedFit != dest.InvertedFit)
                dest.InvertedFit = InvertedFit;

            // The dest getters create the target fit when it is missing, so the copy has somewhere
            // to go even if dest was read from binary with a different Type.
            switch (Type) {
                case CurveFitType.PointToPoint:
                    PointToPointFit.CopyTo(dest.PointToPointFit);
                    break;
                case CurveFitType.Linear:
                case CurveFitType.Quadratic:
                case CurveFitType.Cubic:
                    PolynomialFit.CopyTo(dest.PolynomialFit);
                    break;
                case CurveFitType.AvgRf:
                    AvgRfFit.CopyTo(dest.AvgRfFit);
                    break;
            }
        }

        /// <summary>
        /// Clears dirty state on all three fits, not just the active one. The getters create any
        /// missing fit first, so on an instance read from binary this call adds the fits that were
        /// never loaded.
        /// </summary>
        public override void MarkAllClean() {
            PointToPointFit.MarkAllClean();
            PolynomialFit.MarkAllClean();
            AvgRfFit.MarkAllClean();
            MarkOld();
        }

        #endregion

        #region Csla Stuff

        #region Factory Methods

        /// <summary>
        /// The factories are internal and the constructors private, so only this assembly can
        /// create instances.
        /// </summary>
        internal static CurveFit NewCurveFit() {
            return new CurveFit();
        }

        internal static CurveFit GetCurveFit(BinaryReader br) {
            return new CurveFit(br);
        }

        #endregion

        #region Constructors
        
        /// <summary>
        /// Reads the record produced by WriteBinary. The tag string is read and discarded, and only
        /// version 1 is accepted. Any positive int counts as true for the flags. Only the fit named
        /// by Type is read from the stream; the others stay unset until their getters create them.
        /// MarkOld at the end makes the loaded object start as existing rather than new.
        /// </summary>
        private CurveFit(BinaryReader br) {
            #region Parameter Validation

            #endregion

            MarkAsChild();

            EZChromBinaryUtilities.ReadString(br);
            uint objVersion = br.ReadUInt32();
            if (objVersion != 1)
                throw new Exception("Invalid CCurveFit object version.");

            LoadProperty<CurveFitType>(TypeProperty, (CurveFitType) br.ReadInt32());
            LoadProperty<bool>(ForceThruZeroProperty, br.ReadInt32() > 0 ? true : false);
            LoadProperty<bool>(ValidProperty, br.ReadInt32() > 0 ? true : false );
            LoadProperty<bool>(InvertedFitProperty, br.ReadInt32() > 0 ? true : false);
            switch (Type) {
                case CurveFitType.PointToPoint:
                    LoadProperty<PointToPointFit >(PointToPointFitProperty,PointToPointFit.GetPointToPointFit(br));
                    break;
                case CurveFitType.Linear:
                case CurveFitType.Quadratic:
                case CurveFitType.Cubic:
                    LoadProperty<PolynomialFit >(PolynomialFitProperty,PolynomialFit.GetPolynomialFit(br));
                    break;
                case CurveFitType.AvgRf:
                    LoadProperty<AvgRfFit >(AvgRfFitProperty,AvgRfFit.GetAvgRfFit(br));
                    break;
                default:
                    throw new Exception("Invalid curve fit type.");
            }
                MarkOld();
        }

        /// <summary>
        /// New instances are marked as children and get all three fits immediately, so no getter
        /// has to create one later.
        /// </summary>
        private CurveFit() {
            /* require use of factory method */
            MarkAsChild();
            LoadProperty<AvgRfFit>(AvgRfFitProperty, AvgRfFit.NewAvgRfFit());
            LoadProperty<PointToPointFit>(PointToPointFitProperty, PointToPointFit.NewPointToPointFit());
            LoadProperty<PolynomialFit>(PolynomialFitProperty, PolynomialFit.NewPolynomialFit());
        }
        #endregion

        #endregion
    }
}
