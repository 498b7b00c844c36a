/*
 * Builds a native function table that lets C# delegates implement a C++ callback interface type.
 * The constructor resolves an invokable constructor, the method GetNamedMethod finds under the
 * type's own name with 0, then asks the native side for an empty table for that type. Callers
 * register one delegate per interface method index, choosing the overload whose delegate arity
 * matches that method (0 to 20 long arguments, long result). ConstructCallbackObject pairs a
 * managed handle with a deleter and invokes the stored constructor with the table and that
 * instance to get the native wrapper object. Dispose destroys the table, and a -1 or false from
 * native calls raises CppException.
 */
using System;
using System.Runtime.InteropServices;

namespace Reflection.Marshalling.Core
{
    public class CppFunctionTable : IDisposable
    {
        /// <summary>
        /// ConstructCallbackObject calls this with two arguments, the table handle and a callback
        /// instance handle, and takes the result as the wrapper's handle.
        /// </summary>
        CppInvokableMethod constructor;

        /// <summary>
        /// Signature native code uses to call back with a handle; ConstructCallbackInstance
        /// receives one together with the handle it belongs to.
        /// </summary>
        public delegate void Deleter(long handle);

        /// <summary>
        /// Returns the new table's handle, or -1 when the native side could not create it.
        /// </summary>
        [DllImport("Reflection.Marshalling.dll")]
        private static extern long FunctionTable_Create(long typeLibraryHandle, long typeHandle);
        /// <summary>
        /// Returns false when the table could not be destroyed; Dispose turns that into a
        /// CppException.
        /// </summary>
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_Destroy(long functionTableHandle);
        /// <summary>
        /// Returns -1 on failure, which InterfaceMethodCount checks for.
        /// </summary>
        [DllImport("Reflection.Marshalling.dll")]
        private static extern long FunctionTable_GetInterfaceMethodCount(long functionTableHandle);
        
        [DllImport("Reflection.Marshalling.dll")]
        private static extern long FunctionTable_GetInterfaceMethod(long typeLibraryHandle, long typeHandle, long index);
        
        /// <summary>
        /// Callback shapes by arity: DelegateN takes N long arguments and returns a long, for N
        /// from 0 to 20, and each shape has its own native register export below.
        /// </summary>
        public delegate long Delegate0();
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod0(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate0 callback);
        public delegate long Delegate1(long arg1);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod1(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate1 callback);
        public delegate long Delegate2(long arg1, long arg2);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod2(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate2 callback);
        public delegate long Delegate3(long arg1, long arg2, long arg3);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod3(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate3 callback);
        public delegate long Delegate4(long arg1, long arg2, long arg3, long arg4);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod4(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate4 callback);
        public delegate long Delegate5(long arg1, long arg2, long arg3, long arg4, long arg5);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod5(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate5 callback);

        public delegate long Delegate6(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod6(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate6 callback);
        public delegate long Delegate7(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6, long arg7);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod7(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate7 callback);
        public delegate long Delegate8(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6, long arg7, long arg8);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod8(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate8 callback);
        public delegate long Delegate9(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6, long arg7, long arg8, long arg9);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod9(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate9 callback);
        public delegate long Delegate10(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6, long arg7, long arg8, long arg9, long arg10);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod10(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate10 callback);
        public delegate long Delegate11(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6, long arg7, long arg8, long arg9, long arg10, long arg11);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod11(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate11 callback);
        public delegate long Delegate12(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6, long arg7, long arg8, long arg9, long arg10, long arg11, long a12);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod12(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate12 callback);
        public delegate long Delegate13(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6, long arg7, long arg8, long arg9, long arg10, long arg11, long a12, long a13);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod13(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate13 callback);
        public delegate long Delegate14(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6, long arg7, long arg8, long arg9, long arg10, long arg11, long a12, long a13, long a14);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod14(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate14 callback);
        public delegate long Delegate15(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6, long arg7, long arg8, long arg9, long arg10, long arg11, long a12, long a13, long a14, long a15);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod15(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate15 callback);
        public delegate long Delegate16(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6, long arg7, long arg8, long arg9, long arg10, long arg11, long a12, long a13, long a14, long a15, long a16);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod16(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate16 callback);
        public delegate long Delegate17(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6, long arg7, long arg8, long arg9, long arg10, long arg11, long a12, long a13, long a14, long a15, long a16, long a17);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod17(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate17 callback);
        public delegate long Delegate18(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6, long arg7, long arg8, long arg9, long arg10, long arg11, long a12, long a13, long a14, long a15, long a16, long a17, long a18);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod18(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate18 callback);
        public delegate long Delegate19(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6, long arg7, long arg8, long arg9, long arg10, long arg11, long a12, long a13, long a14, long a15, long a16, long a17, long a18, long a19);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod19(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate19 callback);
        public delegate long Delegate20(long arg1, long arg2, long arg3, long arg4, long arg5, long arg6, long arg7, long arg8, long arg9, long arg10, long arg11, long a12, long a13, long a14, long a15, long a16, long a17, long a18, long a19, long a20);
        [DllImport("Reflection.Marshalling.dll")]
        private static extern bool FunctionTable_RegisterCallbackMethod20(long typeLibraryHandle, long typeHandle, long functionTableHandle, long index, Delegate20 callback);
        
        /// <summary>
        /// Wraps a managed handle and its deleter in a native callback instance and returns that
        /// instance's handle.
        /// </summary>
        [DllImport("Reflection.Marshalling.dll")]
        private static extern long FunctionTable_ConstructCallbackInstance(long handle, Deleter deleter);

        /// <summary>
        /// Reads back the handle stored in a callback instance; -1 signals failure.
        /// </summary>
        [DllImport("Reflection.Marshalling.dll")]
        private static extern long CallbackInstance_GetHandle(long callbackInstanceHandle);

        /// <summary>
        /// Native table handle, assigned once in the constructor and passed to every register call
        /// and to Dispose.
        /// </summary>
        long functionTableHandle;
        public CppFunctionTable(CppType interfaceCallbackType)
        {
            // Runs before FunctionTable_Create, so if this lookup throws, no native table has been
            // made yet.
            this.constructor = interfaceCallbackType.GetNamedMethod(interfaceCallbackType.Name, 0).CreateInvokableMethod();
            // The type library handle and the type handle both come from the interface type passed
            // in, so the table is tied to that type.
            this.functionTableHandle = FunctionTable_Create(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle());
            // Only -1 counts as failure here; any other value is kept as the table handle.
            if (this.functionTableHandle == -1)
                throw new CppException();
        }

        /// <summary>
        /// Queries the native table on every read rather than caching the value.
        /// </summary>
        public long InterfaceMethodCount
        {
            get
            {
                long count = FunctionTable_GetInterfaceMethodCount(functionTableHandle);
                // Only -1 is an error; every other value, including 0, is returned as the count.
                if (count == -1)
                    throw new CppException();
                return count;
            }
        }

        /// <summary>
        /// These overloads differ only in delegate arity, and the compiler picks one by parameter
        /// count, e.g. (a, b) =&gt; a + b can only convert to Delegate2, so it reaches
        /// FunctionTable_RegisterCallbackMethod2.
        /// </summary>
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate0 callback)
        {
            // The library and type handles are read from the argument on each call, and the type
            // is not compared with the one the table was built from.
            if(!FunctionTable_RegisterCallbackMethod0(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }

        /// <summary>
        /// index goes to native code unchanged, with no range check on the managed side;
        /// InterfaceMethodCount reports how many interface methods the table has.
        /// </summary>
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate1 callback)
        {
            // The delegate is marshalled to a native function pointer, and the marshaller does not
            // keep it alive, so the caller must hold a reference for as long as native code may
            // call it.
            if (!FunctionTable_RegisterCallbackMethod1(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }

        /// <summary>
        /// A false result becomes a CppException whose message is the native last-error text, so
        /// nothing is silently left unregistered.
        /// </summary>
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate2 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod2(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }
        /// <summary>
        /// Three arguments map to Delegate3; every argument and the return value cross the boundary
        /// as 64-bit longs, so pointers and handles pass without narrowing.
        /// </summary>
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate3 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod3(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }

        /// <summary>
        /// Registering twice for the same index is left to the native side to accept or reject;
        /// this wrapper does not track what was registered.
        /// </summary>
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate4 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod4(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }

        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate5 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod5(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }

        /// <summary>
        /// A lambda with six parameters, e.g. (a, b, c, d, e, f) =&gt; 0, binds to this overload.
        /// </summary>
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate6 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod6(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate7 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod7(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate8 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod8(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate9 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod9(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }

        /// <summary>
        /// From ten arguments onward the pattern is unchanged; only the native export and the
        /// number of longs differ.
        /// </summary>
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate10 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod10(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }

        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate11 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod11(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }
        /// <summary>
        /// Delegate12 and the wider shapes name their trailing parameters a12, a13 and so on;
        /// callers see only their positions.
        /// </summary>
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate12 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod12(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }

        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate13 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod13(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }

        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate14 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod14(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate15 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod15(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }
        /// <summary>
        /// A method group also resolves by parameter count, so a static method taking sixteen longs
        /// and returning long fits here.
        /// </summary>
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate16 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod16(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }

        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate17 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod17(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }

        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate18 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod18(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate19 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod19(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }
        /// <summary>
        /// Delegate20 is the widest shape, so an interface method with more than 20 arguments has
        /// no overload in this class.
        /// </summary>
        public void RegisterCallbackMethod(CppType interfaceCallbackType, long index, Delegate20 callback)
        {
            if (!FunctionTable_RegisterCallbackMethod20(interfaceCallbackType.GetTypeLibrary().GetTypeLibraryHandle(), interfaceCallbackType.GetTypeHandle(), functionTableHandle, index, callback))
                throw new CppException();
        }

        /// <summary>
        /// Two native steps: first wrap handle and deleter in a callback instance, then pass the
        /// table and that instance to the interface constructor to get the C++ wrapper. E.g. handle
        /// h gives instance i, and constructor.Invoke(functionTableHandle, i) returns the wrapper
        /// handle or -1.
        /// </summary>
        public long ConstructCallbackObject(long handle, Deleter deleter)
        {
            // The deleter is handed to native code as well, so the same keep-alive rule as for
            // registered callbacks applies to it.
            long callbackInstanceHandle = FunctionTable_ConstructCallbackInstance(handle, deleter);
            long callbackWrapperHandle = constructor.Invoke(functionTableHandle, callbackInstanceHandle);
            if (callbackWrapperHandle == -1)
                throw new CppException();
            // The value returned is the wrapper's native handle, not the callback instance handle
            // from the first step.
            return callbackWrapperHandle;
        }

        /// <summary>
        /// Recovers a managed GCHandle from a native callback instance. The value read back goes
        /// through GCHandle.FromIntPtr, so what the instance stores must be a GCHandle.ToIntPtr
        /// value; FromIntPtr throws on zero.
        /// </summary>
        public static System.Runtime.InteropServices .GCHandle GetGCHandle(long callbackInstanceHandler)
        {
            long handle = CallbackInstance_GetHandle(callbackInstanceHandler);
            if (handle == -1)
                throw new CppException();
            // In a 32-bit process the explicit cast to IntPtr throws OverflowException when the
            // long does not fit.
            return System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr) handle);
        }

        /// <summary>
        /// Releases the native table created in the constructor; a false result from the native
        /// side throws CppException.
        /// </summary>
        public void Dispose()
        {
            if (!FunctionTable_Destroy(functionTableHandle))
                throw new CppException();
        }
    }
}
