/*
 * Checks and repairs the input file names of one kind given per combination. The caller passes a
 * selector for the file property and the accepted extensions. AreFileNamesOk sorts each distinct
 * named file into the lists of an InputFileNameChecks. CopyAndRenameFiles then copies every
 * existing file whose extension is not exactly valid to a name built by ValidName with the first
 * valid extension, and writes that name back through the setter. Both resolve the names against
 * the project folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Helpers.File;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// Name checks and renaming of the input files that each combination names (relative to the
    /// project folder). The tasks accept a file only with its exact extension, e.g. ".quakeAcc";
    /// a file "case1.txt" is copied to "case1_txt.quakeAcc" and "case1.QUAKEACC" to "case1.quakeAcc".
    /// </summary>
    internal static class CombinationInputFiles
    {
        internal static bool AreFileNamesOk(string projectFolderPath, IEnumerable<SesamWindExtensionSetUpWaveWindCombination> combinations,
                                            Func<SesamWindExtensionSetUpWaveWindCombination, string> fileOf, string[] validExtensions, InputFileNameChecks checks)
        {
            // Emptied first so that results from an earlier call with the same object do not stay
            // in the lists.
            checks.Clear();
            // FileNames drops blank names and names that differ only in case, so "a.SIN" and
            // "A.sin" are judged once, under the first spelling.
            foreach (string file in FileNames(combinations, fileOf))
            {
                checks.UserSpecified.Add(file);
                // A missing file is recorded only as NonExisting and skips the later checks. This
                // alone makes Ok false.
                if (!System.IO.File.Exists(Path.Combine(projectFolderPath, file)))
                {
                    checks.NonExisting.Add(file);
                    continue;
                }

                // Only the file name part is tested for whitespace, not the folder. The result is
                // recorded but does not affect AllNamesValid.
                if (Path.GetFileName(file).Any(char.IsWhiteSpace))
                {
                    checks.WithWhitespace.Add(file);
                }

                string extension = Path.GetExtension(file);
                // An exact-case match needs nothing. With ".quakeAcc", "c.quakeAcc" passes,
                // "c.QUAKEACC" goes to ToRename, and "c.txt" or "c" (empty extension) goes to
                // WithoutExtension.
                if (validExtensions.Contains(extension, StringComparer.Ordinal))
                {
                    continue;
                }

                if (validExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase))
                {
                    checks.ToRename.Add(file);
                }
                else
                {
                    checks.WithoutExtension.Add(file);
                }
            }

            // Returns false also when files only need copying to a valid name, even though Ok is
            // true then.
            return checks.AllNamesValid;
        }

        /// <summary>
        /// Copies every existing file without a valid extension to the valid name beside it and
        /// points the combinations at the copy. The original file is kept.
        /// </summary>
        internal static void CopyAndRenameFiles(string projectFolderPath, IEnumerable<SesamWindExtensionSetUpWaveWindCombination> combinations,
                                                Func<SesamWindExtensionSetUpWaveWindCombination, string> fileOf,
                                                Action<SesamWindExtensionSetUpWaveWindCombination, string> setFile, string[] validExtensions)
        {
            if (combinations == null)
            {
                return;
            }

            // Keyed without case, so a source named in several combinations, even in different
            // case, is copied once and all of them get the same new name.
            var renamed = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (SesamWindExtensionSetUpWaveWindCombination combination in combinations)
            {
                string file = fileOf(combination);
                // Blank names and names whose extension already matches exactly are left
                // unchanged.
                if (string.IsNullOrWhiteSpace(file) || validExtensions.Contains(Path.GetExtension(file), StringComparer.Ordinal))
                {
                    continue;
                }

                string source = Path.Combine(projectFolderPath, file);
                // Missing files are skipped, and the combination keeps its old name.
                if (!System.IO.File.Exists(source))
                {
                    continue;
                }

                if (!renamed.TryGetValue(file, out string newFile))
                {
                    // The copy always takes the first valid extension, so a load file "a.txt"
                    // becomes "a_txt.interface", never ".wind".
                    newFile = ValidName(file, validExtensions[0]);
                    FileUtils.CopyFileAndSetNormalAttributes(source, Path.Combine(projectFolderPath, newFile));
                    renamed[file] = newFile;
                }

                setFile(combination, newFile);
            }
        }

        /// <summary>
        /// "dir/case1.txt" gives "dir/case1_txt.ext", "case1.EXT" gives "case1.ext", "case1" gives "case1.ext".
        /// </summary>
        internal static string ValidName(string file, string validExtension)
        {
            string extension = Path.GetExtension(file);
            string name = Path.GetFileNameWithoutExtension(file);
            // Compared without case, so a wrong-case valid extension is replaced rather than kept
            // as a suffix. An empty extension adds nothing.
            if (extension.Length > 0 && !string.Equals(extension, validExtension, StringComparison.OrdinalIgnoreCase))
            {
                name += "_" + extension.TrimStart('.');
            }

            string folder = Path.GetDirectoryName(file);
            return string.IsNullOrEmpty(folder) ? name + validExtension : Path.Combine(folder, name + validExtension);
        }

        private static IEnumerable<string> FileNames(IEnumerable<SesamWindExtensionSetUpWaveWindCombination> combinations,
                                                     Func<SesamWindExtensionSetUpWaveWindCombination, string> fileOf)
        {
            // A null sequence counts as empty. ToList runs the selector once per combination
            // before the loop uses the names.
            return (combinations ?? Enumerable.Empty<SesamWindExtensionSetUpWaveWindCombination>())
                .Select(fileOf)
                .Where(f => !string.IsNullOrWhiteSpace(f))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }
    }
}
