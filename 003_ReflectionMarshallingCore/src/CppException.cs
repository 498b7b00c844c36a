/*
 * Exception whose message is the native library's last error text, read at construction;
 * HasLastError lets callers check first.
 */
using System;
using System.Runtime.InteropServices;

namespace Reflection.Marshalling.Core
{
    public class CppException : Exception
    {
        [DllImport("Reflection.Marshalling.dll")]
        private static extern string GetLastCppError();

        [DllImport("Reflection.Marshalling.dll")]
        public static extern bool HasLastError();

        public CppException() : base(GetLastCppError())
        {
        }
    }
}
