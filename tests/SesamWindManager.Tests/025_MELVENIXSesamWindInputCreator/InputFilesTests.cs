/*
 * Tests the classes that build and check solver input files in a temporary project folder with one
 * load case subfolder, LC1. Templates are copied or reset into the project folder and filled per
 * load case into the work folder. The filled files are then read back or validated. The S-file
 * tests write, modify and re-read the TIME axis. The check tests build broken files on purpose and
 * expect the checks to fail with named placeholders, missing names or rename lists. Dispose
 * deletes the project folder recursively, and the work folder with it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.Resource;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.Gravity;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.Loads;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile;
using SesamWindModel;
using Xunit;

namespace SesamWindManager.Tests.SesamWindInputCreator
{
    public class InputFilesTests : IDisposable
    {
        private readonly string project = Path.Combine(Path.GetTempPath(), "t025_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Lies inside project, so deleting project in Dispose removes it too.
        /// </summary>
        private readonly string work;

        public InputFilesTests()
        {
            work = Path.Combine(project, "LC1");
            Directory.CreateDirectory(work);
        }

        public void Dispose()
        {
            Directory.Delete(project, true);
        }

        [Fact]
        public void SestraInputIsWrittenFromTheProjectTemplateAndValidated()
        {
            Assert.True(SestraInputFile.SetInputFileToDefault(project, SestraInputFile.SuperElement));
            var input = new SestraInputFile(project, work, "SESTRA.INP") { TopLevelSuperElement = 3 };
            input.CreateInputFile(SestraInputPrefixesFactory.CreatePrefixes("jacket_", "jacket_withWave_", "jacket_"), "BHawC", true, 0.05, false, 12, 4, 0.1, 0.2, SuperelementFormatType.BHawC);

            string written = File.ReadAllText(input.GetFileWithFullPath());
            // The column padding comes from the template. The 3 comes from TopLevelSuperElement,
            // and the LOAD prefix comes from the second argument of CreatePrefixes.
            Assert.Contains("SUPE    3", written);
            Assert.Contains("LOAD    jacket_withWave_", written);
            // No token of the form #NAME# may be left unreplaced.
            Assert.DoesNotMatch("#[A-Z]+#", written);
            Assert.True(SestraInputFileValidator.ValidateSuperelement(input, out _));

            // A project template without the per load case fields must be updated.
            File.WriteAllText(Path.Combine(project, SestraInputFile.SuperElement), "SUPE 1\nEND\n");
            input.CreateInputFile(SestraInputPrefixesFactory.CreatePrefixes("jacket_", "jacket_withWave_", "jacket_"), "BHawC", true, 0.05, false, 12, 4, 0.1, 0.2, SuperelementFormatType.BHawC);
            // The stripped template has no #LOADPREFIX# field, so the filled file cannot differ
            // per load case. The validator reports the field it misses by name.
            Assert.False(SestraInputFileValidator.ValidateSuperelement(input, out string message));
            Assert.Contains("#LOADPREFIX#", message);
        }

        [Fact]
        public void FrspScorrMustBeOne()
        {
            SestraInputFile.SetInputFileToDefault(project, SestraInputFile.DynamicModalSuperposition);
            // The default template passes. Overwriting it with SCORR=0 makes the same check fail.
            Assert.True(SestraInputFile.CheckThatFrpsScorrIsOne(project, SestraInputFile.DynamicModalSuperposition).isOk);
            File.WriteAllText(Path.Combine(project, SestraInputFile.DynamicModalSuperposition), "FRSP SCORR=0\n");
            Assert.False(SestraInputFile.CheckThatFrpsScorrIsOne(project, SestraInputFile.DynamicModalSuperposition).isOk);
        }

        [Fact]
        public void SFileTimeAxisIsReadBackAfterWritingAndModifying()
        {
            string sFile = Path.Combine(work, "jacket_withWave_S1.FEM");
            SFileWriter.WriteSFile(sFile, new SFileModel { LohiCommandContent = "LOHI    1. 0.", TimeSpecification = TimeSpecification.Create(0, 0.5, 600), LoadsSpecification = new LoadsSpecification(1.0) });
            // A 0 to 600 s axis at 0.5 s gives 600 / 0.5 + 1 = 1201 time points.
            Assert.Equal(1201, TimeSpecificationExtractor.ExtractTimeSpecification(sFile, TimeCommandType.Calculation).Steps.Length);

            // The modifications run in sequence on the same file. The dynamic step sets start 10
            // and step 0.25, the ramp-up step adds RAMP, and the last step removes it again.
            SFileHelper.ModifySfileForDynamicAnalyses(sFile, true, 10, 0.25, 600);
            SFileHelper.ModifySfileForRampUpTime(sFile, true, 50, 1);
            SFileHelper.ModifySfileToNeitherRampUpNorStaticEquilibrium(sFile);
            TimeSpecification time = TimeSpecificationExtractor.ExtractTimeSpecification(sFile, TimeCommandType.Calculation);
            Assert.Equal((10.0, 0.25), (time.Start, time.Step));
            Assert.Null(SFileReader.ReadCommandContent(sFile, "RAMP"));
            // ReadCommandContent returns the text after the command name, and null when the
            // command is absent, as the RAMP check shows.
            Assert.Equal("1. 0.", SFileReader.ReadCommandContent(sFile, "LOHI"));
            // This file has no time command of the EqdsCmd kind, and the test expects
            // InvalidDataException instead of an empty axis.
            Assert.Throws<InvalidDataException>(() => TimeSpecificationExtractor.ExtractTimeSpecification(sFile, TimeCommandType.EqdsCmd));
        }

        [Fact]
        public void MainAndGravitySFilesCarryTheTimeAxis()
        {
            string wajacS = Path.Combine(work, "jacket_withWave_S1.FEM");
            File.WriteAllText(wajacS, "SEAS    2024-01-01\nLOHI    1. 0.\nTIME    0 0.5 20\n");
            // The SEAS content is read from the source S-file and passed on, so the composite file
            // repeats it. The load case number 1 is appended to the file name, giving MainS1.
            var model = new MainSFileModel(work, 1, new[] { "jacket_withWave_", "AG" }, TimeSpecification.Create(0, 0.5, 20), SFileReader.ReadCommandContent(wajacS, "SEAS"), true);
            Assert.True(MainSFileGenerator.CreateCompositeSFile(model));
            string main = Path.Combine(work, "MainS1");
            // A 0 to 20 s axis at 0.5 s gives 20 / 0.5 + 1 = 41 points.
            Assert.Equal(41, TimeSpecificationExtractor.ExtractTimeSpecification(main, TimeCommandType.WavesChaos).Steps.Length);
            Assert.Equal("2024-01-01", SFileReader.ReadCommandContent(main, "SEAS"));

            var gravity = new GravityFileModel { SFileOutputPath = Path.Combine(work, "AGS1.FEM"), LFileOutputPath = Path.Combine(work, "AGL1.FEM"), SourceSFilePath = wajacS, GravityZ = -9.81, FirstTimeStep = 1, LastTimeStep = 20 };
            // The gravity S-file takes its time step from SourceSFilePath, and the L-file starts
            // with a BGRAV line.
            Assert.True(GravityLoadsGenerator.AddFilesForGravity(gravity));
            Assert.Equal(0.5, TimeSpecificationExtractor.ExtractTimeSpecification(gravity.SFileOutputPath, TimeCommandType.Calculation).Step);
            Assert.StartsWith("BGRAV", File.ReadAllLines(gravity.LFileOutputPath)[0]);
        }

        [Fact]
        public void WajacInputIsFilledFromTheTemplateAndReadBack()
        {
            WajacInputFile.CopyTemplateWajacInpToFolder(project, "WAJAC.INP");
            // The second element of the tuple is still the template placeholder, because the
            // copied template has not been filled yet.
            Assert.Equal("#..ISPECT#", WajacInputFile.ReadSeasimInp(Path.Combine(project, "WAJAC.INP")).Item2);
            Assert.True(WajacInputFileChecks.SeedInRightPlace(Path.Combine(project, "WAJAC.INP"), false));

            var combination = new SesamWindExtensionSetUpWaveWindCombination { WaveSpectrum = 2, WaveSeed = 7, MainWaveDirection = 30 };
            var file = new WajacInputFile(work, "WAJAC.INP");
            double[] one = { 2.5 };
            file.CreateInputFile(Path.Combine(project, "WAJAC.INP"), "jacket_", "jacket_withWave_", combination, 1, 600, 3, 0.5, 30, 2,
                                 one, one, one, one, 0.07, 0.09, one, one, true, null, false, false, false);
            (string seed, string field, int spectrum, string beta, _, _, _, _) = WajacInputFile.ReadSeasimInp(file.InputFilePath);
            Assert.Equal(("7", 2, "30"), (seed, spectrum, beta));
            Assert.True(WajacInputFileChecks.HasBuoyancySetTo(2, file.InputFilePath));
        }

        [Fact]
        public void WajacChecksFindMissingFilesWrongValueCountsAndFixedCurrentIds()
        {
            var combinations = new List<SesamWindExtensionSetUpWaveWindCombination>
            {
                new SesamWindExtensionSetUpWaveWindCombination { Selected = true, SeaStateFileNumber = 1, WaveSpectrum = 4, WaveHeight = "2.0", ZeroCrossingPeriod = "6,8" }
            };
            WajacInputFile.CopyTemplateWajacInpToFolder(project, "WAJAC.INP");
            // No WAJAC1.INP exists yet for sea state file number 1, so the check fails. It lists
            // that number as missing and the calm sea file as needed.
            Assert.False(WajacInputFileChecks.CheckFiles(project, combinations, 1, true, false, true, out List<string> calmSea, out List<int> missing));
            Assert.Equal(new[] { "WAJAC_CalmSea.INP" }, calmSea);
            Assert.Equal(new[] { 1 }, missing);

            // The height string holds one value and the period string holds two, so the lengths do
            // not match. The error names both counts.
            WajacInputFileChecks.CheckLengthAndConvertWaveData(combinations[0], out string error);
            Assert.Contains("wave height has 1, expected 2", error);

            // A load case file with current id 3 is flagged as needing an update. After the
            // update, the id is copied into the combination and no file is flagged any more.
            File.WriteAllText(Path.Combine(project, "WAJAC1.INP"), "OPT15   1\nCURRENT 3\n");
            Assert.Single(WajacInputFileChecks.CurrentIdFilesNeedsUpdate(project, 2));
            WajacInputFile.UpdateCurrentProfileIdFilesAndDlcs(project, 2, combinations);
            Assert.Equal(3, combinations[0].CurrentId);
            Assert.Empty(WajacInputFileChecks.CurrentIdFilesNeedsUpdate(project, 2));
        }

        [Fact]
        public void SeismicAndInterfaceFilesWithOtherExtensionsAreCopiedToValidNames()
        {
            File.WriteAllText(Path.Combine(project, "quake.txt"), "1");
            File.WriteAllText(Path.Combine(project, "loads.INTERFACE"), "1");
            // The three names cover a file with a wrong extension, a file whose extension differs
            // only in case, and a file that does not exist.
            var combination = new SesamWindExtensionSetUpWaveWindCombination { SeismicAccelerationInputFile = "quake.txt", WindInputFile = "loads.INTERFACE", SeismicDisplacementInputFile = "gone.quakeDisp" };
            var combinations = new List<SesamWindExtensionSetUpWaveWindCombination> { combination };
            InputFileNameChecks acc = new InputFileNameChecks(), disp = new InputFileNameChecks(), loads = new InputFileNameChecks();

            Assert.False(QuakeInputFile.AreFileNamesOk(project, combinations, true, true, acc, disp));
            // Acceleration is still Ok despite its extension, because it can be renamed. The
            // missing displacement file makes its check fail.
            Assert.Equal((1, true, 1, false), (acc.WithoutExtension.Count, acc.Ok, disp.NonExisting.Count, disp.Ok));
            Assert.False(InterfaceLoadFile.AreFileNamesOk(project, combinations, false, loads));
            Assert.Single(loads.ToRename);

            QuakeInputFile.CopyAndRenameFiles(project, combinations, true);
            InterfaceLoadFile.CopyAndRenameFiles(project, combinations, false);
            // Copying keeps the old extension in the name with an underscore and adds the valid
            // extension. The interface extension is lower-cased. The combination is updated to the
            // new names.
            Assert.Equal(("quake_txt.quakeAcc", "loads.interface"), (combination.SeismicAccelerationInputFile, combination.WindInputFile));
            // With the fourth argument false, the missing displacement file no longer makes the
            // check fail.
            Assert.True(QuakeInputFile.AreFileNamesOk(project, combinations, true, false, acc, disp));
            Assert.True(InterfaceLoadFile.AreFileNamesOk(project, combinations, false, loads));
        }

        [Fact]
        public void FrameworkJournalsMustExistAndHoldTheLoadCaseFields()
        {
            FrameworkInputFile.CopyTemplateFrameworkJnlToFolder(project, "Framework_const.jnl");
            Assert.True(FrameworkInputFile.AreFrameworkFilesOk(project, 0, true, true, out _));
            // This journal has no load case fields. For one load case the check fails and names
            // the missing #LCSTART# field.
            File.WriteAllText(Path.Combine(project, "Framework_const1.jnl"), "FILE EXIT\n");
            Assert.False(FrameworkInputFile.AreFrameworkFilesOk(project, 1, true, true, out string message));
            Assert.Contains("#LCSTART#", message);
            Assert.True(FrameworkInputFile.IsPostProcessingConstJournalFile("Framework_const1.jnl"));
            // When another const journal name is passed, this name is no longer the
            // post-processing const journal.
            Assert.False(FrameworkInputFile.IsPostProcessingConstJournalFile("Framework_const1.jnl", "SesamCore_const.jnl"));
        }

        [Fact]
        public void WasimInputIsWrittenAndItsFilesChecked()
        {
            new WasimInputFile(project, work, "Wasim_setup.inp").CreateSetupInputFile("wasim.ssg", "Wasim", 9.81, 30);
            Assert.Contains("GRAVITY  9.81", File.ReadAllText(Path.Combine(work, "Wasim_setup.inp")));

            // The setup file was written to the work folder, but the check looks in the project
            // folder, so the check lists it as missing.
            Assert.False(WasimInputFile.CheckFiles(project, true, false, false, false, new List<string>(), out List<string> missing));
            Assert.Equal(new[] { "Wasim_setup.inp (Wasim setup)" }, missing);

            string fem = Path.Combine(project, "T1.FEM");
            File.WriteAllText(fem, "TDSETNAM 1 BODY\nSSUBS 1\n");
            // The FEM file has both a BODY set name and SSUBS, so both flags are true. The test
            // still expects a non-empty failure text.
            var (body, ssubs, failure) = WasimInputFile.CheckFemFileForWasimStru(fem);
            Assert.True(body && ssubs);
            Assert.NotEmpty(failure);
        }

        [Fact]
        public void DefaultInputFileIsClonedFromTheInputCreatorTemplates()
        {
            // The program's UseDefaultInputFile clones from the loaded InputCreator assembly.
            var assembly = typeof(WasimInputFile).Assembly;
            Assert.True(ReadResource.CloneTemplateInputFile(project, "wasim_SOLVE.inp", assembly));
            Assert.NotEmpty(File.ReadAllText(Path.Combine(project, "wasim_SOLVE.inp")));
            // An unknown resource name returns false and leaves no file behind.
            Assert.False(ReadResource.CloneTemplateInputFile(project, "NOSUCH.INP", assembly));
            Assert.False(File.Exists(Path.Combine(project, "NOSUCH.INP")));
        }
    }
}
