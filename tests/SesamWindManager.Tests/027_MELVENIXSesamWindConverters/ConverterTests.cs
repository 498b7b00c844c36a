/*
 * Tests the converters that turn external time-series result files into rows of a time followed by
 * six load components, along with the load-case name matcher, the superelement writers and the
 * member-load reader. Each test writes small input files into its own temporary folder and runs
 * one converter. It then checks the output, either by reading it back through ReadBack or by
 * reading the written lines directly. xUnit builds a new instance for every test, so no two tests
 * share a folder, and Dispose deletes the folder with everything written into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GALDALOR.Sesam.Commons.IO;
using MELVENIX.Sesam.Wind.Bladed.BladedToSesamBackgroundWorkers;
using MELVENIX.Sesam.Wind.Bladed.LoadFileConverter;
using MELVENIX.Sesam.Wind.Bladed.Reader;
using MELVENIX.Sesam.Wind.Converters.BHawCToWind;
using MELVENIX.Sesam.Wind.Converters.SuperElement;
using MELVENIX.Sesam.Wind.Converters.SuperElement.Helpers;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.NewDataMerger.Validation;
using MELVENIX.Sesam.Wind.NewDataMerger.Wind;
using Xunit;

namespace SesamWindManager.Tests.SesamWindConverters
{
    public class ConverterTests : IDisposable
    {
        /// <summary>
        /// Created when the instance is constructed; the random suffix gives each test instance its
        /// own folder.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("t027conv_").FullName;

        public void Dispose()
        {
            // The recursive delete removes every input and output the test wrote, including
            // subfolders.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Overwrites any file of the same name and returns the full path, so the result can go
        /// straight to a converter.
        /// </summary>
        private string Write(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        private static List<double[]> ReadBack(string interfaceFile)
        {
            var errors = new List<LoadsValidationError>();
            // Parse problems are collected in errors rather than thrown, so the assert below turns
            // any of them into a test failure. The rows come from key 1 of the grouped result, and
            // each row is a time followed by six components.
            List<double[]> rows = WindDataReader.ReadAndGroupCardsByNodeId(1, 1, interfaceFile, false, false, errors)[1];
            Assert.Empty(errors);
            return rows;
        }

        [Fact]
        public void BHawCFileIsConvertedWithTheE1N1ChannelsOfItsSelFile()
        {
            // Channel 2 is a tower-top force without the e1-n1 label. Only channels 3 to 8 carry
            // that label, so GetChannels must skip channel 2.
            Write("DLC12.sel", "  Channel   Variable Descriptions\n" +
                               "      1     Time   s   Time\n" +
                               "      2     Fx kN  tower top\n" +
                               "      3     Fx kN  e1-n1\n      4  Fy kN e1-n1\n      5 Fz kN e1-n1\n      6 Mx kNm e1-n1\n      7 My kNm e1-n1\n      8 Mz kNm e1-n1\n");
            // Column 2 holds 9, which belongs to the unlabelled channel 2 and must not reach the
            // output.
            string dat = Write("DLC12.dat", "0.0 9 1 2 3 4 5 6\n0.1 9 11 12 13 14 15 16\n");
            var converter = new BHawCToWindConverter();
            string output = Path.Combine(folder, converter.GenerateWindFileName(dat));

            // The tuple holds the channel numbers for Fx, Fy, Fz, Mx, My and Mz as written in the
            // .sel file next to the .dat file.
            Assert.Equal(Tuple.Create(3, 4, 5, 6, 7, 8), converter.GetChannels(Path.ChangeExtension(dat, ".sel"), true));
            string message = converter.Convert(dat, output, true);

            Assert.StartsWith("Converted", message);
            // Row index 1 is time 0.1 followed by channels 3 to 8 (11 to 16); the 9 from channel 2
            // is left out.
            Assert.Equal(new[] { 0.1, 11, 12, 13, 14, 15, 16 }, ReadBack(output)[1]);
            // A .dat file with no matching .sel file gives a message starting with "Could not"
            // instead of throwing.
            Assert.StartsWith("Could not", converter.Convert(Write("nosel.dat", "0 1\n"), Path.Combine(folder, "x.interface"), true));
        }

        [Fact]
        public void VtsFileIsConvertedWithTheChannelsOfItsHeader()
        {
            // The header names channels in two styles, "Channel n:" and "CH n". Mz sits in channel
            // 2, ahead of the forces, so the converter must order the output by component name,
            // not by column position.
            string tff = Write("run1.tff", "VTS time series\nChannel 2: Mz [kNm]\nChannel 3: Fx\nCH 4 Fy\nCH 5 Fz\nCH 6 Mx\nCH 7 My\n0 6 1 2 3 4 5\n1 60 10 20 30 40 50\n");
            var converter = new BHawCToWindConverter();
            string output = Path.Combine(folder, converter.GenerateWindFileName(tff));

            Assert.StartsWith("Converted", converter.ConvertToVts(tff, output));
            // At time 1, Fx to My come from channels 3 to 7 (10 to 50), and Mz comes from channel
            // 2 (60), moved to the end.
            Assert.Equal(new double[] { 1, 10, 20, 30, 40, 50, 60 }, ReadBack(output)[1]);
        }

        [Fact]
        public async Task HawCFilesAreConvertedWithFixedValuesFactorsAndWindDirection()
        {
            string source = Directory.CreateDirectory(Path.Combine(folder, "hawc")).FullName;
            // a.dat has a header line and comma-separated columns; b.dat has only two columns and
            // cannot be converted.
            File.WriteAllText(Path.Combine(source, "a.dat"), "time dir F fx fy\n0,90,7,1,2\n1,90,7,3,4\n2,90,7,5,6\n");
            File.WriteAllText(Path.Combine(source, "b.dat"), "0,90\n");

            // The positional arguments set columns, line step, factors, fixed values and wind
            // direction. Only the expected row below pins down their combined effect, so check it
            // whenever an argument changes.
            var (messages, converted, notConverted) = await HawCToInterfaceFileConverter.ConvertToInterfaceFile(source, folder, "*.dat", 2, 0, 1, 2,
                false, 2, 3, false, 1, 4, true, -9, 0, true, 0, 0, true, 0, 0, true, 0, 0, new[] { ',' });

            // The counts are one file converted (a.dat) and one not (b.dat); the failure is
            // reported through messages, not an exception.
            Assert.Equal((1, 1), (converted, notConverted));
            Assert.Contains(messages, m => m.StartsWith("Could not convert") && m.Contains("b.dat"));
            // Every 2nd line: t = 0 and t = 2; Fx = 2 * 5 and Fy = 6 turned by 90 degrees.
            List<double[]> rows = ReadBack(Path.Combine(folder, "a.interface"));
            // Rounding to 9 decimals absorbs the floating-point error of the rotation. The -9 in
            // Fz is the fixed value from the argument list, not a value read from the file.
            Assert.Equal(new[] { 2.0, -6, 10, -9, 0, 0, 0 }, rows[1].Select(v => Math.Round(v, 9)).ToArray());
        }

        [Fact]
        public void ConverterHelperMatchesTheNamingSchemes()
        {
            // The candidates are upper case and one sits in a subfolder, while the load-case name
            // is lower case.
            var names = new HashSet<string> { "DLC12.INTERFACE", "SUB\\RUN3_DLC13_A_SEED1.WIND", "WS10.5_WD0_YAW8_MWD30_SEED2.ZIP" };
            var helper = new ConverterHelper();
            var loadCase = new BHawCSimplifiedLoadCase { Name = "dlc13_a", WindSpeed = 10.5, YawError = 8, MainWaveDirection = 30, WaveSeed = 2 };

            // No candidate fits the form GetBHawCWindThatMatchesLoadCase expects, so it returns
            // null rather than throwing.
            Assert.Null(helper.GetBHawCWindThatMatchesLoadCase(loadCase, names));
            // The match ignores letter case, and the returned name keeps its subfolder prefix.
            Assert.Equal("SUB\\RUN3_DLC13_A_SEED1.WIND", helper.GetWindFromDatFileThatMatchesLoadCase(loadCase, names));
            // The WS, YAW, MWD and SEED fields equal the case's WindSpeed 10.5, YawError 8,
            // MainWaveDirection 30 and WaveSeed 2.
            Assert.Equal("WS10.5_WD0_YAW8_MWD30_SEED2.ZIP", helper.GetNonBHawCWindThatMatchesLoadCase(loadCase, names));
        }

        [Fact]
        public void SuperelementFilesHoldTheRetainedNodesMatricesGravityAndWaveLoads()
        {
            // A minimal structure: node 7 at (1, 2, 3), a boundary card for it, and IEND to end
            // the file.
            string structure = Path.Combine(folder, "jacket_T1.FEM");
            using (var writer = new SifWriter(File.Create(structure)))
            {
                writer.WriteCard("GCOORD", 7, 1, 2, 3);
                writer.WriteCard("BNBCD", 7, 6, 4, 4, 4, 4, 4, 4);
                writer.WriteCard("IEND", 0.0, 0.0, 0.0, 0.0);
            }

            // Builds a 6x6 matrix with 2 on the diagonal, used as both the stiffness matrix and
            // the mass matrix.
            string identity = string.Join("\n", Enumerable.Range(0, 6).Select(r => string.Join(" ", Enumerable.Range(0, 6).Select(c => r == c ? "2" : "0"))));
            string sescan = Write("SESTRA.LOG", $"STIFFNESS MATRIX 6\n{identity}\nMASS MATRIX 6\n{identity}\n" +
                                                "LOAD VECTOR 1 6\n0 0 0 0 0 0\nLOAD VECTOR 2 6\n2 0 0 0 0 4\n");
            var signature = new SignatureProvider { SoftwareNameAndVersion = "Test", ConversionDateTime = new DateTime(2026, 1, 2) };
            // The expected name below shows the slash in "DLC 1/2" turned into a dash and the
            // structure's .FEM extension dropped.
            string dataFile = Path.Combine(folder, SuperElementDataFile.GetSuperelementFileName("id", "DLC 1/2", "jacket_T1.FEM", 3, 10, 0, 0, 0, 1, null, "Proj", null, null, ".dat"));
            string waveFile = Path.Combine(folder, "waves.ses");

            // With the mass diagonal of 2 and gravity 9.81, the expected z entry of the gravity
            // vector is -2 * 9.81 = -19.62.
            new SuperElementDataFile(new MfileHelper()).ConvertToSiemensFormat(structure, sescan, dataFile, "BHawC", "jacket_", false, 9.81, -30, signature);
            new SuperelementWaveLoadDataFile(new MfileHelper()).ConvertToVtsFlex5Format(structure, sescan, new List<double> { 0.0, 1.0 }, waveFile, 0, 0.5, 1,
                new[] { 0.0, 1.0 }, "Irregular", 20, 30, 0, 5, 8, false, signature);

            Assert.Equal("jacket_T1_Proj_Row3_DLC 1-2_WS10_Yaw0_WD0_MWD0_Seed1.dat", Path.GetFileName(dataFile));
            string[] data = File.ReadAllLines(dataFile);
            // The node id may be written as 7.00000000E+000, so it is replaced with 7 before
            // looking for the coordinate line.
            Assert.Contains("7 1.00000000E+000 2.00000000E+000 3.00000000E+000", data.Select(l => l.Replace("7.00000000E+000", "7")));
            // The gravity values are on the line straight after the "GRAVITY LOAD VECTOR 6"
            // header.
            Assert.Equal("0.00000000E+000 0.00000000E+000 -1.96200000E+001 0.00000000E+000 0.00000000E+000 0.00000000E+000", data[Array.IndexOf(data, "GRAVITY LOAD VECTOR 6") + 1]);
            string[] waves = File.ReadAllLines(waveFile);
            // The first checked data row is two lines below the "WAVE LOADS 3" header.
            Assert.StartsWith("5.00000000E-001 5.00000000E-001 1.00000000E+000", waves[Array.FindIndex(waves, l => l.StartsWith("WAVE LOADS 3")) + 2]);
            // With an empty time list, this call must throw InvalidDataException instead of
            // writing a file.
            Assert.Throws<InvalidDataException>(() => new SuperelementWaveLoadDataFile(new MfileHelper()).ConvertToSiemensFormat(structure, sescan, new List<double>(), waveFile, "BHawC", new[] { 0.0, 1, 2 }, "x", signature));
        }

        [Fact]
        public void BladedMemberLoadsAreReadThroughTheResultsApiAndConverted()
        {
            // The project has three nodes along z, two steel members joining them, and a support
            // at node 1.
            string project = Write("tower.$PJ", "CALCULATION 7\nNODE 1 0 0 -20\nNODE 2 0 0 0\nNODE 3 0 0 20\nMEMBER 1 1 2 Steel\nMEMBER 2 2 3 Steel\nMATERIAL Steel 2.1e11 8.1e10 7850\nSUPPORT 1\n");
            // The header describes 6 variables by 4 member ends by 2 time steps of 4-byte floats,
            // with time starting at 0 in steps of 0.5.
            Write("run1.%25", "FORMAT R*4\nNDIMENS 3\nDIMENS 6 4 2\nGENLAB 'Member loads'\nVARIAB 'Local Fx' 'Local Fy' 'Local Fz' 'Local Mx' 'Local My' 'Local Mz'\n" +
                              "AXISLAB 'Member end'\nAXIMETH 3\nAXIVAL 1 2 3 4\nAXISLAB 'Time'\nAXIUNIT s\nAXIMETH 2\nMIN 0\nSTEP 0.5\n");
            // Value = 100 * time step + 10 * member end + component.
            float[] values = Enumerable.Range(0, 2).SelectMany(t => Enumerable.Range(0, 4).SelectMany(e => Enumerable.Range(0, 6).Select(v => (float)((100 * t) + (10 * e) + v)))).ToArray();
            string load = Path.Combine(folder, "run1.$25");
            // Floats are written in generator order: time outermost, then member end, then
            // component.
            File.WriteAllBytes(load, values.SelectMany(BitConverter.GetBytes).ToArray());

            var bladedFile = new BladedFile(load, project);
            var beams = new List<Beam>();
            Assert.True(BladedFile.GetListOfBeams(project, new List<string>(), beams, out var materials, out var nodes, out var supports));
            Assert.Equal("Steel", BladedDataReader.GetMaterialIntoStructureWithResultsBeamMaterial(materials.Single()).Name);
            Assert.True(bladedFile.Convertible);
            // The search returns the binary "$" file, not the "%" header file.
            Assert.Equal("run1.$25", BladedFile.FindBladedFile(folder, false));

            string windFile = Path.Combine(folder, "run1.wind");
            // Member 2 end 1 is the third of the four ends, so e = 2 in the generator. At t = 0.5
            // that gives 100 + 20 + 0..5 = 120..125.
            Assert.True(bladedFile.ConvertLoads(Tuple.Create(2, 1), ref windFile, project));
            Assert.Equal(new double[] { 0.5, 120, 121, 122, 123, 124, 125 }, ReadBack(windFile)[1]);
            // The project has no member 3, so the conversion returns false.
            Assert.False(bladedFile.ConvertLoads(Tuple.Create(3, 1), ref windFile, project));

            string sin = Path.Combine(folder, "run1_R1.SIN");
            List<string> messages = SinConverterThreadStarter.ConvertToSinFile(new BladedDataReaderSettings { BladedProjectFile = project, BladedLoadFile = load }, sin, false);
            Assert.DoesNotContain(messages, m => m.StartsWith("Error"));
            List<MELVENIX.Sesam.SifApi.Core.ISifData> cards = MELVENIX.Sesam.Wind.Helpers.FEMFile.Cards.ReadCardsFromFile(sin);
            // Eight is the four member ends times the two time steps in the header.
            Assert.Equal(8, cards.Count(c => c.Ident.Trim() == "RVFORCES"));

            // Ten bytes cannot hold 6 * 4 * 2 floats of 4 bytes (192 bytes), so the length check
            // fails.
            File.WriteAllBytes(load, new byte[10]);
            Assert.False(new BladedFile(load, project).HasCorrectLength);
        }

        [Fact]
        public void BladedMemberLoadTimesStartAtTheMinimumOfThePrimaryAxis()
        {
            // R*8 means 8-byte values, and MIN 30 sets the time of the first step.
            Write("run2.%25", "FORMAT R*8\nNDIMENS 3\nDIMENS 6 2 2\nGENLAB 'Member loads'\nVARIAB 'Fx' 'Fy' 'Fz' 'Mx' 'My' 'Mz'\n" +
                              "AXISLAB 'Member end'\nAXIMETH 3\nAXIVAL 1 2\nAXISLAB 'Time'\nAXIUNIT s\nAXIMETH 2\nMIN 30\nSTEP 0.5\n");
            string load = Path.Combine(folder, "run2.$25");
            // Zero-filled data of exactly the size the header promises: 6 * 2 * 2 values of 8
            // bytes.
            File.WriteAllBytes(load, new byte[6 * 2 * 2 * 8]);

            // Column 0 of each row is the time: 30, then 30 + 0.5.
            Assert.Equal(new[] { 30.0, 30.5 }, BladedDataReader.ReadMemberEndLoads(load, 1, 1).Select(row => row[0]));
        }
    }
}
