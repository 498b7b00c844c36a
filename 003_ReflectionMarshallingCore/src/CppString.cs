/*
 * Converts between managed strings and native ANSI char pointers carried as long handles.
 */
using System;
using System.Runtime.InteropServices;

namespace Reflection.Marshalling.Core
{
    public class CppString
    {
        [DllImport("Reflection.Marshalling.dll")]static extern bool Free_CharPointer(long charPointerHandle);

        public static string StringFromHandle(long handle, bool deleteHandle)
        {
            // Handle 0 gives an empty string without freeing anything; otherwise the text is
            // copied before the pointer is freed, and a failed free throws CppException.
            if (handle == 0)
            {
                return "";
            }

            string result = Marshal.PtrToStringAnsi(new IntPtr(handle));
            if(deleteHandle && !Free_CharPointer(handle))
            {
                throw new CppException();
            }
            if (result == null)
            {
                return "";
            }
            return result;
        }

        public static long HandleFromString(string value)
        {
            // A null value yields 0; otherwise the caller owns the unmanaged copy.
            return Marshal.StringToHGlobalAnsi(value).ToInt64();
        }
    }
}
