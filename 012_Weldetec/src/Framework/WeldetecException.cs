/*
 * Exception type thrown by the framework's error paths and the integrators.
 */
using System;

namespace Weldetec.Framework
{
    public class WeldetecException : Exception
    {
        public WeldetecException(string message) : base(message) { }
    }
}
