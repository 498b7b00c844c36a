using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace OBBEBEX.Commons.Mathematics
{
    /// <summary>
    /// Extensions for strings
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// An object that can be used to represent a hash code of a string
        /// </summary>
        public struct HashValue
        {
            /// <summary>
            /// The hash code as an integer
            /// </summary>
            public int Int;
            /// <summary>
            /// The hash code as a long
            /// </summary>
            public long Long;
            /// <summary>
            /// The hash code as a hexadecimal string
            /// </summary>
            public string String;
        }

        /// <summary>
        /// Retrieves a value hash code from a string
        /// </summary>
        /// <param name="inputString">The string for which to compute the hash</param>
        /// <param name="useSHA256">True to use the SHA256 hash encoding instead of the default .NET string hash code generator</param>
        /// <returns>A hash code represented by a HashValue object</returns>
        public static HashValue GetHashCode(this string inputString, bool useSHA256)
        {
            // The default branch uses string.GetHashCode, which on .NET Core is randomized per
            // process, so its values should not be persisted or compared across runs.
            if (!useSHA256)
            {
                var hashCode = inputString.GetHashCode();
                // Int and Long hold the same 32-bit value here, and String is decimal, not
                // hexadecimal as in the SHA-256 branch.
                return new HashValue { Int = hashCode, Long = hashCode, String = hashCode.ToString() };
            }
            // ASCII encoding maps every non-ASCII character to '?', so strings differing only in
            // such characters hash identically.
            var hash = SHA256.Create().ComputeHash(Encoding.ASCII.GetBytes(inputString));
            // Int and Long both read the first digest bytes in machine byte order, so Int equals
            // the low 32 bits of Long on little-endian hardware; String is the full 32-byte digest
            // as dash-separated hex pairs.
            return new HashValue { Int = BitConverter.ToInt32(hash.Take(4).ToArray(),0), Long = BitConverter.ToInt64(hash.Take(8).ToArray(),0), String = BitConverter.ToString(hash)};
        }

    }
}
