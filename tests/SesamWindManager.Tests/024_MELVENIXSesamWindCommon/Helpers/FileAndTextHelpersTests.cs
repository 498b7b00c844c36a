/*
 * Covers file-name and folder helpers, path validation, and small number and text helpers. Most
 * load case file names are built from the structure file's prefix and superelement number, such as
 * "jacket_" and 3 from "jacket_T3.FEM". Each instance creates its own temp folder in the
 * constructor and deletes it in Dispose. Tests write files and folders there to drive the lookups.
 */
using System;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.Date;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Math;
using MELVENIX.Sesam.Wind.Helpers.String;
using SesamWindModel;
using Xunit;

namespace SesamWindManager.Tests.SesamWindCommon.Helpers
{
    public class FileAndTextHelpersTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "t024helpers_" + Guid.NewGuid().ToString("N"));

        public FileAndTextHelpersTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void LoadCaseFileNamesFollowTheStructureFile()
        {
            const string structure = "jacket_T3.FEM";

            // The prefix is everything before T3 and the number follows the T; the derived names
            // below put withWave_ and a symbol before that same number.
            Assert.Equal(("jacket_", 3), FileNames.GetStructureFilePrefixAndNumber(Path.Combine(folder, structure)));
            Assert.Equal("jacket_withWave_L3.FEM", FileNames.GetWajacOutputL(structure, 3));
            Assert.Equal("jacket_withWave_BS3.FEM", FileNames.GetWajacOutputS(structure, 3, true));
            Assert.Equal("jacket_withWave_new_S3.FEM", FileNames.GetMergeOutputS(structure, 3));
            Assert.Equal("jacket_R3.SIU", FileNames.GetResultsInterfaceFile(structure));
            Assert.Equal("jacket_withWave_R3.SIN", FileNames.GetSesamFileName("jacket_withWave_", FileSymbol.R, 3, FileExtension.Sin));
            // NoExtention yields a bare name: folder/prefix, the S symbol for time definitions,
            // and the number.
            Assert.Equal(Path.Combine(folder, "MainS1"), FileNames.GetSesamFilePath(folder, FilePrefix.Main, FileSymbol.TimeDefinitions, 1, FileExtension.NoExtention));
            Assert.Equal("jacket_withWave_", FileNames.GetSestraFilePrefix("jacket_withWave_L3.FEM"));
            // Prefix and number are recovered from the R3.SIN name even though the symbol passed
            // is S.
            Assert.Equal(("jacket_withWave_", 3), FileNames.GetSesamFilePrefixAndNumber("jacket_withWave_R3.SIN", FileSymbol.S, ".SIN"));

            // A structure file name without a superelement number is refused.
            Assert.Equal(-1, FileNames.GetSuperelementNumberFromStructureFileName("jacket.FEM"));
            // The -1 returned for a name without a number fails validation, so callers can reject
            // it.
            Assert.False(DomainValidation.IsValidSuperelementNumber(FileNames.GetSuperelementNumberFromStructureFileName("jacket.FEM")));
        }

        [Fact]
        public void WaveLoadsFileIsFoundInItsOrderWithTheMergeOutputFirstForEveryStructure()
        {
            var structure = Path.Combine(folder, "jacket_T1.FEM");
            // When no candidate exists the result is an empty string, not null.
            Assert.Equal(string.Empty, FileNames.FindWaveLoadsFile(structure, 1, folder));

            File.WriteAllText(Path.Combine(folder, "jacket_withWave_L1.FEM"), "IEND");
            File.WriteAllText(Path.Combine(folder, "jacket_withWave_new_L1.FEM"), "IEND");

            // When both the plain and the "new_" L file exist, the merge output is chosen, whether
            // or not the optional flag is passed.
            Assert.Equal("jacket_withWave_new_L1.FEM", FileNames.FindWaveLoadsFile(structure, 1, folder));
            Assert.Equal("jacket_withWave_new_L1.FEM", FileNames.FindWaveLoadsFile(structure, 1, folder, false));

            File.WriteAllText(Path.Combine(folder, "jacket_withWave_R1.SIN"), "");
            // The full path of the existing R1.SIN is returned for the structure prefix "jacket_".
            Assert.Equal(Path.Combine(folder, "jacket_withWave_R1.SIN"), FileNames.GetSestraFileNameIfFileExist(folder, "jacket_"));
        }

        [Fact]
        public void CombinationFolderIsMadeAndFoundAgainAfterRename()
        {
            var combination = new SesamWindExtensionSetUpWaveWindCombination { Name = "DLC 1/2", UniqueId = "1d2c" };
            // The '/' in the name becomes '_', and the unique id is appended after another
            // underscore: "DLC 1/2" with "1d2c" gives "DLC 1_2_1d2c".
            var path = FileUtils.GenerateDefaultPathForWaveWindCombination(folder, combination);
            Assert.Equal(Path.Combine(folder, "DLC 1_2_1d2c"), path);
            FileUtils.EnsureDirectoryExists(path);

            combination.Name = "Renamed";
            // After a rename, the folder is found by its unique id and reused, and a lookup by id
            // ignores the name passed ("Other").
            Assert.Equal(path, FileUtils.GeneratePathForWaveWindCombinationOrTakeExistingIfExists(folder, combination));
            Assert.Equal(path, FileUtils.GetLoadCasePath(folder, "Other", "1d2c"));

            // A deleted combination's folder is renamed and removed once it is no longer used.
            var deleted = FindFolder.GetDeletedDirectoryPath(path);
            Directory.Move(path, deleted);
            Assert.Equal(deleted, FindFolder.ThatContainsOneOfTheseTexts(folder, "1d2c", string.Empty));
            // A combination that is still listed keeps its folder; with an empty list the renamed
            // folder is removed.
            FileUtils.DeleteUnusedWaveWindFolders(new[] { combination }, folder);
            Assert.True(Directory.Exists(deleted));
            FileUtils.DeleteUnusedWaveWindFolders(Array.Empty<SesamWindExtensionSetUpWaveWindCombination>(), folder);
            Assert.False(Directory.Exists(deleted));
        }

        [Fact]
        public void ValidatedPathStaysUnderTheWorkspaceFolder()
        {
            // The ".." that returns inside the root is accepted and normalised, while one that
            // leaves the root throws; a sibling whose name merely begins with the root path
            // ("folder2") is also refused.
            Assert.Equal(Path.Combine(folder, "inp", "WAJAC.INP"), folder.GetValidatedPathUnderRoot(Path.Combine("inp", "..", "inp", "WAJAC.INP")));
            Assert.Throws<UnauthorizedAccessException>(() => folder.GetValidatedPathUnderRoot(Path.Combine("..", "other", "x.FEM")));
            Assert.Throws<UnauthorizedAccessException>(() => FileUtils.GetValidatedPathUnderRoot(folder, folder + "2"));
        }

        [Fact]
        public void FrameworkFoldersArePerRunAndLoadFactor()
        {
            // One folder per gravity factor in "1;1.1", each also tagged with run 2, environment
            // factor 1.35 and buoyancy factor 0.9; the folders are created on disk.
            var folders = FindFolder.GetListOfFrameworkSubFolders(true, 1.35, "1;1.1", "0.9", folder, 2);

            Assert.Equal(new[] { "Framework2_fEnv1.35_fGrav1_fBuo0.9", "Framework2_fEnv1.35_fGrav1.1_fBuo0.9" },
                folders.Select(f => Path.GetFileName(f.folderName)));
            Assert.All(folders, f => Assert.True(Directory.Exists(f.folderName)));
            // Building a single name for gravity 1.1 gives the same name as the second list entry.
            Assert.Equal(Path.GetFileName(folders[1].folderName), FindFolder.GetFrameworkSubFolderName(2, 1.35, 1.1, 0.9));
        }

        [Fact]
        public void PrecomputeFilesReportEachMissingFile()
        {
            var model = new SesamWindExtensionSetUp
            {
                ProjectSettings = new SesamWindExtensionSetUpProjectSettings
                {
                    ResponseReconstruction = new SesamWindExtensionSetUpProjectSettingsResponseReconstruction { PrecomputeSubFolderPath = "pre" }
                }
            };
            Directory.CreateDirectory(Path.Combine(folder, "pre"));
            // Only the nodal unit responses file is created, so every other precompute file is
            // missing.
            File.WriteAllText(Path.Combine(folder, "pre", PrecomputeFiles.NodalUnitResponsesFile), "{}");

            var result = PrecomputeFiles.GetPrecomputedUnitResponseFilesAndMessages(model, folder);

            // Item3 is the path of the file found, Item2 is empty, and Item1 holds nine non-empty
            // lines for this setup.
            Assert.Equal(Path.Combine(folder, "pre", PrecomputeFiles.NodalUnitResponsesFile), result.Item3);
            Assert.Equal(string.Empty, result.Item2);
            Assert.Equal(9, result.Item1.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).Length);
        }

        [Fact]
        public void NumberRules()
        {
            // 600 counts as a multiple of 0.1 despite floating-point error in 0.1; a divisor of 0
            // gives false rather than an exception.
            Assert.True(Basics.IsMultipleOf(600, 0.1));
            Assert.False(Basics.IsMultipleOf(600, 0.7));
            Assert.False(Basics.IsMultipleOf(1, 0));
            // This passes even though the absolute difference, 1e-7, exceeds 1e-13, so the
            // tolerance scales with the size of the values (relative difference 4e-15).
            Assert.True(2.5e7.NearlyEqual(2.5e7 + 1e-7, 1e-13));
            // A difference of 1e-9 already counts as not equal.
            Assert.True(Basics.NotEqual(1.0, 1.0 + 1e-9));
            Assert.True(1e-14.IsZero());
            Assert.Equal(6000, (600 / 0.1).ToInt());
            // An entry that does not parse becomes 0 and the result is padded to the requested
            // count; null input gives a single 0.
            Assert.Equal(new[] { 2.5, 0.0 }, StringToDouble.Convert("2.5;x", 2));
            Assert.Equal(new[] { 0.0 }, StringToDouble.Convert(null));
        }

        [Fact]
        public void TextRules()
        {
            Assert.Equal("There are 2 files", $"There {2.IsOrAre()} 2 file{2.PluralS()}");
            Assert.Equal("1 file does", $"1 {1.FileOrFiles()} {1.DoOrDoes()}");
            Assert.Equal("A, B and C", Change.ReplaceLastOccurrence("A, B, C", ", ", " and "));
            // Blanks around entries are tolerated and entries that are not numbers are skipped.
            Assert.Equal(new[] { 3, 7, 12 }, "3, x,7,12".GetIntegersFromCommaSeparatedString());
            Assert.Equal("3,7", new[] { 3, 7 }.CreateCommaSeparatedStringFromIntegers());
            // Only the first underscore is doubled, so it shows as a literal underscore in a menu
            // item.
            Assert.Equal("DLC__1_a", "DLC_1_a".EscapeFirstUnderscoreForMenuItem());
            Assert.Equal(12, "Case_12".GetNumberAfterLastUnderscore());
            // The result is null when the part after the last underscore is not a number.
            Assert.Null("Case_a".GetNumberAfterLastUnderscore());
            Assert.Equal("WaveLoads_", FilePrefix.StructureFileNameWithWaveLoad.GetDescription());
            Assert.Equal("WAJAC3.INP", InputFileNameUtil.GenerateInputFileNameWithNumber("WAJAC.INP", 3));
            Assert.Equal("Framework_const.jnl", InputFileNameUtil.GenerateInputFileNameWithNumber("Framework_const.jnl", 0, false));
            // The exception type prefix and the stack trace line are both stripped, leaving only
            // the message.
            Assert.Equal("Disk full", FileUtils.RemoveKeywordsFromErrorMessage("System.IO.IOException: Disk full\n   at X.Y()"));
            // Only the last "_L" is replaced; the earlier one in "_L1" stays.
            Assert.Equal("jacket_L1_S", FileUtils.ReplaceLastOccurrenceInString("jacket_L1_L", "_L", "_S"));
            // The invalid characters ':' and '?' each become '_'.
            Assert.Equal("a_b_.FEM", FileUtils.SanitizeFileName("a:b?.FEM"));
            // 1536 bytes / 1024 = 1.5, shown with one decimal.
            Assert.Equal("1.5 KB", FileUtils.HumanReadableFileSizeString(1536));
            Assert.Equal("14:05:09", MELVENIX.Sesam.Wind.Helpers.Date.TimeZone.GetLocalTimeAsString(new DateTime(2024, 3, 7, 14, 5, 9), true));
        }
    }
}
