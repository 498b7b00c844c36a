/*
 * Builds the model for a load case's main S-file from the wave-loads S-file: the content of its
 * SEAS command, the load files in use and the time specification. ResolveLoadFilesInUse checks
 * that the wave-loads S-file exists and collects the prefixes of the load files to include.
 * ResolveTimeSpecification picks the output time stepping from the conversion format and the
 * project settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.Loads;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Helpers
{
    public static class MainSFileModelBuilder
    {
        public static MainSFileModel BuildModel(SesamWindLoadcase lc, string wajacSFilePath)
        {
            // The SEAS command's content goes to the model unchanged as fromDateTime.
            string fromDateTime = SFileReader.ReadCommandContent(wajacSFilePath, "SEAS");

            var loadFilesInUse = ResolveLoadFilesInUse(lc, wajacSFilePath);
            var timeSpecification = ResolveTimeSpecification(lc, wajacSFilePath);

            return new MainSFileModel(lc.WorkingDirectory, lc.WindMergeData.FemFileNumber, loadFilesInUse,
                timeSpecification, fromDateTime, lc.Model.ProjectSettings.UseStaticEquilibrium);
        }

        /// <summary>
        /// Plain runs (no conversion format) always use the post-processing time increment;
        /// conversion formats use the superelement step when enabled, else the S-file calculation
        /// time command.
        /// </summary>
        internal static TimeSpecification ResolveTimeSpecification(SesamWindLoadcase lc, string wajacSFilePath)
        {
            TimeSpecification timeSpecification;

            if (lc.ConvertFormat is not SuperelementFormatType.None)
            {
                // Only the superelement-step case uses this start; the calculation-time branch
                // reads its whole specification from the S-file instead.
                var start = lc.GetFirstPointInTimeForWaveSimulation();

                if (lc.Model.ProjectSettings.UseSuperelementOutputTimeStep)
                {
                    timeSpecification = TimeSpecification.Create(start, lc.Model.ProjectSettings.SuperelementOutputTimeStep, lc.GetSimulationLength());
                }
                else
                {
                    timeSpecification = TimeSpecificationExtractor.ExtractTimeSpecification(wajacSFilePath, TimeCommandType.Calculation);
                }
            }
            else
            {
                var start = lc.GetFirstPointInTimeForWaveSimulation();

                timeSpecification = TimeSpecification.Create(start, lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement, lc.GetSimulationLength());
            }

            return timeSpecification;
        }

        internal static IReadOnlyList<string> ResolveLoadFilesInUse(SesamWindLoadcase loadCase, string wajacSFilePath)
        {
            // A set, so a prefix named twice appears once. The order of the returned names follows
            // HashSet enumeration, which is not guaranteed to match insertion order.
            var filesInScope = new HashSet<string>();

            void ResolveLoadType(FilePrefix loadType, bool conditionCheck)
            {
                // The flag is tested first, so the file system is only touched for enabled load
                // types. The S-file for that prefix must exist in the working directory.
                if (conditionCheck && System.IO.File.Exists(FileNames.GetSesamFilePath(loadCase.WorkingDirectory, loadType, FileSymbol.SFile)))
                {
                    filesInScope.Add(loadType.GetDescription());
                }
            }

            // A blank or missing path stops the build with ApplicationException before any prefix
            // is collected.
            if (string.IsNullOrWhiteSpace(wajacSFilePath) || !System.IO.File.Exists(wajacSFilePath))
            {
                throw new ApplicationException($"Required wave loads specification file does not exist: {wajacSFilePath}.");
            }

            // The FEM prefix comes from the wave-loads S-file name itself and is always included.
            var fem = FileNames.GetSesamFilePrefixAndNumber(Path.GetFileName(wajacSFilePath), FileSymbol.SFile, ".FEM");

            filesInScope.Add(fem.prefix);
            ResolveLoadType(FilePrefix.M, loadCase.RunMerger);
            ResolveLoadType(FilePrefix.QA, loadCase.IncludeSeismicAccelerations);
            ResolveLoadType(FilePrefix.QS, loadCase.IncludeSeismicDisplacements);
            ResolveLoadType(FilePrefix.AG, loadCase.IncludeGravityLoads);

            return filesInScope.ToImmutableArray();
        }
    }
}
