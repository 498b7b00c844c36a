using System.IO;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.File;

namespace MELVENIX.Sesam.Wind.NewDataMerger.Wind
{
    /// <summary>
    /// For analyses with several loads files: writes the interpolated wind or interface data into
    /// a loads file of its own ("jacket_interface_L1.FEM") next to the Wajac loads file, which
    /// stays the file Sestra is given.
    /// </summary>
    public class InterfaceLoadsGenerator : WindOperatorBase
    {
        public const string InterfaceSuffix = "interface_";

        public InterfaceLoadsGenerator(WindOperatorConfiguration configuration) : base(configuration)
        {
        }

        protected override string Merge()
        {
            string interfaceFile = FileNames.GetSesamFileName(FileNames.GetStructureFilePrefix(StructureFileName) + InterfaceSuffix, FileSymbol.WindSimulation, StructureNumber);
            LoadsFile.Write(Path.Combine(Configuration.WorkingDirectory, interfaceFile), CreateInterpolatedCards(ReadWindData()));
            return string.IsNullOrEmpty(Configuration.Prefix) ? interfaceFile : Configuration.Prefix;
        }
    }
}
