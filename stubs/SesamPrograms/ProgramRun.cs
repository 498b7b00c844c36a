// Part of the Sesam programs stand-in (see Program.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SesamPrograms
{
    /// <summary>
    /// One run of a program: its name, arguments, working directory and listing file.
    /// </summary>
    public class ProgramRun
    {
        public ProgramRun(string name, string[] args, string workingDirectory)
        {
            Name = name;
            Arguments = args;
            WorkingDirectory = workingDirectory;
        }

        public string Name { get; }

        public string[] Arguments { get; }

        public string WorkingDirectory { get; }

        public Listing Listing { get; private set; }

        public string PathOf(string fileName) => Path.Combine(WorkingDirectory, fileName);

        /// <summary>
        /// Starts the listing file; every later message of the run goes into it.
        /// </summary>
        public Listing OpenListing(string fileName)
        {
            Listing = new Listing(PathOf(fileName), Name);
            return Listing;
        }

        /// <summary>
        /// The value of a "/key=value" argument up to the next switch, or null: a program on
        /// Windows gets its command line whole, so a value with spaces (a path) is read whole.
        /// </summary>
        public string Option(string key)
        {
            var prefix = "/" + key + "=";
            var index = Array.FindIndex(Arguments, a => a.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
            return index < 0 ? null : string.Join(" ", Arguments.Skip(index).TakeWhile((a, i) => i == 0 || !a.StartsWith('/'))).Substring(prefix.Length);
        }

        /// <summary>
        /// The value after a "-key" argument, or null.
        /// </summary>
        public string Flag(string key)
        {
            var index = Array.FindIndex(Arguments, a => a == "-" + key);
            return index >= 0 && index + 1 < Arguments.Length ? Arguments[index + 1] : null;
        }

        public string ReadInput(string fileName)
        {
            var path = PathOf(fileName);
            if (!File.Exists(path))
            {
                throw new ProgramFailure($"Input file {fileName} not found in {WorkingDirectory}");
            }

            Listing?.Line($"Input file: {fileName}");
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Files in the working directory matching the pattern, newest first.
        /// </summary>
        public IEnumerable<string> Files(string pattern)
        {
            return Directory.GetFiles(WorkingDirectory, pattern).OrderByDescending(File.GetLastWriteTimeUtc);
        }
    }
}
