using System.Collections.Generic;
using System.Linq;

namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// The outcome of checking the names of one kind of input file given per combination (seismic,
    /// interface, direct result files). Ok tells that every given file exists; files that exist with
    /// another extension or another case of the extension can still be copied to a valid name.
    /// </summary>
    public class InputFileNameChecks
    {
        /// <summary>The distinct file names given in the combinations.</summary>
        public List<string> UserSpecified { get; } = new List<string>();

        /// <summary>Files with the right extension in another case, e.g. "case1.INTERFACE".</summary>
        public List<string> ToRename { get; } = new List<string>();

        /// <summary>Given files that are not found in the project folder.</summary>
        public List<string> NonExisting { get; } = new List<string>();

        /// <summary>Files with another extension than the one required, e.g. "case1.txt".</summary>
        public List<string> WithoutExtension { get; } = new List<string>();

        /// <summary>Existing files whose name has whitespace, e.g. "case 1.interface".</summary>
        public List<string> WithWhitespace { get; } = new List<string>();

        public bool Ok => !NonExisting.Any();

        /// <summary>
        /// Ok and nothing to copy to a valid name.
        /// </summary>
        internal bool AllNamesValid => Ok && !ToRename.Any() && !WithoutExtension.Any();

        internal void Clear()
        {
            UserSpecified.Clear();
            ToRename.Clear();
            NonExisting.Clear();
            WithoutExtension.Clear();
            WithWhitespace.Clear();
        }
    }
}
