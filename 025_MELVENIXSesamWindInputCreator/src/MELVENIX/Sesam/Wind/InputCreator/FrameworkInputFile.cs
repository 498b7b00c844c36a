/*
 * Checks and supplies the post-processing journal files of a project folder. JournalNames builds
 * the expected names: the base journal (SesamCore_const.jnl when the project uses Sesam Core for
 * code checks, else Framework_const.jnl) and one numbered name per additional file, generated by
 * InputFileNameUtil. AreJournalFilesOk matches each expected name against the folder listing
 * without case. It can also require the exact case and the load factor fields in the content.
 * IsPostProcessingConstJournalFile recognises such names by a pattern. Template copies and
 * template text come from TemplateFiles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MELVENIX.Sesam.Wind.Helpers.File;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// The post-processing journals of a workspace: Framework_const.jnl or SesamCore_const.jnl and the
    /// numbered additional ones (Framework_const1.jnl, ...). The Framework task fills in their #NAME#
    /// fields; scaling the results of a combination by its load factors needs #LCSTART# and #LCEND#.
    /// </summary>
    public static class FrameworkInputFile
    {
        public const string FrameworkJournal = "Framework_const.jnl";
        public const string SesamCoreJournal = "SesamCore_const.jnl";

        /// <summary>
        /// Every checked journal must contain both fields, matched case-sensitively.
        /// </summary>
        private static readonly string[] LoadFactorFields = { "#LCSTART#", "#LCEND#" };

        public static bool AreFrameworkFilesOk(string projectFolderPath, int numberOfAdditionalJournalFiles, bool checkContents, bool exactNameNeeded, out string message)
        {
            return AreJournalFilesOk(projectFolderPath, FrameworkJournal, numberOfAdditionalJournalFiles, checkContents, exactNameNeeded, out message);
        }

        public static bool AreSesamCoreFilesOk(string projectFolderPath, int numberOfAdditionalJournalFiles, bool checkContents, bool exactNameNeeded, out string message)
        {
            return AreJournalFilesOk(projectFolderPath, SesamCoreJournal, numberOfAdditionalJournalFiles, checkContents, exactNameNeeded, out message);
        }

        /// <summary>
        /// True for Framework_const[n].jnl and SesamCore_const[n].jnl (without case), or only for the
        /// numbered forms of constJournalFileName when it is given.
        /// </summary>
        public static bool IsPostProcessingConstJournalFile(string fileName, string constJournalFileName = null)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            // Only the file name part is matched, so a full path is accepted.
            string name = Path.GetFileName(fileName);
            IEnumerable<string> journals = constJournalFileName == null ? new[] { FrameworkJournal, SesamCoreJournal } : new[] { constJournalFileName };
            // For Framework_const.jnl the pattern is ^Framework_const\d*\.jnl$ ignoring case. So
            // "framework_const12.JNL" matches, but "Framework_const_1.jnl" and
            // "Framework_const1.jnl.bak" do not.
            return journals.Any(j => Regex.IsMatch(name, "^" + Regex.Escape(Path.GetFileNameWithoutExtension(j)) + @"\d*" + Regex.Escape(Path.GetExtension(j)) + "$",
                                                   RegexOptions.IgnoreCase));
        }

        public static IEnumerable<string> GetPostProcessingConstJournalFileNames(SesamWindExtensionSetUpProjectSettings projectSettings)
        {
            string journal = projectSettings.CodeCheckWithSesamCore ? SesamCoreJournal : FrameworkJournal;
            return JournalNames(journal, projectSettings.NumberOfAdditionalFrameworkFiles);
        }

        public static void CopyTemplateFrameworkJnlToFolder(string folder, string fileName)
        {
            TemplateFiles.CopyTo(FrameworkJournal, folder, fileName);
        }

        public static void CopyTemplateSesamCoreJnlToFolder(string folder, string fileName)
        {
            TemplateFiles.CopyTo(SesamCoreJournal, folder, fileName);
        }

        public static string JnlTemplateFileContent()
        {
            return TemplateFiles.Read(FrameworkJournal);
        }

        private static IEnumerable<string> JournalNames(string journal, int numberOfAdditionalJournalFiles)
        {
            // Gives n+1 indices, 0 through n. A negative count is treated as 0, so at least one
            // name is always expected.
            return Enumerable.Range(0, Math.Max(numberOfAdditionalJournalFiles, 0) + 1)
                             .Select(i => InputFileNameUtil.GenerateInputFileNameWithNumber(journal, i, false));
        }

        private static bool AreJournalFilesOk(string projectFolderPath, string journal, int numberOfAdditionalJournalFiles, bool checkContents, bool exactNameNeeded, out string message)
        {
            var problems = new List<string>();
            // A missing folder gives an empty listing, so every expected journal is then reported
            // as not existing.
            string[] files = Directory.Exists(projectFolderPath) ? Directory.GetFiles(projectFolderPath).Select(Path.GetFileName).ToArray() : Array.Empty<string>();
            foreach (string name in JournalNames(journal, numberOfAdditionalJournalFiles))
            {
                // Looked up without case, so a file in the wrong case is found and can be reported
                // under exactNameNeeded rather than as missing.
                string found = files.FirstOrDefault(f => string.Equals(f, name, StringComparison.OrdinalIgnoreCase));
                if (found == null)
                {
                    problems.Add($"{name} does not exist.");
                    continue;
                }

                // The != compares ordinally, so any difference in case counts.
                if (exactNameNeeded && found != name)
                {
                    problems.Add($"{found} must be named {name}.");
                }

                if (checkContents)
                {
                    // The file is read under the spelling actually found on disk.
                    string content = System.IO.File.ReadAllText(Path.Combine(projectFolderPath, found));
                    string[] missing = LoadFactorFields.Where(f => !content.Contains(f, StringComparison.Ordinal)).ToArray();
                    if (missing.Length > 0)
                    {
                        problems.Add($"{found} lacks {string.Join(" and ", missing)}, needed to apply the load factors of the combinations.");
                    }
                }
            }

            // All problems are collected rather than stopping at the first, one per line. The
            // message is empty when everything is found.
            message = string.Join(Environment.NewLine, problems);
            return problems.Count == 0;
        }
    }
}
