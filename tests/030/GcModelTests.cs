/*
 * Tests the method model reached through AnalyzerContext. The constructor opens the database's
 * analyzer as "operate", registers it and sets AnalyzerContext.Analyzer to its other analyzer.
 * Dispose clears that, releases the database and deletes a temporary folder. Tests read method 1
 * of application 1 and write it as binary (.mbm) and XML files in that folder, then compare it
 * with a copy imported back. Others check calibration byte round trips, peak id uniqueness, copied
 * calibration levels, how temperature and pressure programs are exported and timed, new
 * chromatogram peaks and MaxumBin item names.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Common;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.ModelInterop;
using Tests.Stubs;
using Xunit;

namespace Tests.GcModel
{
    /// <summary>
    /// The method model (030) as the workstation reaches it: the analyzer model registers its
    /// method-model twin (019) and AnalyzerContext holds it; methods are read from the database
    /// stand-in, whose method 1 carries a cycle and a named peak (Methane) on detector 1.
    /// </summary>
    public class GcModelTests : IDisposable
    {
        private readonly RtrdbStandIn _standIn = new RtrdbStandIn();
        /// <summary>
        /// A folder with a GUID name, created in the constructor and deleted with all its files in
        /// Dispose, so each test's files are its own.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public GcModelTests()
        {
            Directory.CreateDirectory(_dir);
            GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");
            analyzer.Register();
            // Analyzer is a static member of AnalyzerContext, so it is shared by the whole
            // process; Dispose sets it back to null.
            AnalyzerContext.Analyzer = analyzer.GetOtherAnalyzer();
        }

        public void Dispose()
        {
            AnalyzerContext.Analyzer = null;
            _standIn.Dispose();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// This File method hides System.IO.File inside the class, which is why the tests write
        /// System.IO.File in full when reading bytes.
        /// </summary>
        private string File(string name)
        {
            return Path.Combine(_dir, name);
        }

        /// <summary>The XML of a method file, less the path of the file it came from.</summary>
        private XDocument Xml(string name)
        {
            XDocument xml = XDocument.Load(File(name));
            // MethodFilePath holds each file's own path, which differs between method.xml and
            // imported.xml; removing it lets the two compare equal. The attribute must be present,
            // or Remove is called on null.
            xml.Root.Attribute("MethodFilePath").Remove();
            return xml;
        }

        [Fact]
        public void MethodExportedToBinaryAndXmlAndImportedIsEqualToTheFirst()
        {
            Method method = AnalyzerContext.GetMethod(1, 1);
            method.SaveMbmFile(File("method.mbm"));
            method.SaveXmlFile(File("method.xml"), AnalyzerContext.DefaultDatabaseVesrion);

            // AddNewMethod gives a new method of application 1, which the binary file is then
            // opened into.
            Method imported = AnalyzerContext.GetApplication(1).MethodList.AddNewMethod();
            imported.OpenMbmFile(File("method.mbm"));
            imported.SaveMbmFile(File("imported.mbm"));
            imported.SaveXmlFile(File("imported.xml"), AnalyzerContext.DefaultDatabaseVesrion);

            NamedPeak peak = imported.NamedPeakArrayList.GetNamedPeakArray(1).NamedPeakList.Single();
            Assert.Equal("Methane", peak.CalibObject.Name);
            Assert.Equal(42.5f, peak.ExpectedRT);
            Assert.Equal(300.0, imported.Cycle.CycleStopTime);
            Assert.Equal(SmoothFunctionType.Boxcar, imported.SmoothArrayList.GetSmoothArray(1).SmoothItemList.Single().SmoothFunction);
            // The binary files must match byte for byte, and the XML files as text once their
            // paths are removed.
            Assert.Equal(System.IO.File.ReadAllBytes(File("method.mbm")), System.IO.File.ReadAllBytes(File("imported.mbm")));
            Assert.Equal(Xml("method.xml").ToString(), Xml("imported.xml").ToString());
        }

        [Fact]
        public void CalibrationObjectReadFromItsBytesIsWrittenBackUnchanged()
        {
            float dbVersion = AnalyzerContext.Analyzer.DbVersion;
            NamedPeak peak = AnalyzerContext.GetMethod(1, 1).NamedPeakArrayList.GetNamedPeakArray(1).NamedPeakList.Single();
            // Bytes written for the analyzer's own DbVersion, read by GetCalibObject and written
            // again for that version must come out the same.
            byte[] bytes = peak.CalibObject.ToByteArray(dbVersion);

            CalibObject read = CalibObject.GetCalibObject(bytes);
            Assert.Equal("Methane", read.Name);
            Assert.Equal(bytes, read.ToByteArray(dbVersion));
        }

        [Fact]
        public void PeakIdsMustBeUniqueAcrossTheMethod()
        {
            Method method = AnalyzerContext.GetMethod(1, 1);
            NamedPeak methane = method.NamedPeakArrayList.GetNamedPeakArray(1).NamedPeakList.Single();
            // Adding sets the new peak's id to 2. IsValid then turns false when the id repeats
            // Methane's, and true again at the unused 3.
            NamedPeak added = method.NamedPeakArrayList.AddPeak(1, 60f);
            Assert.Equal(2, added.CalibObject.Id);
            Assert.True(added.CalibObject.IsValid);

            added.CalibObject.Id = methane.CalibObject.Id;
            Assert.False(added.CalibObject.IsValid);

            added.CalibObject.Id = 3;
            Assert.True(added.CalibObject.IsValid);
        }

        [Fact]
        public void CalibrationLevelCopiedToAnotherPeakIsItsOwn()
        {
            Method method = AnalyzerContext.GetMethod(1, 1);
            CalibData methane = method.NamedPeakArrayList.GetNamedPeakArray(1).NamedPeakList.Single().CalibObject.Calibration.CalibData;
            CalibData added = method.NamedPeakArrayList.AddPeak(1, 60f).CalibObject.Calibration.CalibData;
            CalibLevel level = CalibLevel.NewCalibLevel();
            level.Level = 1;
            level.Known = 10.0;
            methane.CalibLevelList.Add(level);

            // CopyTo must give the added peak its own level objects: changing the copy's Known to
            // 20 leaves Methane's at 10.
            methane.CopyTo(added);
            added.CalibLevelList.Single().Known = 20.0;

            Assert.Equal(10.0, methane.CalibLevelList.Single().Known);
        }

        [Fact]
        public void CurveFitWrittenForAVersion3AnalyzerIsReadBackWithItsCoefficients()
        {
            CalibObject calib = CalibObject.NewCalibObject();
            CurveFit fit = calib.Calibration.CurveFit;
            fit.Type = CurveFitType.Linear;
            fit.PolynomialFit.GoodnessFit = 0.5;
            fit.PolynomialFit.CoeffPoints = 2;
            fit.PolynomialFit.Coeff = new System.Collections.Generic.List<double> { 1.5, 2.0 };

            // GetCalibObject gets only the bytes, yet GoodnessFit and both coefficients written
            // for version 3.0 come back.
            CalibObject read = CalibObject.GetCalibObject(calib.ToByteArray(3.0f));
            Assert.Equal(0.5, read.Calibration.CurveFit.PolynomialFit.GoodnessFit);
            Assert.Equal(new[] { 1.5, 2.0 }, read.Calibration.CurveFit.PolynomialFit.Coeff);
        }

        [Fact]
        public void TemperatureAndPressureProgramsOfOneControllerIdAreExportedApart()
        {
            Method method = AnalyzerContext.GetMethod(1, 1);
            // Both events use the same controller id, one for temperature and one for pressure.
            // Each must land in its own list in the XML, one element each.
            method.Cycle.TempPressEventList.Add(TempPressEvent.NewTempPressEvent(1, 1, MethodDataType.Temperature));
            method.Cycle.TempPressEventList.Add(TempPressEvent.NewTempPressEvent(1, 1, MethodDataType.Pressure));
            method.SaveXmlFile(File("method.xml"), AnalyzerContext.DefaultDatabaseVesrion);

            XDocument xml = XDocument.Load(File("method.xml"));
            Assert.Single(xml.Descendants("TemperatureEventList_1").Elements());
            Assert.Single(xml.Descendants("PressureEventList_1").Elements());
        }

        /// <summary>
        /// Adds an event with the given function and setpoint to the cycle's list and returns it,
        /// so a test can read the times worked out for it.
        /// </summary>
        private static TempPressEvent AddEvent(Cycle cycle, MethodDataType type, FunctionType function, double setpoint)
        {
            TempPressEvent tpe = TempPressEvent.NewTempPressEvent(1, 1, type);
            tpe.Function = function;
            tpe.Setpoint = setpoint;
            cycle.TempPressEventList.Add(tpe);
            return tpe;
        }

        [Fact]
        public void StartAndStopTimesAreChainedPerControllerTypeAndAFirstRampTakesNoTime()
        {
            Cycle cycle = AnalyzerContext.GetMethod(1, 1).Cycle;
            // Temperature and pressure controller 1 each hold for 10 s; the pressure event is
            // listed after the temperature one but starts with the cycle.
            TempPressEvent temperature = AddEvent(cycle, MethodDataType.Temperature, FunctionType.Hold, 100.0);
            TempPressEvent pressure = AddEvent(cycle, MethodDataType.Pressure, FunctionType.Hold, 100.0);
            // Working out only the pressure chain puts the event at CycleStartTime and its stop
            // 10.0 later. The temperature event listed before it does not change this.
            cycle.TempPressEventList.RecalculatStartStopTime(1, MethodDataType.Pressure, true);
            Assert.Equal(cycle.CycleStartTime, pressure.StartTime);
            Assert.Equal(cycle.CycleStartTime + 10.0, pressure.StopTime);

            // A ramp chosen for the first event of a controller.
            temperature.Function = FunctionType.Ramp;
            cycle.TempPressEventList.RecalculatStartStopTime(1, MethodDataType.Temperature, true);
            // A ramp as the first event of a controller takes no time: its stop equals its start.
            Assert.Equal(temperature.StartTime, temperature.StopTime);
            temperature.StopTime = temperature.StartTime + 5.0;
            // Even after its stop is moved 5.0 later and the times are worked out again, the first
            // ramp's Ramp stays 0.0.
            cycle.TempPressEventList.RecalculatStartStopTime(1, MethodDataType.Temperature, false);
            Assert.Equal(0.0, temperature.Ramp);
        }

        [Fact]
        public void NewChromPeakIsWrittenToBinaryAndXml()
        {
            // NewChromPeak and CreateEmptyBinPkr are static and not public, so they are reached by
            // reflection with these flags.
            var flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
            var added = (ChromPeak)typeof(ChromPeak).GetMethod("NewChromPeak", flags).Invoke(null, null);
            var peaks = ChromPeakArray.GetChromPeakArray((byte[])typeof(ChromPeakArray).GetMethod("CreateEmptyBinPkr", flags).Invoke(null, new object[] { 1 }));
            peaks.ChromPeakList.Add(added);

            // The added peak survives ToByteArray and GetChromPeakArray, and comes back with an
            // Apex of 0.
            Assert.Equal(0f, ChromPeakArray.GetChromPeakArray(peaks.ToByteArray()).ChromPeakList.Single().Peak.Apex);
            peaks.SaveXmlFile(File("peaks.xml"));
            Assert.Single(XDocument.Load(File("peaks.xml")).Descendants("Peak"));
        }

        [Fact]
        public void BinaryFileItemNamesTakeTheirTwelveBytesWhateverTheirText()
        {
            // A name with a character of more than one byte (in UTF-8 or a multibyte code page),
            // and one as long as the field.
            var bin = new MaxumBin();
            bin.Add("W\u00e4rme", 1, new byte[] { 1, 2, 3 });
            bin.Add("Chromatogram", 2, new byte[] { 4, 5 });
            bin.WriteFile(File("names.mbm"));

            byte[] bytes = System.IO.File.ReadAllBytes(File("names.mbm"));
            // The file is its header, two item headers and 3 + 2 data bytes, so the names take no
            // space beyond the item headers.
            Assert.Equal(MaxumBin.HeaderSize + 2 * MaxumBinItem.HeaderSize + 5, bytes.Length);
            var read = new MaxumBin();
            Assert.True(read.ReadFile(File("names.mbm")));
            Assert.Equal(new[] { "W\u00e4rme", "Chromatogra" }, read.Select(i => i.Name));
            Assert.Equal(new[] { 1, 2 }, read.Select(i => i.DetId));
            foreach (MaxumBinItem item in read)
                Assert.Equal(item.Bin, bytes.Skip(item.Offset).Take(item.BinSize));
        }
    }
}
