using System.Collections.Generic;
using StructureWithResults;

namespace MELVENIX.Sesam.Wind.Bladed.Reader
{
    /// <summary>
    /// The files and options of a Bladed to SIN conversion.
    /// </summary>
    public class BladedDataReaderSettings
    {
        /// <summary>
        /// The Bladed project file (.$PJ) with the structure.
        /// </summary>
        public string BladedProjectFile { get; set; }

        /// <summary>
        /// The member loads file of the run (.$25, deformed forces).
        /// </summary>
        public string BladedLoadFile { get; set; }

        /// <summary>
        /// The member loads file with undeformed forces, used when ConvertUndeformedForces is set.
        /// </summary>
        public string BladedEfFile { get; set; }

        public List<StructureWithResultsBeamMaterial> Materials { get; set; }

        public bool ConvertUndeformedForces { get; set; }
    }
}
