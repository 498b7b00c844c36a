/*
 * Builds the user-facing text for workspace validation dialogs from an InputFileCheckData result
 * and from counts or lists of missing files. PrepareMessage is the main path. It lists
 * structural-model problems and Opt15 messages, then takes one of two branches. If all files exist
 * with valid names, a chain of per-category sections (Sestra input, modal settings, seismic,
 * interface load, interface displacement, direct results) appends text separated by blank lines.
 * Otherwise a sorted list of up to five bad files is built and the ref consequence text is
 * replaced. UpdateMessageWithExplanation then wraps that body with a Cancel consequence line, and
 * the remaining methods each build a stand-alone message sharing plural helpers and a common
 * consequence footer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELVENIX.Sesam.Wind.Helpers.String;

namespace SesamWindManager.Validation.Workspace;

internal static class MessageBuilder
{
    /// <summary>
    /// Cancel consequence text that mentions not updating files; a caller's ref copy may be
    /// replaced by PrepareMessage, and UpdateMessageWithExplanation shows whichever value it
    /// receives.
    /// </summary>
    internal const string ConsequenceMsgForResettingInputFiles =
        "Selecting 'Cancel' will abort the run without updating the file(s).";

    /// <summary>
    /// Produces messageText, a blank line, one Cancel consequence line and another blank line. The
    /// generic 'abort the run' line is used only when the run is not limited to Wajac files and
    /// every input file check passed; otherwise the caller's consequenceMsg is shown, possibly as
    /// replaced by PrepareMessage.
    /// </summary>
    internal static string UpdateMessageWithExplanation(bool wajacFilesOnly, string consequenceMsg, string messageText,
        InputFileCheckData inputFileChecks)
    {
        var builder = new StringBuilder();
        builder.AppendLine(messageText);
        builder.AppendLine();
        if (!wajacFilesOnly && inputFileChecks.AllFilesAreOk)
        {
            builder.AppendLine("Selecting 'Cancel' will abort the run.");
        }
        else
        {
            builder.AppendLine(consequenceMsg);
        }

        builder.AppendLine();

        return builder.ToString();
    }

    // ReSharper disable once StyleCop.SA1201
    internal static string PrepareMessage(bool isDosMode, ref string consequenceMsg,
        string sestraInpFileName, string structureFileName,
        InputFileCheckData inputFileChecks)
    {
        // Builds the body in three stages: structure-file problems, then any Opt15 messages
        // followed by a blank line, then one of two error texts. consequenceMsg is passed by
        // reference so the invalid-names branch can replace it; the valid-names branch leaves it
        // unchanged.
        var messageText = new StringBuilder();

        if (!inputFileChecks.StructureFile.Ok)
        {
            // fileInfo carries its own trailing space, so a known name reads 'file (name) does not
            // exist.' and a null name reads 'file does not exist.'.
            string fileInfo = structureFileName == null ? "" : $"({structureFileName}) ";
            // The checks are independent, so one structure file can produce several lines, for
            // example both a space error and a suffix error.
            if (inputFileChecks.StructureFile.DoesNotExist)
            {
                messageText.AppendLine($"Structural Model file {fileInfo}does not exist.");
            }

            if (inputFileChecks.StructureFile.ContainsSpaces)
            {
                messageText.AppendLine($"Structural Model file {fileInfo}is not allowed to contain spaces in the file name.");
            }

            if (inputFileChecks.StructureFile.DoesNotEndWithCorrectSuffix)
            {
                messageText.AppendLine($"Structural Model file {fileInfo}must end with _T1.FEM.");
            }

            if (inputFileChecks.StructureFile.DoesNotHaveMatchingSuperelementNumber)
            {
                messageText.AppendLine($"Superelement type in IDENT does not match the file name '{fileInfo}'.");
            }
        }

        if (inputFileChecks.Opt15Messages.Any())
        {
            inputFileChecks.Opt15Messages.ForEach(m => messageText.AppendLine(m));
            messageText.AppendLine();
        }

        // Chooses between the per-category report, which covers files that exist but are outdated
        // or need renaming, and the list of files that are missing or have invalid names.
        if (inputFileChecks.AllFilesExistWithValidNames)
        {
            messageText.AppendLine(PrepareErrorMessage(isDosMode, sestraInpFileName, inputFileChecks));
        }
        else
        {
            // Collects direct result names flagged as lacking an extension or needing a rename
            // that do exist; missing ones are left out here because PrepareFileList reports them
            // as missing. Example: WithoutExtension [a, b], ToRename [c] and NonExisting [b] give
            // [a, c].
            List<string> directResultFilesWithBothExtensionAndResults =
                inputFileChecks.DirectResultFiles.WithoutExtension.Where(fileName =>
                    !inputFileChecks.DirectResultFiles.NonExisting.Contains(fileName)).ToList();
            directResultFilesWithBothExtensionAndResults.AddRange(inputFileChecks.DirectResultFiles.ToRename.Where(
                fileName => !inputFileChecks.DirectResultFiles.NonExisting.Contains(fileName)));
            messageText.AppendLine(PrepareErrorMessage(isDosMode, directResultFilesWithBothExtensionAndResults, inputFileChecks, ref consequenceMsg));
        }

        return messageText.ToString();
    }

    /// <summary>
    /// Each section helper appends to the same string in this fixed order and returns early when
    /// its check passes. Outside DOS mode the prefix is empty, so the first section that adds text
    /// starts without leading blank lines.
    /// </summary>
    private static string PrepareErrorMessage(bool isDosMode, string sestraInpFileName, InputFileCheckData inputFileChecks)
    {
        string messageText = StandardMessagePrefix(isDosMode);
        MessageTextIfSestraNotOk(isDosMode, sestraInpFileName, inputFileChecks, ref messageText);
        MessageTextIfSestraModalNotOk(inputFileChecks, ref messageText);
        MessageTextIfSeismicFilesNotOk(inputFileChecks, ref messageText);
        MessageTextIfInterfaceLoadFilesNotOk(inputFileChecks, ref messageText);
        MessageTextIfInterfaceDisplacementFilesNotOk(inputFileChecks, ref messageText);
        MessageTextIfDirectResultFilesNotOk(inputFileChecks, ref messageText);
        return messageText;
    }

    private static void MessageTextIfDirectResultFilesNotOk(InputFileCheckData inputFileChecks, ref string messageText)
    {
        if (inputFileChecks.DirectResultsFilesAreOk)
        {
            return;
        }

        // Two line breaks are added only when earlier text exists, giving one blank line between
        // sections and none before the first; the other section helpers follow the same rule.
        if (!string.IsNullOrEmpty(messageText))
        {
            messageText += Environment.NewLine;
            messageText += Environment.NewLine;
        }

        // Only the count of files to rename reaches the text; the names in ToRename are not
        // listed.
        messageText += GetDirectResultFilesDisplayText(inputFileChecks.DirectResultFiles.ToRename);
    }

    private static void MessageTextIfInterfaceDisplacementFilesNotOk(InputFileCheckData inputFileChecks, ref string messageText)
    {
        if (inputFileChecks.InterfaceDisplacementFilesAreOk)
        {
            return;
        }

        if (!string.IsNullOrEmpty(messageText))
        {
            messageText += Environment.NewLine;
            messageText += Environment.NewLine;
        }

        messageText += GetInterfaceDisplacementDisplayText(inputFileChecks.InterfaceDisplacementFiles.ToRename);
    }

    private static void MessageTextIfInterfaceLoadFilesNotOk(InputFileCheckData inputFileChecks, ref string messageText)
    {
        if (inputFileChecks.InterfaceLoadFilesAreOk)
        {
            return;
        }

        if (!string.IsNullOrEmpty(messageText))
        {
            messageText += Environment.NewLine;
            messageText += Environment.NewLine;
        }

        messageText += GetInterfaceLoadDisplayText(inputFileChecks.InterfaceLoadFiles.ToRename);
    }

    private static void MessageTextIfSeismicFilesNotOk(InputFileCheckData inputFileChecks, ref string messageText)
    {
        if (inputFileChecks.SeismicFilesAreOk)
        {
            return;
        }

        if (!string.IsNullOrEmpty(messageText))
        {
            messageText += Environment.NewLine;
            messageText += Environment.NewLine;
        }

        // Both seismic rename lists go into one call so a single paragraph covers acceleration and
        // displacement files together.
        messageText += GetQuakeDisplayText(inputFileChecks.SeismicAccFiles.ToRename, inputFileChecks.SeismicDispFiles.ToRename);
    }

    private static void MessageTextIfSestraModalNotOk(InputFileCheckData inputFileChecks, ref string messageText)
    {
        if (inputFileChecks.ModalSestraInpOk)
        {
            return;
        }

        if (!string.IsNullOrEmpty(messageText))
        {
            messageText += Environment.NewLine;
            messageText += Environment.NewLine;
        }

        // Fixed advisory text; it names no file and uses no counts.
        messageText +=
            $"When running a modal superposition or spatial convergence analysis with prescribed displacements and/or accelerations" +
            $"{Environment.NewLine}it is recommended to use SCORR=1 on the FRSP command in the respective input file for Sestra." +
            $"{Environment.NewLine}Without this, the output near prescribed boundaries and from Sestra's DREA command may not be meaningful.";
    }

    private static void MessageTextIfSestraNotOk(bool isDosMode, string sestraInpFileName,
        InputFileCheckData inputFileChecks, ref string messageText)
    {
        if (inputFileChecks.SestraFileIsOk)
        {
            return;
        }

        if (!string.IsNullOrEmpty(messageText))
        {
            messageText += Environment.NewLine;
            messageText += Environment.NewLine;
        }

        // inputFileChecks.Msg supplies the details of why the Sestra input is outdated and sits on
        // its own line after the file name.
        messageText +=
            $"'{sestraInpFileName}' is outdated and must be updated: " +
            $"{Environment.NewLine}{inputFileChecks.Msg}{Environment.NewLine}";
        // In DOS mode the reset sentence is omitted, and the text relies on the command-line
        // heading from StandardMessagePrefix.
        if (!isDosMode)
        {
            messageText += Environment.NewLine +
                "This file will be reset to the default '" + sestraInpFileName + "' file.";
        }
    }

    /// <summary>
    /// Lists up to five invalid or missing files and sets consequenceMsg to the 'cannot be run'
    /// text. When PrepareFileList finds nothing it returns an empty string and leaves
    /// consequenceMsg as it was.
    /// </summary>
    private static string PrepareErrorMessage(bool isDosMode, List<string> directResultFilesIllegalNames,
        InputFileCheckData inputFileChecks, ref string consequenceMsg)
    {
        var messageText = string.Empty;
        var nonExistingStructuralFiles = PrepareFileList(directResultFilesIllegalNames, inputFileChecks);

        if (!nonExistingStructuralFiles.Any())
        {
            return messageText;
        }

        messageText = StandardMessagePrefix(isDosMode);

        if (!string.IsNullOrEmpty(messageText))
        {
            messageText += Environment.NewLine;
            messageText += Environment.NewLine;
        }

        // Example: 7 listed files give a header ending 'not exist or the file name is invalid. The
        // first 5 files are:' followed by five lines, each indented by two spaces. With 5 or fewer
        // files the suffix is empty and every file is shown.
        string topFiveMessageText = nonExistingStructuralFiles.Count > 5 ? ". The first 5 files are" : string.Empty;

        messageText +=
            $"{nonExistingStructuralFiles.Count} {nonExistingStructuralFiles.FileOrFiles()} {nonExistingStructuralFiles.Count.DoOrDoes()} not exist or the file name is invalid{topFiveMessageText}:";
        foreach (string file in nonExistingStructuralFiles.Take(5))
        {
            messageText +=
                Environment.NewLine;

            messageText +=
                "  " + file;
        }

        // The direct result naming rule is appended whenever any direct result name was flagged,
        // even if those entries fall outside the five shown.
        if (directResultFilesIllegalNames.Any())
        {
            messageText += Environment.NewLine;
            messageText += Environment.NewLine;
            messageText += "The only valid file extension for Direct Result files is .SIN, and the file name must end with _R1.SIN.";
        }

        // The number of listed files drives the plural wording through the string helpers.
        consequenceMsg = $"The analysis cannot be run until the issue{nonExistingStructuralFiles.Count.PluralS()} {nonExistingStructuralFiles.Count.HasOrHave()} been corrected.";

        return messageText;
    }

    private static string GetInterfaceLoadDisplayText(List<string> filesToRename)
    {
        // Both interface texts state the valid extensions first, then the count of files to
        // rename; file names are not listed.
        var messageText = "The only valid file extensions for Interface Load files are .interface, .wind and .zip." + Environment.NewLine;
        int count = filesToRename.Count;
        messageText +=
            $"There {count.IsOrAre()} {count} Interface Load file{count.PluralS()} with invalid file extension{count.PluralS()}. The file{count.PluralS()}";
        messageText +=
            " will be copied and given the correct extension. Existing files will be replaced.";

        return messageText;
    }

    private static string GetInterfaceDisplacementDisplayText(List<string> filesToRename)
    {
        var messageText = "The only valid file extensions for Interface Displacement files are .interfaceDisp and .zip." + Environment.NewLine;
        int count = filesToRename.Count;
        messageText +=
            $"There {count.IsOrAre()} {count} Interface Displacement file{count.PluralS()} with invalid file extension{count.PluralS()}. The file{count.PluralS()}";
        messageText +=
            " will be copied and given the correct extension. Existing files will be replaced.";

        return messageText;
    }

    private static string GetDirectResultFilesDisplayText(List<string> filesToRename)
    {
        var messageText = "The only valid file extension for Direct Result files is .SIN, and the file name must end with _R1.SIN." + Environment.NewLine;
        int count = filesToRename.Count;
        messageText += $"There {count.IsOrAre()} {count} Direct Result files with an invalid file name.";

        return messageText;
    }

    /// <summary>
    /// Wording depends on which seismic kinds need renaming: only acceleration, only displacement,
    /// or the combined sentence. The last branch also runs when both counts are zero, producing a
    /// sentence about 0 acceleration files and 0 displacement files.
    /// </summary>
    private static string GetQuakeDisplayText(List<string> accFileNamesToRename, List<string> dispFileNamesToRename)
    {
        var messageText = "The only valid file extensions for seismic acceleration and displacement files are .quakeAcc and .quakeDisp respectively.";
        messageText += Environment.NewLine;
        int accCount = accFileNamesToRename.Count;
        int dispCount = dispFileNamesToRename.Count;
        if (accCount > 0 && dispCount == 0)
        {
            messageText += $"There {accCount.IsOrAre()} {accCount} acceleration file{accCount.PluralS()} with an invalid file extension. The file{accCount.PluralS()}";
        }
        else if (accCount == 0 && dispCount > 0)
        {
            messageText += $"There {dispCount.IsOrAre()} {dispCount} displacement file{dispCount.PluralS()} with an invalid file extension. The file{dispCount.PluralS()}";
        }
        else
        {
            messageText += $"There {accCount.IsOrAre()} {accCount} acceleration file{accCount.PluralS()}";
            messageText += " and";
            messageText += $" {dispCount} displacement file{dispCount.PluralS()}";
            messageText += " with an invalid file extension. These files";
        }

        // Each branch ends with a fragment ending in 'The file…' or 'These files', which this
        // sentence completes.
        messageText += " will be copied and given the correct extension. Existing files will be replaced.";

        return messageText;
    }

    /// <summary>
    /// Returns the command-line heading in DOS mode and an empty string otherwise, which lets
    /// callers test for emptiness before adding separator lines.
    /// </summary>
    private static string StandardMessagePrefix(bool isDosMode)
    {
        if (!isDosMode)
        {
            return string.Empty;
        }

        return "This workspace cannot be run using the commandline functionality until the following" +
               " has been resolved:";
    }

    /// <summary>
    /// Builds the display lines for the invalid-names branch as three groups, each deduplicated and
    /// sorted: invalid names, missing files, then incorrect extensions. Each line reads '- name
    /// (category: problem)'.
    /// </summary>
    private static List<string> PrepareFileList(List<string> directResultFilesIllegalNames,
        InputFileCheckData inputFileChecks)
    {
        // Sort missing files alphabetically and append 'missing file' text
        var missingFiles = new List<string>();
        // Missing entries are filtered against the names without extension (for direct results,
        // against the flagged names), so such a name appears as an invalid name rather than also
        // as missing.
        missingFiles.AddRange(CreateListWithTextAppendedToAllItems(
            inputFileChecks.SeismicAccFiles.NonExisting,
            inputFileChecks.SeismicAccFiles.WithoutExtension,
            " (Seismic Acc. File: missing file)"));
        missingFiles.AddRange(CreateListWithTextAppendedToAllItems(
            inputFileChecks.SeismicDispFiles.NonExisting,
            inputFileChecks.SeismicDispFiles.WithoutExtension,
            " (Seismic Disp. File: missing file)"));
        missingFiles.AddRange(CreateListWithTextAppendedToAllItems(
            inputFileChecks.InterfaceLoadFiles.NonExisting,
            inputFileChecks.InterfaceLoadFiles.WithoutExtension,
            " (Interface Load File: missing file)"));
        missingFiles.AddRange(CreateListWithTextAppendedToAllItems(
            inputFileChecks.DirectResultFiles.NonExisting,
            directResultFilesIllegalNames,
            " (Direct Results: missing file)"));
        missingFiles.AddRange(CreateListWithTextAppendedToAllItems(
            inputFileChecks.InterfaceDisplacementFiles.NonExisting,
            inputFileChecks.InterfaceDisplacementFiles.WithoutExtension,
            " (Interface Displacement File: missing file)"));
        // Distinct runs after the label is appended, so one name can still appear once under each
        // different label.
        missingFiles = missingFiles.Distinct().OrderBy(t => t).ToList();

        // Sort validname files alphabetically and append 'invalid file name' text
        var validNameFiles = new List<string>();
        validNameFiles.AddRange(CreateListWithTextAppendedToAllItems(
            inputFileChecks.SeismicAccFiles.WithoutExtension,
            null, " (Seismic Acc. File: invalid file name)"));
        validNameFiles.AddRange(CreateListWithTextAppendedToAllItems(
            inputFileChecks.SeismicDispFiles.WithoutExtension,
            null, " (Seismic Disp. File: invalid file name)"));
        validNameFiles.AddRange(CreateListWithTextAppendedToAllItems(
            inputFileChecks.InterfaceLoadFiles.WithoutExtension,
            null, " (Interface Load File: invalid file name)"));
        validNameFiles.AddRange(CreateListWithTextAppendedToAllItems(
            directResultFilesIllegalNames,
            null, " (Direct Results: invalid file name)"));
        // Whitespace names are not filtered, so a direct result name in both lists is shown once
        // under each label.
        validNameFiles.AddRange(CreateListWithTextAppendedToAllItems(
            inputFileChecks.DirectResultFiles.WithWhitespace,
            null, " (Direct Results: whitespace in file name)"));
        validNameFiles.AddRange(CreateListWithTextAppendedToAllItems(
            inputFileChecks.InterfaceDisplacementFiles.WithoutExtension,
            null, " (Interface Displacement File: invalid file name)"));
        validNameFiles = validNameFiles.Distinct().OrderBy(t => t).ToList();

        // Sort incorrectExtensions alphabetically and append 'has incorrect extension' text
        var incorrectExtensions = new List<string>();
        // Direct results have no incorrect-extension group; their renames are already covered by
        // the flagged-name list.
        incorrectExtensions.AddRange(CreateListWithTextAppendedToAllItems(
            inputFileChecks.SeismicAccFiles.ToRename,
            null, " (Seismic Acc. File: has incorrect extension)"));
        incorrectExtensions.AddRange(CreateListWithTextAppendedToAllItems(
            inputFileChecks.SeismicDispFiles.ToRename,
            null, " (Seismic Disp. File: has incorrect extension)"));
        incorrectExtensions.AddRange(CreateListWithTextAppendedToAllItems(
            inputFileChecks.InterfaceLoadFiles.ToRename,
            null, " (Interface Load File: has incorrect extension)"));
        incorrectExtensions.AddRange(CreateListWithTextAppendedToAllItems(
            inputFileChecks.InterfaceDisplacementFiles.ToRename,
            null, " (Interface Displacement File: has incorrect extension)"));
        incorrectExtensions = incorrectExtensions.Distinct().OrderBy(t => t).ToList();

        // Add lists together
        var result = new List<string>();
        // The groups are concatenated without re-sorting, so the five lines shown by
        // PrepareErrorMessage draw on invalid names before missing files.
        result.AddRange(validNameFiles);
        result.AddRange(missingFiles);
        result.AddRange(incorrectExtensions);
        return result;
    }

    /// <summary>
    /// Returns items itself when items is null or no text is given. Otherwise it returns a new list
    /// in which each item not found in filter becomes '- item' plus the text. Example: items [a,
    /// b], filter [b] and text ' (X)' give ['- a (X)']; a null filter keeps every item.
    /// </summary>
    private static List<string> CreateListWithTextAppendedToAllItems(List<string> items,
        List<string> filter, string textToAppend)
    {
        if (items == null || string.IsNullOrEmpty(textToAppend))
        {
            return items;
        }

        var newList = new List<string>();
        // remove items that are in the filter list
        foreach (string file in items)
        {
            if (filter == null || !filter.Contains(file))
            {
                newList.Add("- " + file + textToAppend);
            }
        }

        return newList;
    }

    /// <summary>
    /// Builds up to two paragraphs, one for each nonzero count, plus a condition phrase reused in
    /// the closing OK line. Example: counts 2 and 1 give 'constrained wave and current profile ID',
    /// while counts 0 and 3 give only 'current profile ID'. With both counts zero, only the closing
    /// lines remain, with an empty condition.
    /// </summary>
    internal static string WajacFilesToUpdateMsg(int wajacConstrainedFilesToUpdateCount,
        int wajacCurrentIdFilesToUpdateCount)
    {
        string messageText = string.Empty;
        string condition = string.Empty;
        if (wajacConstrainedFilesToUpdateCount > 0)
        {
            condition += "constrained wave";
            messageText = $"There {wajacConstrainedFilesToUpdateCount.IsOrAre()} {wajacConstrainedFilesToUpdateCount} Wajac {wajacConstrainedFilesToUpdateCount.FileOrFiles()} with constrained wave input that {wajacConstrainedFilesToUpdateCount.IsOrAre()} not using constrained wave parameters.";
            messageText += Environment.NewLine;
            messageText +=
                "The constrained wave data specified in the Wajac files should be specified per load case.";
            messageText += Environment.NewLine;
            messageText += Environment.NewLine;
        }

        if (wajacCurrentIdFilesToUpdateCount > 0)
        {
            if (!string.IsNullOrEmpty(condition))
            {
                condition += " and ";
            }

            condition += "current profile ID";
            messageText += $"There {wajacCurrentIdFilesToUpdateCount.IsOrAre()} {wajacCurrentIdFilesToUpdateCount} Wajac {wajacCurrentIdFilesToUpdateCount.FileOrFiles()} with current profile ID input that {wajacCurrentIdFilesToUpdateCount.IsOrAre()} not using a current profile ID parameter.";
            messageText += Environment.NewLine;
            messageText +=
                "The current profile ID data specified in the Wajac files should be specified per load case.";
            messageText += Environment.NewLine;
            messageText += Environment.NewLine;
        }

        messageText += $"Selecting OK will open the project, update the Wajac files with {condition}" +
                       $" parameters and copy {condition} data from the input files to the load cases.";
        messageText += Environment.NewLine;
        messageText +=
            "Selecting Cancel will open the project without updating the Wajac files and the load cases.";
        return messageText;
    }

    /// <summary>
    /// Lists missing names under a heading and adds a note when load cases refer to a Wave File#
    /// beyond the configured count. It always ends with the general footer, whose plural wording
    /// uses the missing count plus wajacFilesCount.
    /// </summary>
    internal static string MissingWajacFilesMsg(List<string> missingFiles, bool hasIllegalRefs, int wajacFilesCount)
    {
        var builder = new StringBuilder();

        if (missingFiles.Any())
        {
            // The explicit newline plus AppendLine leaves a blank line between the heading and the
            // list.
            builder.AppendLine($"Missing Wajac file{missingFiles.Count.PluralS()}:" + Environment.NewLine);
            missingFiles.ForEach(f => builder.AppendLine($"  - {f}"));
        }

        if (hasIllegalRefs)
        {
            builder.AppendLine();
            builder.AppendLine($"{wajacFilesCount} Wajac file{wajacFilesCount.PluralS()} {wajacFilesCount.HasOrHave()} been specified in the Global " +
                $"Settings, but there are load cases specifying a higher Wave File#.");
        }

        AppendGeneralConsequenceFooter(builder, missingFiles.Count + wajacFilesCount);
        return builder.ToString();
    }

    /// <summary>
    /// Fixed two-choice text; here Cancel continues the run instead of aborting it.
    /// </summary>
    internal static string InputFileRequireUpdateMsg(string fileName)
    {
        var builder = new StringBuilder();
        builder.AppendLine($"'{fileName}' is outdated and can be updated so that spatial convergence is run using direct time integration");
        builder.AppendLine("(which takes into account damper elements) instead of using modal superposition (which does not take into account damper elements).");
        builder.AppendLine();
        builder.AppendLine("Selecting 'OK' will update the file and continue the run.");
        builder.AppendLine("Selecting 'Cancel' will continue the run without updating the file.");
        return builder.ToString();
    }

    internal static string MissingWasimFilesMsg(IList<string> missingFiles)
    {
        var builder = new StringBuilder();

        // Null or empty input yields an empty string with no footer, so an empty result means
        // nothing to report.
        if (missingFiles is null || missingFiles.Count == 0)
        {
            return builder.ToString();
        }

        builder.AppendLine($"Missing Wasim file{missingFiles.Count.PluralS()}:");
        builder.AppendLine();
        missingFiles.ToList().ForEach(f => builder.AppendLine($"  - {f}"));
        AppendConsequenceFooter(builder, "The analysis cannot be run until the issues related to the Wasim files have been corrected.");
        return builder.ToString();
    }

    /// <summary>
    /// The three wrappers differ only in the phrase for what each load case lacks, and each
    /// defaults to showing five names.
    /// </summary>
    internal static string MissingWaveLoadFilesMsg(IList<string> missingFiles, int limit = 5)
    {
        return MissingFilesMessageWithLimit(missingFiles, "required wave loads files (Wave_L1.FEM and Wave_S1.FEM)", limit);
    }

    internal static string MissingSestraInputFilesMsg(IList<string> missingFiles, int limit = 5)
    {
        return MissingFilesMessageWithLimit(missingFiles, "the required L file", limit);
    }

    internal static string MissingResultsInterfaceFilesMsg(IList<string> missingFiles, int limit = 5)
    {
        return MissingFilesMessageWithLimit(missingFiles, "the required SIN results file", limit);
    }

    internal static string MissingFilesMessageWithLimit(IList<string> missingFiles, string whatIsMissing, int limit = 5)
    {
        var builder = new StringBuilder();

        // A null list counts as zero entries and yields an empty string.
        int count = missingFiles?.Count ?? 0;
        if (count <= 0)
        {
            return builder.ToString();
        }

        builder.AppendLine($"{count} load case{count.PluralS()} {count.DoOrDoes()} not have {whatIsMissing}.");
        builder.AppendLine();
        // The heading always quotes limit, even when fewer load cases exist. Example: 8 missing
        // with limit 5 give the count line for 8 load cases and five listed names.
        builder.AppendLine($"Up to the first {limit} load cases are shown:");
        builder.AppendLine();
        if (missingFiles != null)
        {
            missingFiles.Take(limit).ToList().ForEach(loadFileName => builder.AppendLine($"  - {loadFileName}"));
        }

        return builder.ToString();
    }

    /// <summary>
    /// finalMissingFilesMessage is inserted as the caller prepared it; this method adds only the
    /// count line, the heading and the footer. A count of one selects 'Missing file:', larger
    /// counts the 'first 5 load cases' heading.
    /// </summary>
    internal static string MissingCoupledAnalysisInputFilesMsg(string finalMissingFilesMessage, int missingFilesCount)
    {
        var builder = new StringBuilder();
        if (missingFilesCount <= 0)
        {
            return builder.ToString();
        }

        builder.AppendLine($"{missingFilesCount} {missingFilesCount.FileOrFiles()} {missingFilesCount.DoOrDoes()} not exist or the file name is invalid.");
        builder.AppendLine(missingFilesCount == 1 ? "Missing file:" : "Missing files (up to the first 5 load cases are shown):");
        builder.AppendLine(finalMissingFilesMessage);
        AppendGeneralConsequenceFooter(builder, missingFilesCount);
        return builder.ToString();
    }

    /// <summary>
    /// Lists up to limit names, 20 by default. A single load case gets the 'Affected load case:'
    /// heading without the limit note.
    /// </summary>
    internal static string InvalidCoupledAnalysisFoldersMsg(IList<string> invalidFolders, string coupledAnalysisTypeText, int limit = 20)
    {
        var builder = new StringBuilder();
        int count = invalidFolders.Count;
        if (count <= 0)
        {
            return builder.ToString();
        }

        builder.AppendLine($"The {coupledAnalysisTypeText} Files Folder of {count} selected load case{count.PluralS()} can not be found in the _Input folder of the workspace.");
        builder.AppendLine();
        builder.AppendLine(count == 1 ? "Affected load case:" : $"Affected load cases (up to first {limit} are shown):");

        invalidFolders.Take(limit).ToList().ForEach(dlcName => builder.AppendLine($" - {dlcName}"));
        AppendGeneralConsequenceFooter(builder, count);
        return builder.ToString();
    }

    internal static string InvalidCleanUpAndWriteResultsToFileSettings()
    {
        // Uses literal CRLF pairs rather than Environment.NewLine for its blank line.
        return "You have selected to write result files but these will shortly after be deleted due to the folder cleanup settings. \r\n\r\nPress OK to proceed or press CANCEL and then change the corresponding option in the Global Settings or in the Clean Up Folder Settings.";
    }

    /// <summary>
    /// The footer's plural wording follows the given count through the string helpers.
    /// </summary>
    private static void AppendGeneralConsequenceFooter(StringBuilder builder, int invalidObjectsCount)
    {
        AppendConsequenceFooter(builder, $"The analysis cannot be run until the issue{invalidObjectsCount.PluralS()} {invalidObjectsCount.HasOrHave()} been corrected.");
    }

    /// <summary>
    /// When the preceding content ends with a line break, the two empty lines leave two blank lines
    /// before the consequence sentence.
    /// </summary>
    private static void AppendConsequenceFooter(StringBuilder builder, string consequenceMessage)
    {
        builder.AppendLine();
        builder.AppendLine();
        builder.AppendLine(consequenceMessage);
    }

    internal static string BuildSwimModelToAccumulationInputMessage(ViewModel.MainWindowViewModel vm,
        string exportedJsonPath)
    {
        // With NoProbability, only the report type and mode are listed; other modes also show
        // accumulation years and the sum-selected-only flag.
        string selections = vm.ProbabilityMode == MELVENIX.Sesam.Results.Floating.Core.ProbabilityMode.NoProbability ?
            $"Type: {vm.FloatingFlsDamageReportType}, mode:{vm.ProbabilityMode} {Environment.NewLine}" :
            $"Type: {vm.FloatingFlsDamageReportType}, mode: {vm.ProbabilityMode}, accumulation years: {vm.AccumulateResultsYears}, sum selected only: {vm.SumProbabilitiesForSelectedOnly}{Environment.NewLine}";

        // Reports what was exported, the FLS reporting settings used and where the JSON file was
        // written.
        return $"SWiM wave-wind combinations were exported to accumulation input JSON. {Environment.NewLine}{Environment.NewLine}" +
               $"Currently selected settings on 'FLS Result Reporting' tab were used:{Environment.NewLine}" +
               $"{selections}{Environment.NewLine}" +
               $"JSON file saved to: {exportedJsonPath}";
    }
}
