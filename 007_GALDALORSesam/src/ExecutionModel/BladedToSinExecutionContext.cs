/*
 * Holds the settings for a Bladed-to-SIN conversion, adding Bladed project, header, result and EF
 * file locations, a materials list, SIN output location and two switches to the shared context
 * settings.
 */
using System.Collections.Generic;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using StructureWithResults;

namespace GALDALOR.Sesam.ExecutionModel
{
    public class BladedToSinExecutionContext : SesamWindExecutableContext
    {
        public string BladedProjectFilePath { get; set; }

        public string BladedProjectFileName { get; set; }

        public string BladedResultFilesPath { get; set; }

        public string BladedHeaderFileName { get; set; }

        public string BladedResultFileName { get; set; }

        public string BladedEfFilePath { get; set; }

        /// <summary>
        /// No initializer, so the list is null until a caller assigns it.
        /// </summary>
        public List<StructureWithResultsBeamMaterial> Materials { get; set; }

        public string SinResultFilePath { get; set; }

        public string SinResultFileName { get; set; }

        public bool ConvertUndeformedForces { get; set; }

        public bool IncludeBladedLineLoads { get; set; }
    }
}
