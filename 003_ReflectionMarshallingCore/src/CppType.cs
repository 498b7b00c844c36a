/*
 * Wraps a native type handle from a type library and answers reflection queries about it by
 * calling exported functions of Reflection.Marshalling.dll on each access, with no caching. Every
 * member asks native code again and turns the native error markers into exceptions: -1 for counts
 * and handles, null for strings, and 0 for a missing method. Method, interface and base-type
 * lookups return new wrappers that share this type's library. Queries that need library context
 * pass that library's handle along with the type handle. Equality and hashing use the type handle
 * alone.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System;



namespace Reflection.Marshalling.Core
{
	public class CppType : IEquatable<CppType>
	{
		/// <summary>
		/// Each entry point takes the raw type handle; those that also take typeLibraryHandle
		/// receive it from the owning CppTypeLibrary at call time.
		/// </summary>
		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_GetMethodCount")]
		static extern long Type_GetMethodCount(long typeHandle);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_GetMethod")]
		static extern long Type_GetMethod(long typeHandle, long index);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_GetName")]
		static extern string Type_GetName(long typeHandle);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_GetCppTypeName")]
		static extern string Type_GetCppTypeName(long typeHandle);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_GetDLLName")]
		static extern string Type_GetDLLName(long typeHandle);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_GetNamedMethodCount")]
		static extern long Type_GetNamedMethodCount(long typeHandle, string name);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_GetNamedMethod")]
		static extern long Type_GetNamedMethod(long typeHandle, string name, long index);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_GetBaseType")]
		static extern long Type_GetBaseType(long typeLibraryHandle, long typeHandle);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_IsClass")]
		static extern bool Type_IsClass(long typeHandle);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_IsEnum")]
		static extern bool Type_IsEnum(long typeHandle);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_IsSmartPointer")]
		static extern bool Type_IsSmartPointer(long typeHandle);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_IsInterface")]
		static extern bool Type_IsInterface(long typeHandle);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_IsSmallValueType")]
		static extern bool Type_IsSmallValueType(long typeLibraryHandle, long typeHandle);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_IsInterfaceCallback")]
		static extern bool Type_IsInterfaceCallback(long typeHandle);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_GetInterfaceCount")]
		static extern long Type_GetInterfaceCount(long typeLibraryHandle, long typeHandle);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Type_GetInterfaceType")]
		static extern long Type_GetInterfaceType(long typeLibraryHandle, long typeHandle, long index);


		/// <summary>
		/// Container kinds are recognised by comparing Name to fixed marker strings, so each check
		/// makes one native call and can throw CppException when the name lookup fails.
		/// </summary>
		public bool IsVector
		{
			get { return Name == @"__Vector__"; }
		}


		public bool IsList
		{
			get { return Name == @"__List__"; }
		}


		public bool IsMap
		{
			get { return Name == @"__Map__"; }
		}


		public bool IsSet
		{
			get { return Name == @"__Set__"; }
		}

		public bool IsMultiMap
		{
			get { return Name == @"__MultiMap__"; }
		}


		public bool IsMultiSet
		{
			get { return Name == @"__MultiSet__"; }
		}

		/// <summary>
		/// Evaluates the checks in order and stops at the first match, so a map costs three Name
		/// lookups and a non-collection costs six.
		/// </summary>
		public bool IsCollection
		{
			get { return IsVector || IsList || IsMap || IsSet || IsMultiMap || IsMultiSet; }
		}
		public bool IsEnum
		{
			get { return Type_IsEnum(typeHandle); }
		}

		public bool IsClass
		{
			get { return Type_IsClass(typeHandle); }
		}

		public bool IsSmartPointer
		{
			get { return Type_IsSmartPointer(typeHandle); }
		}

		public bool IsInterface
		{
			get {return Type_IsInterface(typeHandle); }
		}

		public bool IsInterfaceCallback
		{
			get { return Type_IsInterfaceCallback(typeHandle); }
		}
		/// <summary>
		/// Unlike the other kind checks, this one needs the library handle as well as the type
		/// handle.
		/// </summary>
		public bool IsSmallValueType
		{
			get { return Type_IsSmallValueType(typeLibrary.GetTypeLibraryHandle(), typeHandle); }
		}

		/// <summary>
		/// The three factories hand the library and type handles to CppInvokableMethod; the cast
		/// factories also pass the other type's handle, with this type's handle first.
		/// </summary>
		public CppInvokableMethod CreateDestructor()
		{
			return CppInvokableMethod.CreateDestructor(typeLibrary.GetTypeLibraryHandle(), typeHandle);
		}

		public CppInvokableMethod CreateUpCastConversion(CppType baseType)
		{
			return CppInvokableMethod.CreateUpCastConvesion(typeLibrary.GetTypeLibraryHandle(), typeHandle, baseType.typeHandle);
		}

		public CppInvokableMethod CreateDownCastConversion(CppType derivedType)
		{
			return CppInvokableMethod.CreateDownCastConvesion(typeLibrary.GetTypeLibraryHandle(), typeHandle, derivedType.typeHandle);
		}




		/// <summary>
		/// Opaque native handle; it is the identity used by Equals, == and GetHashCode.
		/// </summary>
		long typeHandle;
		/// <summary>
		/// Owning library, passed to every CppType and CppMethod created from this one so they all
		/// resolve against the same native library.
		/// </summary>
		CppTypeLibrary typeLibrary;

		internal CppType(long typeHandle, CppTypeLibrary typeLibrary)
		{
			this.typeHandle = typeHandle;
			this.typeLibrary = typeLibrary;
		}

		internal CppTypeLibrary GetTypeLibrary()
		{
			return typeLibrary;
		}

		internal long GetTypeHandle()
		{
			return typeHandle;
		}

		/// <summary>
		/// Queried afresh on every read; -1 means the native call failed.
		/// </summary>
		public long MethodCount
		{
			get {
				long result = Type_GetMethodCount(typeHandle);
				if (result == (long) -1)
					throw new CppException();
				return result;
			}
		}

		public long InterfaceCount
		{
			get
			{
				long result = Type_GetInterfaceCount(typeLibrary.GetTypeLibraryHandle(), typeHandle);
				if (result == (long)-1)
					throw new CppException();
				return result;
			}
		}

		/// <summary>
		/// Any negative handle is treated as failure here, while 0 is wrapped like any other value.
		/// The local typeHandle shadows the field, so the field is read through this.
		/// </summary>
		public CppType GetInterfaceAtIndex(long index)
		{
			long typeHandle = Type_GetInterfaceType(typeLibrary.GetTypeLibraryHandle(), this.typeHandle, index);
			if (typeHandle < 0)
				throw new CppException();
			return new CppType(typeHandle, typeLibrary);
		}

		/// <summary>
		/// Handle 0 means the index is past the end and raises a plain Exception naming the index;
		/// -1 raises CppException.
		/// </summary>
		public CppMethod GetMethodAtIndex(long index)
		{
			long methodHandle = Type_GetMethod(typeHandle, index);
			if (methodHandle == 0)
				throw new Exception("Index out of bounds " + index.ToString());
			if (methodHandle == -1)
				throw new CppException();
			return new CppMethod(methodHandle, typeLibrary);
		}
		/// <summary>
		/// Lazy, so nothing runs until enumeration, and MethodCount is re-read before every step:
		/// with a count of 3 the loop makes four count calls and fetches indices 0, 1 and 2.
		/// </summary>
		public IEnumerable<CppMethod> Methods
		{
			get {
				for (int i = 0; i < MethodCount; i++)
					yield return GetMethodAtIndex(i);
			}
		}

		/// <summary>
		/// A result of 0 means the type has no base and yields null; -1 raises CppException.
		/// </summary>
		public CppType BaseType
		{
			get {
				long result = Type_GetBaseType(typeLibrary.GetTypeLibraryHandle(), typeHandle);
				if (result == 0)
					return null;
				if (result == -1)
					throw new CppException();
				return new CppType(result, this.typeLibrary);
			}
		}

		/// <summary>
		/// Counts only the overloads registered under name; -1 raises CppException.
		/// </summary>
		public long GetNamedMethodCount(string name)
		{
			long methodCount = Type_GetNamedMethodCount(typeHandle, name);
			if (methodCount == (long) -1)
				throw new CppException();
			return methodCount;
		}

		/// <summary>
		/// The index runs over the overloads with this name, not over all methods. A result of 0
		/// raises an Exception naming the method, the index and this type's Name, which makes one
		/// more native call.
		/// </summary>
		public CppMethod GetNamedMethod(string name, long index)
		{
			long methodHandle = Type_GetNamedMethod(typeHandle, name, index);
			if (methodHandle == 0)
				throw new Exception("Method " + name + " with index " + index.ToString() + " not found for type " + Name);
			if (methodHandle == (long) -1)
				throw new CppException();
			return new CppMethod(methodHandle, typeLibrary);
		}

		/// <summary>
		/// Same lazy pattern as Methods, re-reading the named count on every step.
		/// </summary>
		public IEnumerable<CppMethod> GetNamedMethods(string name)
		{
			for (int i = 0; i < GetNamedMethodCount(name); i++)
				yield return GetNamedMethod(name, i);
		}

		/// <summary>
		/// Lazy, re-reading InterfaceCount before each step; each interface comes from
		/// GetInterfaceAtIndex.
		/// </summary>
		public IEnumerable<CppType> InterfaceTypes
		{
			get {
				for (int i = 0; i < InterfaceCount; i++)
					yield return GetInterfaceAtIndex(i);
			}
		}

		/// <summary>
		/// Compares handles only, so wrappers from different libraries that carry the same handle
		/// count as equal.
		/// </summary>
		public bool Equals(CppType other)
		{
			return other != null && typeHandle == other.typeHandle;
		}

		public override bool Equals(object obj)
		{
			CppType other = obj as CppType;
			return other != null && typeHandle == other.typeHandle;
		}

		/// <summary>
		/// Casting to object keeps the null checks from recursing into this operator; two nulls are
		/// equal, and one null against a non-null is not.
		/// </summary>
		public static bool operator ==(CppType obj1, CppType obj2)
		{
			if (((object)obj1) == null && ((object)obj2) == null)
				return true;
			if (((object)obj1) == null || ((object)obj2) == null)
				return false;
			return obj1.typeHandle == obj2.typeHandle;
		}

		public static bool operator !=(CppType obj1, CppType obj2)
		{
			return !(obj1 == obj2);
		}

		/// <summary>
		/// Matches Equals by hashing the handle alone, so equal wrappers land in the same
		/// dictionary bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return typeHandle.GetHashCode();
		}

		/// <summary>
		/// The three string properties treat a null result from native code as failure and throw
		/// CppException.
		/// </summary>
		public string CppTypeName
		{
			get
			{
				string result = Type_GetCppTypeName(typeHandle);
				if (result == null)
					throw new CppException();
				return result;
			}
		}

		public string Name
        {
			get {
				string result = Type_GetName(typeHandle);
				if (result == null)
					throw new CppException();
				else return result;
			}
        }

	

		public string DllName
        {
			get
			{
				string result = Type_GetDLLName(typeHandle);
				if (result == null)
					throw new CppException();
				else return result;
			}
		}

	}

}
