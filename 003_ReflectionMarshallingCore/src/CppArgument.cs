/*
 * Exposes one argument of a reflected C++ method to C#. Each property read goes to a native export
 * keyed by an opaque argument handle, and nothing is cached, so every read calls into the native
 * library again. Results follow one convention: a handle of -1 or a null string means a native
 * failure and becomes a CppException carrying the native last-error text, while a handle of 0
 * means no value and becomes null. Type lookups also pass the owning type library's handle, and
 * any CppType built here shares that same library object.
 */
using System.Runtime.InteropServices;

namespace Reflection.Marshalling.Core
{
    public class CppArgument
    {
        [DllImport("Reflection.Marshalling.dll")]
        private static extern string Argument_GetName(long argumentHandle);

        [DllImport("Reflection.Marshalling.dll")]
        private static extern long Argument_GetType(long typeLibraryHandle, long argumentHandle);

        [DllImport("Reflection.Marshalling.dll")]
        private static extern string Argument_GetCppTypeName(long argumentHandle);

        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool Argument_TransferOwnershipOfReturnedMemory(long argumentHandle);

        [DllImport("Reflection.Marshalling.dll")]
        private static extern long Argument_GetTypeAspect(long typeLibraryHandle, long argumentHandle);

        /// <summary>
        /// Opaque native handle stored exactly as given; it is neither checked nor released
        /// anywhere in this class.
        /// </summary>
        long argumentHandle;
        CppTypeLibrary typeLibrary;

        internal CppArgument(long argumentHandle, CppTypeLibrary typeLibrary)
        {
            this.argumentHandle = argumentHandle;
            this.typeLibrary = typeLibrary;
        }

        public CppType Type
        {
            get
            {
                long handle = Argument_GetType(typeLibrary.GetTypeLibraryHandle(), this.argumentHandle);
                // Three outcomes: 0 gives null (no type), -1 throws, and any other value is
                // wrapped, e.g. a handle of 42 becomes new CppType(42, typeLibrary).
                if (handle == 0)
                    return null;
                else if (handle == -1)
                    throw new CppException();
                else
                    return new CppType(handle, this .typeLibrary);
            }
        }

        public bool TransferMemoryOwnership
        {
            get
            {
                return Argument_TransferOwnershipOfReturnedMemory(this.argumentHandle);
            }
        }

        public string Name
        {
            get
            {
                // Unlike CppTypeName, a null from the native side is returned as is rather than
                // treated as an error.
                return Argument_GetName(argumentHandle);
            }
        }

        public string CppTypeName
        {
            get
            {
                string cppTypeName = Argument_GetCppTypeName(argumentHandle);
                if (cppTypeName == null)
                    throw new CppException();
                return cppTypeName;
            }
        }

        public CppTypeAspect TypeAspect
        {
            get
            {
                long aspectHandle = Argument_GetTypeAspect(typeLibrary.GetTypeLibraryHandle(), argumentHandle);
                // Uses the same codes as Type with the checks in the other order, which makes no
                // difference because -1 and 0 are distinct values.
                if (aspectHandle == -1)
                    throw new CppException();
                else if (aspectHandle == 0)
                    return null;
                else
                    return new CppTypeAspect(aspectHandle);
            }
        }
    }
}
