using System.Collections.Generic;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.Loads
{
    /// <summary>
    /// What the composite (main) S-file of a load case holds: the prefixes of the load files in use,
    /// the time axis, the SEAS content of the wave loads S-file and whether to start from static equilibrium.
    /// </summary>
    public class MainSFileModel
    {
        public MainSFileModel(string workingDirectory, int femFileNumber, IReadOnlyList<string> includedLoads,
                              TimeSpecification timeSpecification, string fromDateTime, bool useStaticEquilibrium)
        {
            WorkingDirectory = workingDirectory;
            FemFileNumber = femFileNumber;
            IncludedLoads = includedLoads;
            TimeSpecification = timeSpecification;
            FromDateTime = fromDateTime;
            UseStaticEquilibrium = useStaticEquilibrium;
        }

        public string WorkingDirectory { get; }
        public int FemFileNumber { get; }
        public IReadOnlyList<string> IncludedLoads { get; }
        public TimeSpecification TimeSpecification { get; }
        public string FromDateTime { get; }
        public bool UseStaticEquilibrium { get; }
    }
}
