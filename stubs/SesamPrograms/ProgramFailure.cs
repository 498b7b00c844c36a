// Part of the Sesam programs stand-in (see Program.cs).
using System;

namespace SesamPrograms
{
    /// <summary>
    /// An error the program reports in its listing file before it stops with a non-zero exit code.
    /// </summary>
    public class ProgramFailure : Exception
    {
        public ProgramFailure(string message) : base(message)
        {
        }
    }
}
