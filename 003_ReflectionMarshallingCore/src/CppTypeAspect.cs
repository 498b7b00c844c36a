/*
 * Wraps a native type-aspect handle and reads its size, pointer flag and trivial destructibility
 * from Reflection.Marshalling.dll on each access.
 */
using System.Runtime.InteropServices;


namespace Reflection.Marshalling.Core
{
	public class CppTypeAspect
	{
		[DllImport("Reflection.Marshalling.dll", EntryPoint = "TypeAspect_GetSize")]
		static extern long TypeAspect_GetSize(long typeAspect);

		[DllImport("Reflection.Marshalling.dll", EntryPoint = "TypeAspect_IsTriviallyDestructible")]
		static extern bool TypeAspect_IsTriviallyDestructible(long typeAspect);


		[DllImport("Reflection.Marshalling.dll", EntryPoint = "TypeAspect_IsPointer")]
		static extern bool TypeAspect_IsPointer(long typeAspect);

		long typeAspect;

		public CppTypeAspect(long typeAspect)
		{
			this.typeAspect = typeAspect;
		}

		/// <summary>
		/// The native long is cast to int before the check, so -1 from native code stays -1 and
		/// raises CppException.
		/// </summary>
		public int Size
		{
			get {
				int result = (int) TypeAspect_GetSize(typeAspect);
				if (result == -1)
					throw new CppException();
				return result;
			}
		}

		public bool IsTriviallyDestructible
		{
			get {
				return TypeAspect_IsTriviallyDestructible(typeAspect);
			}
		}

		public bool IsPointer
		{
			get {
				return TypeAspect_IsPointer(typeAspect);
			}
		}

	}

}
