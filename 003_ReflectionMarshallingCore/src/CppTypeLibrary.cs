/*
 * Creates and owns one native type library and hands out CppType wrappers for its entries, looked
 * up by index, by name or by C++ type name. The constructor creates the native library and Dispose
 * destroys it. Every CppType it returns keeps a reference to this object and passes its handle on
 * later queries. Plugins are loaded into the library through InitializePlugin or
 * TryInitializePlugin.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System;


namespace Reflection.Marshalling.Core
{
	public class CppTypeLibrary : IDisposable
	{

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "TypeLibrary_Create")]
		static extern long TypeLibrary_Create();

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "TypeLibrary_Destroy")]
		static extern bool TypeLibrary_Destroy(long typeLibraryHandle);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "TypeLibrary_GetTypeCount")]
		static extern long TypeLibrary_GetTypeCount(long typeLibraryHandle);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "TypeLibrary_GetTypeFromCppTypeName")]
		static extern long TypeLibrary_GetTypeFromCppTypeName(long typeLibraryHandle, string cppTypeName);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "TypeLibrary_GetTypeFromName")]
		static extern long TypeLibrary_GetTypeFromName(long typeLibraryHandle, string name);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "TypeLibrary_GetType")]
		static extern long TypeLibrary_GetType(long typeLibraryHandle, long index);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "Typelibrary_InitializePlugin")]
		static extern bool Typelibrary_InitializePlugin(long typeLibraryHandle, string pluginName);

		long typeLibraryHandle;

		/// <summary>
		/// A 0 handle from native creation is reported as NullReferenceException, so a constructed
		/// instance holds a nonzero handle.
		/// </summary>
		public CppTypeLibrary()
		{
			typeLibraryHandle = TypeLibrary_Create();
			if (typeLibraryHandle == 0)
				throw new NullReferenceException("Unable to construct C++ type library");
		}

		/// <summary>
		/// Destroys the native library; a false result raises CppException. Wrappers handed out
		/// earlier still hold this object and its handle afterwards.
		/// </summary>
		public void Dispose() {
			if (!TypeLibrary_Destroy(typeLibraryHandle))
				throw new CppException();
		}

		internal long GetTypeLibraryHandle()
		{
			return typeLibraryHandle;
		}

		/// <summary>
		/// The three lookups treat only -1 as failure; every other result is wrapped as a CppType
		/// bound to this library.
		/// </summary>
		public CppType GetTypeFromCppTypeName(string cppTypeName)
		{
			long result = TypeLibrary_GetTypeFromCppTypeName(typeLibraryHandle, cppTypeName);
			if (result == -1)
				throw new CppException();
			return new CppType(result, this);
		}

		public CppType GetTypeFromName(string name)
		{
			long result = TypeLibrary_GetTypeFromName(typeLibraryHandle, name);
			if (result == -1)
				throw new CppException();
			return new CppType(result, this);
		}

		public CppType GetTypeAtIndex(long index)
		{
			long result = TypeLibrary_GetType(typeLibraryHandle, index);
			if (result == -1)
				throw new CppException();
			return new CppType(result, this);
		}

		public long TypeCount
		{
			get {
				long result = TypeLibrary_GetTypeCount(typeLibraryHandle);
				if (result == (long)-1)
					throw new CppException();
				return result;
			}
		}

		/// <summary>
		/// Lazy; TypeCount is re-read before each step, and types are fetched by index starting
		/// from 0.
		/// </summary>
		public IEnumerable<CppType> Types
		{
			get {
				for (int i = 0; i < TypeCount; i++)
					yield return GetTypeAtIndex(i);
			}
		}


		/// <summary>
		/// Returns the native success flag without throwing; InitializePlugin turns false into
		/// CppException.
		/// </summary>
		public bool TryInitializePlugin(string pluginName)
		{
			return Typelibrary_InitializePlugin(typeLibraryHandle, pluginName);
		}

		public void InitializePlugin(string pluginName)
		{
			if (!TryInitializePlugin(pluginName))
				throw new CppException();
		}

	}

}
