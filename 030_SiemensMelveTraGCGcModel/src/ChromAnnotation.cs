/*
 * Holds one chromatogram text annotation as a CSLA child object: its text, rotation angle, ARGB
 * color, horizontal and vertical alignment, font, a text position and a pointer position. Values
 * live in registered managed properties, so setters go through SetProperty, while loading from a
 * stream uses LoadProperty. The annotation can be written to a binary stream or appended as an XML
 * element, but it can be read back only from the binary form. The reading constructor consumes
 * fields in exactly the order WriteBinaryVersion1 emits them. NewChromAnnotation gives a new
 * editable instance, and GetChromAnnotation gives one loaded from a stream and marked as existing.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using System.IO;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class ChromAnnotation : GcBusinessBase<ChromAnnotation>
    {
        #region properties
        /// <summary>
        /// Each property is registered statically with a name, a display label and a default. A new
        /// annotation starts with empty text, angle 0, color 0, Left/Top alignment, font "Arial",
        /// normal weight and all four coordinates at 0.
        /// </summary>
        private static PropertyInfo<string> TextProperty = RegisterProperty<string>(new PropertyInfo<string>("Text", "Text", string.Empty));
        public string Text
        {
            get { return GetProperty(TextProperty); }
            set { SetProperty(TextProperty, value); }
        }
        private static PropertyInfo<float> AngleDegProperty = RegisterProperty<float>(new PropertyInfo<float>("AngleDeg", "Angle in Degree", 0f));
        public float AngleDeg
        {
            get { return GetProperty(AngleDegProperty); }
            set { SetProperty(AngleDegProperty, value); }
        }
        /// <summary>
        /// The color is one signed 32-bit ARGB value with alpha in the top byte, so opaque red
        /// 0xFFFF0000 reads as -65536.
        /// </summary>
        private static PropertyInfo<int> ColorArgbProperty = RegisterProperty<int>(new PropertyInfo<int>("ColorArgb", "Color in ARGB value", 0));
        public int ColorArgb
        {
            get { return GetProperty(ColorArgbProperty); }
            set { SetProperty(ColorArgbProperty, value); }
        }
        private static PropertyInfo<Common.HorizontalAlign> HorizontalAlignProperty = RegisterProperty<Common.HorizontalAlign>(new PropertyInfo<Common.HorizontalAlign>("HorizontalAlign", "Horizontal Alignment", Common.HorizontalAlign.Left));
        public Common.HorizontalAlign HorizontalAlign
        {
            get { return GetProperty(HorizontalAlignProperty); }
            set { SetProperty(HorizontalAlignProperty, value); }
        }
        private static PropertyInfo<Common.VerticalAlign> VerticalAlignProperty = RegisterProperty<Common.VerticalAlign>(new PropertyInfo<Common.VerticalAlign>("VerticalAlign", "Vertical Alignment", Common.VerticalAlign.Top));
        public Common.VerticalAlign VerticalAlign
        {
            get { return GetProperty(VerticalAlignProperty); }
            set { SetProperty(VerticalAlignProperty, value); }
        }
        private static PropertyInfo<string> FontNameProperty = RegisterProperty<string>(new PropertyInfo<string>("FontName", "Font Name", "Arial"));
        public string FontName
        {
            get { return GetProperty(FontNameProperty); }
            set { SetProperty(FontNameProperty, value); }
        }
        /// <summary>
        /// Unlike the other properties, FontSize is registered without an explicit default value.
        /// </summary>
        private static PropertyInfo<float> FontSizeProperty = RegisterProperty<float>(new PropertyInfo<float>("FontSize", "Font Size"));
        public float FontSize
        {
            get { return GetProperty(FontSizeProperty); }
            set { SetProperty(FontSizeProperty, value); }
        }
        private static PropertyInfo<Common.FontWeight> FontWeightProperty = RegisterProperty<Common.FontWeight>(new PropertyInfo<Common.FontWeight>("FontWeight", "Font Weight", Common.FontWeight.FW_NORMAL));
        public Common.FontWeight FontWeight
        {
            get { return GetProperty(FontWeightProperty); }
            set { SetProperty(FontWeightProperty, value); }
        }
        private static PropertyInfo<double> XProperty = RegisterProperty<double>(new PropertyInfo<double>("X", "X", 0.0));
        public double X
        {
            get { return GetProperty(XProperty); }
            set { SetProperty(XProperty, value); }
        }
        private static PropertyInfo<double> YProperty = RegisterProperty<double>(new PropertyInfo<double>("Y", "Y", 0.0));
        public double Y
        {
            get { return GetProperty(YProperty); }
            set { SetProperty(YProperty, value); }
        }
        /// <summary>
        /// The pointer coordinates are stored independently of X and Y; nothing in this class ties
        /// the two pairs together.
        /// </summary>
        private static PropertyInfo<double> PointerXProperty = RegisterProperty<double>(new PropertyInfo<double>("PointerX", "Pointer X", 0.0));
        public double PointerX
        {
            get { return GetProperty(PointerXProperty); }
            set { SetProperty(PointerXProperty, value); }
        }
        private static PropertyInfo<double> PointerYProperty = RegisterProperty<double>(new PropertyInfo<double>("PointerY", "Pointer Y", 0.0));
        public double PointerY
        {
            get { return GetProperty(PointerYProperty); }
            set { SetProperty(PointerYProperty, value); }
        }
        #endregion
        #region export/import

        #region binary
        internal void WriteBinary(BinaryWriter bw)
        {
            // The bracketed tag comes first; the reading constructor consumes it and discards its
            // content.
            EZChromBinaryUtilities.WriteString(bw, "[CChromAnnotation]");
            float dbVersion = AnalyzerContext.DefaultDatabaseVesrion;
            if (AnalyzerContext.Analyzer != null)
                dbVersion = AnalyzerContext.Analyzer.DbVersion;
            // Always emits object version 1, the only version the reading constructor accepts.
            WriteBinaryVersion1(bw);
        }
        private void WriteBinaryVersion1(BinaryWriter bw)
        {
            // Layout after the tag: the uint version and the text. Then come the float angle, the
            // int color and both alignments as ints. Next are the font name, the float size and
            // the weight as an int, and finally four doubles X, Y, PointerX and PointerY. Changing
            // any order or type here breaks reading unless the constructor changes to match.
            uint m_objVersion = 1;
            bw.Write(m_objVersion);
            EZChromBinaryUtilities.WriteString(bw, Text);
            bw.Write(AngleDeg);
            bw.Write(ColorArgb);
            // Enums are stored by numeric value, so renumbering members of HorizontalAlign,
            // VerticalAlign or FontWeight changes what already stored data decodes to.
            bw.Write((int)HorizontalAlign);
            bw.Write((int)VerticalAlign);
            EZChromBinaryUtilities.WriteString(bw, FontName);
            bw.Write(FontSize);
            bw.Write((int)FontWeight);
            bw.Write(X);
            bw.Write(Y);
            bw.Write(PointerX);
            bw.Write(PointerY);
        }
        #endregion
        #region xml
        internal void WriteXml(XElement parent, float dbVersion)
        {
            WriteXmlVersion1(parent);
        }
        private void WriteXmlVersion1(XElement parent)
        {
            uint m_objVersion = 1;
            // Every field becomes an attribute of one ChromAnnotation element appended to parent.
            // Enum values are written by name through XAttribute, unlike the numbers used in the
            // binary form.
            XElement aElement = new XElement("ChromAnnotation",
                                        new XAttribute("ObjectVersion", m_objVersion),
                                        new XAttribute("Text", Text),
                                        new XAttribute("AngleDeg", AngleDeg),
                                        new XAttribute("ColorArgb", ColorArgb),
                                        new XAttribute("HorizontalAlign", HorizontalAlign),
                                        new XAttribute("VerticalAlign", VerticalAlign),
                                        new XAttribute("FontName", FontName),
                                        new XAttribute("FontSize", FontSize),
                                        new XAttribute("FontWeight", FontWeight),
                                        new XAttribute("X", X),
                                        new XAttribute("Y", Y),
                                        new XAttribute("PointerX", PointerX),
                                        new XAttribute("PointerY", PointerY)
                                        );
            parent.Add(aElement);
        }
        #endregion
        #endregion
        #region factory methods
        public static ChromAnnotation NewChromAnnotation()
        {
            return new ChromAnnotation();
        }
        public static ChromAnnotation GetChromAnnotation(BinaryReader br)
        {
            return new ChromAnnotation(br);
        }
        #endregion

        #region constructor
        /// <summary>
        /// Reads in the same order WriteBinary writes, so the stream must be positioned at the
        /// start of an annotation's tag.
        /// </summary>
        private ChromAnnotation(BinaryReader br)
        {
            MarkAsChild();
            // The tag string is read to advance the stream, but its content is not checked.
            EZChromBinaryUtilities.ReadString(br); // "[CChromAnnotation]"
            uint objVersion = br.ReadUInt32();
            // Any version other than 1 throws, after the tag and the version have already been
            // consumed from the stream.
            if (objVersion == 1)
            {
                // LoadProperty sets values without marking the object dirty or running rules, so a
                // freshly read annotation does not look edited.
                LoadProperty(TextProperty, EZChromBinaryUtilities.ReadString(br));
                LoadProperty(AngleDegProperty, br.ReadSingle());
                LoadProperty(ColorArgbProperty, br.ReadInt32());
                LoadProperty(HorizontalAlignProperty, (Common.HorizontalAlign)br.ReadInt32());
                LoadProperty(VerticalAlignProperty, (Common.VerticalAlign)br.ReadInt32());
                LoadProperty(FontNameProperty, EZChromBinaryUtilities.ReadString(br));
                LoadProperty(FontSizeProperty, br.ReadSingle());
                LoadProperty(FontWeightProperty, (Common.FontWeight)br.ReadInt32());
                LoadProperty(XProperty, br.ReadDouble()); 
                LoadProperty(YProperty, br.ReadDouble());
                LoadProperty(PointerXProperty, br.ReadDouble());
                LoadProperty(PointerYProperty, br.ReadDouble());
                // MarkOld flags the object as existing rather than new, since its data came from
                // storage.
                MarkOld();
            }
            else
                throw new Exception("Invalid ChromAnnotation object version.");
        }
        /// <summary>
        /// A new annotation is a child from the start, meant to sit inside a ChromAnnotationList.
        /// </summary>
        private ChromAnnotation() { MarkAsChild(); }
        #endregion
    }
}
