/*
 * Holds the result of checking a workspace's input files: a structure-file check, five
 * per-category InputFileNameChecks results, several pass/fail flags and a list of Opt15Messages.
 * Every member is settable. Flags start true and lists start empty, so any category that nothing
 * marks as failing reads as ok. The aggregate properties combine these values differently, so
 * callers should pick the one that matches their question. Info turns the whole state into a
 * plain-text report, and InputFilesUpdater reads the same flags to decide which files to redo.
 */
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile;
using SesamWindModel;
using System.Linq;
using System.Text;

namespace SesamWindManager.Validation.Workspace
{
    internal class InputFileCheckData
    {
        public StructureFileNameChecks StructureFile { get; set; } = new StructureFileNameChecks();
        /// <summary>
        /// True when the structure check fails, when any listed flag is false, or when
        /// Opt15Messages has an entry. ModalSestraInpOk and Opt15Messages count here but not in
        /// AllFilesAreOk, so with only ModalSestraInpOk false both properties are true at once.
        /// </summary>
        public bool AnyFilesNotOk => !StructureFile.Ok || !SestraFileIsOk || Opt15Messages.Any() || !SeismicFilesAreOk || !InterfaceLoadFilesAreOk || !DirectResultsFilesAreOk || !InterfaceDisplacementFilesAreOk || !ModalSestraInpOk;
        /// <summary>
        /// Requires the structure check and five flags. SestraFileNoUpdateNeeded is consulted
        /// neither here nor in AnyFilesNotOk.
        /// </summary>
        public bool AllFilesAreOk => StructureFile.Ok && InterfaceLoadFilesAreOk && InterfaceDisplacementFilesAreOk && DirectResultsFilesAreOk && SestraFileIsOk && SeismicFilesAreOk;

        /// <summary>
        /// Looks only at the Ok value of the five name-check results, not at the boolean flags or
        /// the structure file. It can therefore be true while AllFilesAreOk is false.
        /// </summary>
        public bool AllFilesExistWithValidNames
        {
            get
            {
                return SeismicAccFiles.Ok && SeismicDispFiles.Ok && DirectResultFiles.Ok && InterfaceLoadFiles.Ok && InterfaceDisplacementFiles.Ok;
            }
        }

        /// <summary>
        /// Builds an aligned report with one line per flag, then counts from each name check
        /// (user-specified, to rename, non-existing, wrong extension). After that it adds one line
        /// per missing path, but only for seismic acceleration, seismic displacement and interface
        /// load files. Missing interface displacement and direct result files appear only as
        /// counts.
        /// </summary>
        public string Info
        {
            get
            {
                StringBuilder sb = new StringBuilder()
                .AppendLine($"   Structure file is ok:                                   {StructureFile.Ok}")
                .AppendLine($"   Sestra file is ok:                                      {SestraFileIsOk}")
                .AppendLine($"   Sestra file does not require update:                    {SestraFileNoUpdateNeeded}")
                .AppendLine($"   Seismic files are ok:                                   {SeismicFilesAreOk}")
                .AppendLine($"   Interface load files are ok:                            {InterfaceLoadFilesAreOk}")
                .AppendLine($"   Direct result files are ok:                             {DirectResultsFilesAreOk}")
                .AppendLine($"   Sestra file ok for modal:                               {ModalSestraInpOk}")

                .AppendLine($"   Seismic acceleration files:                            _{SeismicAccFiles.UserSpecified.Count}")
                .AppendLine($"   Seismic displacement files:                            _{SeismicDispFiles.UserSpecified.Count}")
                .AppendLine($"   Seismic acceleration files to rename:                   {SeismicAccFiles.ToRename.Count}")
                .AppendLine($"   Seismic displacement files to rename:                   {SeismicDispFiles.ToRename.Count}")
                .AppendLine($"   Seismic acceleration files that do not exist:           {SeismicAccFiles.NonExisting.Count}")
                .AppendLine($"   Seismic displacement files that do not exist:           {SeismicDispFiles.NonExisting.Count}")
                .AppendLine($"   Seismic acceleration files with incorrect extension:    {SeismicAccFiles.WithoutExtension.Count}")
                .AppendLine($"   Seismic displacement files with incorrect extension:    {SeismicDispFiles.WithoutExtension.Count}")

                .AppendLine($"   Interface loads files:                                 _{InterfaceLoadFiles.UserSpecified.Count}")
                .AppendLine($"   Interface loads files to rename:                        {InterfaceLoadFiles.ToRename.Count}")
                .AppendLine($"   Interface loads files that do not exist:                {InterfaceLoadFiles.NonExisting.Count}")
                .AppendLine($"   Interface loads files with incorrect extension:         {InterfaceLoadFiles.WithoutExtension.Count}")

                .AppendLine($"   Interface displacements files to rename:                {InterfaceDisplacementFiles.ToRename.Count}")
                .AppendLine($"   Interface displacements files that do not exist:        {InterfaceDisplacementFiles.NonExisting.Count}")
                .AppendLine($"   Interface displacements files with incorrect extension: {InterfaceDisplacementFiles.WithoutExtension.Count}")

                .AppendLine($"   Direct result files:                                   _{DirectResultFiles.UserSpecified.Count}")
                .AppendLine($"   Direct result files to rename:                          {DirectResultFiles.ToRename.Count}")
                .AppendLine($"   Direct result files that do not exist:                  {DirectResultFiles.NonExisting.Count}")
                .AppendLine($"   Direct result files with incorrect extension:           {DirectResultFiles.WithoutExtension.Count}")
                .AppendLine($"   Direct result files with invalid name:                  {DirectResultFiles.WithoutExtension.Count}")
                ;

                // The Any() guards only skip a loop that would do nothing, so the output is the
                // same with or without them.
                if (SeismicAccFiles.NonExisting.Any())
                {
                    foreach (var f in SeismicAccFiles.NonExisting)
                    {
                        sb.AppendLine($"SeismicAccFiles not existing: '{f}'");
                    }
                }

                if (SeismicDispFiles.NonExisting.Any())
                {
                    foreach (var f in SeismicDispFiles.NonExisting)
                    {
                        sb.AppendLine($"SeismicDispFiles not existing: '{f}'");
                    }
                }

                if (InterfaceLoadFiles.NonExisting.Any())
                {
                    foreach (var f in InterfaceLoadFiles.NonExisting)
                    {
                        sb.AppendLine($"InterfaceLoadFiles not existing: '{f}'");
                    }
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// A single entry here makes AnyFilesNotOk true, whatever the flags say.
        /// </summary>
        public System.Collections.Generic.List<string> Opt15Messages { get; set; } = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Each flag defaults to true, so a category counts as ok unless something sets it to
        /// false.
        /// </summary>
        public bool SestraFileIsOk { get; set; } = true;
        public bool SestraFileNoUpdateNeeded { get; set; } = true;
        public bool SeismicFilesAreOk { get; set; } = true;
        public bool InterfaceLoadFilesAreOk { get; set; } = true;
        public bool DirectResultsFilesAreOk { get; set; } = true;
        public bool InterfaceDisplacementFilesAreOk { get; set; } = true;
        public bool ModalSestraInpOk { get; set; } = true;
        /// <summary>
        /// One name-check result per file category. Info and AllFilesExistWithValidNames read their
        /// Ok, UserSpecified, ToRename, NonExisting and WithoutExtension members.
        /// </summary>
        public InputFileNameChecks SeismicAccFiles { get; set; } = new InputFileNameChecks();
        public InputFileNameChecks SeismicDispFiles { get; set; } = new InputFileNameChecks();
        public InputFileNameChecks InterfaceLoadFiles { get; set; } = new InputFileNameChecks();
        public InputFileNameChecks InterfaceDisplacementFiles { get; set; } = new InputFileNameChecks();
        public InputFileNameChecks DirectResultFiles { get; set; } = new InputFileNameChecks();
        public string Msg = string.Empty;
    }
}
