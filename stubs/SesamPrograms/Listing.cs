// Part of the Sesam programs stand-in (see Program.cs).
using System;
using System.IO;

namespace SesamPrograms
{
    /// <summary>
    /// The listing (.LIS/.MLG) file of a run. Errors are written as "*** ERROR", the text the
    /// tasks look for.
    /// </summary>
    public class Listing : IDisposable
    {
        private readonly StreamWriter writer;

        public Listing(string path, string programName)
        {
            writer = new StreamWriter(path, false);
            writer.WriteLine($"{programName.ToUpperInvariant()} (Sesam programs stand-in)");
            writer.WriteLine($"Run at {DateTime.UtcNow:yyyy-MM-dd HH:mm:ss} UTC in {Path.GetDirectoryName(path)}");
        }

        public void Line(string text)
        {
            writer.WriteLine(text);
        }

        public void Error(string text)
        {
            writer.WriteLine("*** ERROR " + text);
        }

        public void Dispose()
        {
            writer.Dispose();
        }
    }
}
