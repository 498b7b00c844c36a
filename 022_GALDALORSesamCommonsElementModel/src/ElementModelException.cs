/*
 * Exception for element model errors, optionally wrapping the underlying cause as innerException.
 */
using System;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    public class ElementModelException : Exception
    {
        public ElementModelException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }
}
