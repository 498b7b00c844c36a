using System.Collections.Generic;
using System.IO;
using GALDALOR.Sesam.Commons.IO;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.File;

namespace MELVENIX.Sesam.Wind.NewDataMerger.Seismic
{
    /// <summary>
    /// For analyses with several loads files: writes the seismic cards into a loads file of their
    /// own in the working directory, "&lt;wind merge prefix&gt;seismic_L&lt;number&gt;.FEM".
    /// </summary>
    public class SeismicDataGenerator : SeismicOperatorBase
    {
        public const string SeismicSuffix = "seismic_";

        public SeismicDataGenerator(SeismicDataConfiguration configuration) : base(configuration)
        {
        }

        protected override string Write(List<SifCard> seismicCards)
        {
            string prefix = Configuration.WindMergeFilePrefix ?? FileNames.GetStructureFilePrefix(Path.GetFileName(Configuration.StructureFilePath ?? string.Empty));
            string fileName = FileNames.GetSesamFileName(prefix + SeismicSuffix, FileSymbol.WindSimulation, Configuration.WindMergeFemFileNumber);
            LoadsFile.Write(Path.Combine(Configuration.LoadCaseWorkingDirectory, fileName), seismicCards);
            return $"Seismic data written to {fileName}";
        }
    }
}
