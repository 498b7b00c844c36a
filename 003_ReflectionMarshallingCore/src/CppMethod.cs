/*
 * Wraps a native method handle and exposes its metadata (name, arity, kind, return type,
 * arguments, documentation, interface-wrapper names) by calling into Reflection.Marshalling.dll on
 * every property read, with nothing cached. Return-type lookups also pass the owning type
 * library's handle and share one convention: 0 means no result and -1 means a native failure,
 * reported as CppException. Argument and type objects created here receive the same type library,
 * and CollectContainerTypes walks the return type and then each argument to gather collection
 * types.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Reflection.Marshalling.Core
{
    public class CppMethod
    {
        /// <summary>
        /// Passed to every native call, so each property read fetches its value afresh.
        /// </summary>
        long methodHandle;

        /// <summary>
        /// Supplies the library handle for return-type lookups and is passed on to each CppType and
        /// CppArgument built here.
        /// </summary>
        CppTypeLibrary typeLibrary;

        [DllImport("Reflection.Marshalling.dll")]static extern string Method_GetDocumentation(long methodHandle);

        [DllImport("Reflection.Marshalling.dll")]static extern string Method_GetName(long methodHandle);
        [DllImport("Reflection.Marshalling.dll")]static extern long Method_GetArity(long methodHandle);
        [DllImport("Reflection.Marshalling.dll")]static extern long Method_GetMinimumArity(long methodHandle);
        [DllImport("Reflection.Marshalling.dll")]static extern long Method_MethodType(long methodHandle);
        [DllImport("Reflection.Marshalling.dll")]static extern long Method_Argument(long methodHandle, long index);
        //might return 0 indicating no return type (void).
        [DllImport("Reflection.Marshalling.dll")]static extern long Method_GetReturnType(long typeLibraryHandle, long methodHandle);
        [DllImport("Reflection.Marshalling.dll")]static extern string Method_GetReturnCppTypeName(long methodHandle);
        [DllImport("Reflection.Marshalling.dll")]static extern bool Method_TransferOwnershipOfReturnedMemory(long methodHandle);
        [DllImport("Reflection.Marshalling.dll")]static extern long Method_GetReturnTypeAspect(long typeLibraryHandle, long methodHandle);       
        [DllImport("Reflection.Marshalling.dll")]static extern bool Method_IsInterfaceWrapper(long methodHandle);
        [DllImport("Reflection.Marshalling.dll")]static extern string Method_InterfaceWrapperName(long methodHandle);
        [DllImport("Reflection.Marshalling.dll")]static extern string Method_InterfaceImplementationName(long methodHandle);

        internal CppMethod(long methodHandle, CppTypeLibrary typeLibrary)
        {
            this.methodHandle = methodHandle;
            this.typeLibrary = typeLibrary;
        }

        public string Name => Method_GetName(methodHandle);

        public long Arity => Method_GetArity(methodHandle);
        public long MinimumArity => Method_GetMinimumArity(methodHandle);
        /// <summary>
        /// Uses equality tests, so a combined value such as PropertyGetSet (8|16 = 24) is not
        /// counted as a member; MethodType is fetched natively up to three times per evaluation.
        /// </summary>
        public bool IsMember => MethodType == MethodTypeEnum.MemberFunction || MethodType == MethodTypeEnum.PropertyGet || MethodType == MethodTypeEnum.PropertySet;

        public MethodTypeEnum MethodType => (MethodTypeEnum)Method_MethodType(methodHandle);
        public CppArgument GetArgument(long index)
        {
            // There is no managed range check: a missing index shows up only as handle 0, which
            // becomes an ArgumentException.
            long handle = Method_Argument(methodHandle, index);
            if (handle == 0)
                throw new ArgumentException("argument at index " + index.ToString() + " not found.");
            return new CppArgument(handle, typeLibrary);
        }

        public CppType ReturnTypeOrNull
        {
            get
            {
                long handle = Method_GetReturnType(typeLibrary.GetTypeLibraryHandle(), methodHandle);
                // Returns null for a void return instead of throwing, unlike ReturnType.
                if(handle == 0)
                    return null;
                if(handle == -1)
                    throw new CppException();
                return new CppType(handle, typeLibrary);
            }
        }

        public CppTypeAspect ReturnTypeAspect
        {
            get
            {
                long cppTypeHandle = Method_GetReturnTypeAspect(typeLibrary.GetTypeLibraryHandle(), methodHandle);
                // Same 0/-1 convention as the return type, but a non-zero handle builds a
                // CppTypeAspect without the type library.
                if (cppTypeHandle == -1)
                    throw new CppException();
                if (cppTypeHandle == 0)
                    return null;
                return new CppTypeAspect(cppTypeHandle);
            }
        }

        public CppType ReturnType
        { 
            get
            {
                long handle = Method_GetReturnType(typeLibrary.GetTypeLibraryHandle(), methodHandle);
                // Building this message reads ReturnCppTypeName, which makes another native call
                // and throws CppException itself if the name is null.
                if (handle == 0)
                    throw new Exception("C++ type " + ReturnCppTypeName + " has not been added to reflection.");
                if (handle == -1)
                    throw new CppException();

                return new CppType(handle, typeLibrary);
            }
        }

        public bool ReturnTransferMemoryOwnership => Method_TransferOwnershipOfReturnedMemory(methodHandle);

        /// <summary>
        /// Gets the return value's type name.
        /// Throws an exception if the native call returns null.
        /// </summary>
        public string ReturnCppTypeName
        {
            get
            {
                string result = Method_GetReturnCppTypeName(methodHandle);
                if (result == null)
                    throw new CppException();
                return result;
            }
        }

        public CppInvokableMethod CreateInvokableMethod()
        {
            // Each call builds a new invokable from the library and method handles, with the
            // library handle fetched at this point.
            return new CppInvokableMethod(typeLibrary.GetTypeLibraryHandle(), methodHandle);
        }

        public string Documentation => Method_GetDocumentation(methodHandle);

        /// <summary>
        /// Appends to the caller's list without checking for duplicates, so a type used by the
        /// return and an argument, or by two arguments, is added more than once.
        /// </summary>
        public void CollectContainerTypes(List<CppType> containerTypes)
        {
            // Uses the null-returning variant so void methods are skipped rather than throwing.
            var returnType = ReturnTypeOrNull;
            if(returnType != null && returnType.IsCollection)
            {
                containerTypes.Add(returnType);
            }
            
            // Arity is a native call re-evaluated on each iteration, and GetArgument throws if any
            // index below it has no argument.
            for(int i = 0; i < Arity; i++)
            {
                var argumentType = GetArgument(i).Type;
                if (argumentType != null && argumentType.IsCollection)
                {
                    containerTypes.Add(argumentType);
                }
            }
        }

        public bool IsInterfaceWrapper => Method_IsInterfaceWrapper(methodHandle);

        public string InterfaceWrapperName => Method_InterfaceWrapperName(methodHandle);

        public string InterfaceImplementationName => Method_InterfaceImplementationName(methodHandle);

        /// <summary>
        /// Bit flags: Function is 2|4 = 6, PropertyGetSet is 24 and All is 1|6|24|32 = 63;
        /// MethodType casts the native number without validation.
        /// </summary>
        public enum MethodTypeEnum : int
        {
            None = 0,
            Constructor = 1,
            MemberFunction = 2,
            StaticFunction = 4,
            Function = MemberFunction | StaticFunction,
            PropertyGet = 8,
            PropertySet = 16,
            PropertyGetSet = PropertyGet | PropertySet,
            Operator = 32,
            All = Constructor | Function | PropertyGetSet | Operator
        }
    }
}
