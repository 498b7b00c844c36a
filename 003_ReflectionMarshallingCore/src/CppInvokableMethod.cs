using System.Runtime.InteropServices;

namespace Reflection.Marshalling.Core
{
    /// <summary>
    /// A native method made callable: a plain method, a destructor or a cast between a type and
    /// its base or derived type. Every argument and the result cross as a long, so doubles are
    /// passed as their raw 64-bit patterns.
    /// </summary>
    public class CppInvokableMethod
    {
        [DllImport("Reflection.Marshalling.dll")]static extern long InvokableMethod_Create(long typeLibraryHandle, long methodHandle);
        [DllImport("Reflection.Marshalling.dll")]static extern long InvokableMethod_CreateDestructor(long typeLibraryHandle, long typeHandle);
        [DllImport("Reflection.Marshalling.dll")]static extern long InvokableMethod_CreateUpCastConversion(long typeLibraryHandle, long typeHandle, long baseTypeHandle);
        [DllImport("Reflection.Marshalling.dll")]static extern long InvokableMethod_CreateDownCastConversion(long typeLibraryHandle, long typeHandle, long derivedTypeHandle);
        [DllImport("Reflection.Marshalling.dll")]static extern long InvokableMethod_Invoke(long invokableMethodHandle, long[] arguments, long argumentCount);

        long invokableMethodHandle;

        /// <summary>
        /// -1 is a native failure, as for the other handles of the library.
        /// </summary>
        public CppInvokableMethod(long typeLibraryHandle, long methodHandle)
            : this(InvokableMethod_Create(typeLibraryHandle, methodHandle))
        {
        }

        CppInvokableMethod(long invokableMethodHandle)
        {
            if (invokableMethodHandle == -1)
                throw new CppException();
            this.invokableMethodHandle = invokableMethodHandle;
        }

        public static CppInvokableMethod CreateDestructor(long typeLibraryHandle, long typeHandle)
        {
            return new CppInvokableMethod(InvokableMethod_CreateDestructor(typeLibraryHandle, typeHandle));
        }

        public static CppInvokableMethod CreateUpCastConvesion(long typeLibraryHandle, long typeHandle, long baseTypeHandle)
        {
            return new CppInvokableMethod(InvokableMethod_CreateUpCastConversion(typeLibraryHandle, typeHandle, baseTypeHandle));
        }

        public static CppInvokableMethod CreateDownCastConvesion(long typeLibraryHandle, long typeHandle, long derivedTypeHandle)
        {
            return new CppInvokableMethod(InvokableMethod_CreateDownCastConversion(typeLibraryHandle, typeHandle, derivedTypeHandle));
        }

        /// <summary>
        /// Any long is a valid result, so a failure is told by the native last-error slot, not by
        /// a sentinel value.
        /// </summary>
        public long Invoke(params long[] arguments)
        {
            long result = InvokableMethod_Invoke(invokableMethodHandle, arguments, arguments.Length);
            if (CppException.HasLastError())
                throw new CppException();
            return result;
        }
    }
}
