/*
 * Tests the Reflection.Marshalling.Core wrappers around the native plugin Sections.Plugin.dll.
 * Types are looked up by name. Their constructors, property accessors, casts and destructors are
 * called through invokable methods whose arguments and results all travel as long values: object
 * handles as they are, doubles as their raw bit patterns. Native failures are expected as
 * CppException, except a missing named method. The later tests cover native strings, callback
 * objects whose native calls reach managed delegates through GCHandles, and the static wrapper and
 * handle-getter lists of CppInterfaceHandler.
 */
namespace SesamWindManager.Tests.ReflectionMarshalling
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using Reflection.Marshalling.Core;
	using Xunit;

	public class ReflectionMarshallingTests
	{
		/// <summary>
		/// Reinterprets the double's 64 IEEE 754 bits as a long without converting the value, so
		/// BitConverter.Int64BitsToDouble recovers it exactly from a result.
		/// </summary>
		private static long Bits(double value)
		{
			return BitConverter.DoubleToInt64Bits(value);
		}

		/// <summary>
		/// Each test that needs the plugin gets its own library and disposes of it itself.
		/// </summary>
		private static CppTypeLibrary Library()
		{
			var library = new CppTypeLibrary();
			library.InitializePlugin("Sections.Plugin.dll");
			return library;
		}

		[Fact]
		public void PluginTypesAreConstructedReadCastAndDestroyedThroughInvokableMethods()
		{
			var library = Library();
			CppType section = library.GetTypeFromName("Section");
			CppType pipe = library.GetTypeFromName("SectionPipe");
			Assert.Equal(section, pipe.BaseType);

			// The constructor takes outer diameter 2.5 and thickness 0.04. It returns the object
			// handle that every later instance call takes as its first argument.
			long handle = pipe.GetNamedMethod("SectionPipe", 0).CreateInvokableMethod().Invoke(Bits(2.5), Bits(0.04));
			// The number picks among methods of one name: for OuterDiameter, 1 is the getter and 0
			// the setter used on the next line.
			CppMethod getter = pipe.GetNamedMethod("OuterDiameter", 1);
			Assert.Equal(CppMethod.MethodTypeEnum.PropertyGet, getter.MethodType);
			pipe.GetNamedMethod("OuterDiameter", 0).CreateInvokableMethod().Invoke(handle, Bits(3.0));
			Assert.Equal(3.0, BitConverter.Int64BitsToDouble(getter.CreateInvokableMethod().Invoke(handle)));
			Assert.Equal(0.04, BitConverter.Int64BitsToDouble(pipe.GetNamedMethod("Thickness", 1).CreateInvokableMethod().Invoke(handle)));

			// The upcast gives a handle typed as Section; reading ShearFactorY through it gives
			// 1.0 for this pipe.
			long sectionHandle = pipe.CreateUpCastConversion(section).Invoke(handle);
			Assert.Equal(1.0, BitConverter.Int64BitsToDouble(section.GetNamedMethod("ShearFactorY", 1).CreateInvokableMethod().Invoke(sectionHandle)));
			// Downcasting to SectionBar, which the object is not, gives handle 0 rather than
			// throwing. Downcasting to SectionPipe gives a handle that reads the outer diameter
			// 3.0 set above.
			Assert.Equal(0, section.CreateDownCastConversion(library.GetTypeFromName("SectionBar")).Invoke(sectionHandle));
			long pipeAgain = section.CreateDownCastConversion(pipe).Invoke(sectionHandle);
			Assert.Equal(3.0, BitConverter.Int64BitsToDouble(getter.CreateInvokableMethod().Invoke(pipeAgain)));

			// Each handle is released through the destructor of the type it was obtained as.
			CppInvokableMethod destructor = pipe.CreateDestructor();
			destructor.Invoke(handle);
			destructor.Invoke(pipeAgain);
			section.CreateDestructor().Invoke(sectionHandle);
			// A destroyed handle is no longer accepted.
			Assert.Throws<CppException>(() => getter.CreateInvokableMethod().Invoke(handle));
			library.Dispose();
		}

		[Fact]
		public void NativeFailuresBecomeCppExceptionsWithTheNativeMessage()
		{
			var library = Library();
			// TryInitializePlugin reports a missing plugin as false, while InitializePlugin throws
			// with the file name in the message.
			Assert.False(library.TryInitializePlugin("Missing.Plugin.dll"));
			Assert.Contains("Missing.Plugin.dll", Assert.Throws<CppException>(() => library.InitializePlugin("Missing.Plugin.dll")).Message);
			Assert.Contains("NoSuchSection", Assert.Throws<CppException>(() => library.GetTypeFromName("NoSuchSection")).Message);

			CppType pipe = library.GetTypeFromName("SectionPipe");
			// Assert.Throws needs the exact type, so a missing method index is expected as a plain
			// Exception, not a CppException.
			Assert.Contains("not found", Assert.Throws<Exception>(() => pipe.GetNamedMethod("OuterDiameter", 2)).Message);
			Assert.Throws<CppException>(() => pipe.CreateUpCastConversion(library.GetTypeFromName("SectionBar")));
			// Arguments are counted against the native arity.
			Assert.Throws<CppException>(() => pipe.GetNamedMethod("SectionPipe", 0).CreateInvokableMethod().Invoke(Bits(1.0)));
			library.Dispose();
			// Disposing a library twice is expected to throw.
			Assert.Throws<CppException>(() => library.Dispose());
		}

		[Fact]
		public void CppStringReadsAndFreesNativeText()
		{
			long handle = CppString.HandleFromString("Sections.Plugin");
			Assert.Equal("Sections.Plugin", CppString.StringFromHandle(handle, true));
			// Handle 0 reads as an empty string.
			Assert.Equal("", CppString.StringFromHandle(0, true));
		}

		private class Visitor
		{
			public List<long> Visited = new List<long>();
		}

		[Fact]
		public void FunctionTableCallsManagedDelegatesAndReleasesTheManagedHandle()
		{
			var library = Library();
			CppType visitorType = library.GetTypeFromName("SectionVisitor");
			Assert.True(visitorType.IsInterfaceCallback);
			var table = new CppFunctionTable(visitorType);
			Assert.Equal(1, table.InterfaceMethodCount);
			// Visit takes the callback instance and a section, so only the two-argument Delegate2
			// is accepted for method 0.
			Assert.Throws<CppException>(() => table.RegisterCallbackMethod(visitorType, 0, new CppFunctionTable.Delegate1(a => 0)));
			CppFunctionTable.Delegate2 visit = (instance, section) =>
			{
				// The instance argument is the gcHandle value given to ConstructCallbackObject,
				// which leads back to the Visitor. The returned count becomes the result of
				// Invoke: 1, then 2.
				var visitor = (Visitor)CppFunctionTable.GetGCHandle(instance).Target;
				visitor.Visited.Add(section);
				return visitor.Visited.Count;
			};
			table.RegisterCallbackMethod(visitorType, 0, visit);
			var deleted = new List<long>();
			CppFunctionTable.Deleter deleter = handle => { deleted.Add(handle); GCHandle.FromIntPtr((IntPtr)handle).Free(); };

			var target = new Visitor();
			// The GCHandle keeps target alive while native code holds only its integer value; the
			// deleter frees it.
			long gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(target)).ToInt64();
			long callback = table.ConstructCallbackObject(gcHandle, deleter);
			CppType pipe = library.GetTypeFromName("SectionPipe");
			long section = pipe.GetNamedMethod("SectionPipe", 0).CreateInvokableMethod().Invoke(Bits(1.0), Bits(0.01));
			CppInvokableMethod invokeVisit = visitorType.GetNamedMethod("Visit", 0).CreateInvokableMethod();
			Assert.Equal(1, invokeVisit.Invoke(callback, section));
			Assert.Equal(2, invokeVisit.Invoke(callback, section));
			Assert.Equal(new[] { section, section }, target.Visited);

			table.Dispose();
			visitorType.CreateDestructor().Invoke(callback);
			// The deleter runs once, with the original gcHandle, when the callback object is
			// destroyed, even though the table was disposed first.
			Assert.Equal(new[] { gcHandle }, deleted);
			pipe.CreateDestructor().Invoke(section);
			// Keeps both delegates reachable until here, so they are not collected while native
			// code may still call them.
			GC.KeepAlive(visit);
			GC.KeepAlive(deleter);
			library.Dispose();
		}

		public interface IShape
		{
		}

		private class Shape : IShape
		{
			public long Handle;
		}

		private class Wrapped : IShape
		{
			public IShape Inner;
		}

		[Fact]
		public void InterfaceHandlerTakesTheFirstWrapperAndHandleThatAnswer()
		{
			// The wrapper and handle-getter lists are static per interface type and persist for
			// the rest of the process; with none registered, wrapping throws.
			Assert.Throws<Exception>(() => CppInterfaceHandler<IShape>.WrapInterface(new Shape()));
			// Wrappers are tried in order, and the first non-null answer wins. The first passes a
			// Wrapped through unchanged; the second wraps anything else.
			CppInterfaceHandler<IShape>.AddInterfaceWrapper(shape => shape is Wrapped ? shape : null);
			CppInterfaceHandler<IShape>.AddInterfaceWrapper(shape => new Wrapped { Inner = shape });
			var plain = new Shape { Handle = 42 };
			var wrapped = new Wrapped { Inner = plain };
			Assert.Same(wrapped, CppInterfaceHandler<IShape>.WrapInterface(wrapped));
			Assert.Same(plain, ((Wrapped)CppInterfaceHandler<IShape>.WrapInterface(plain)).Inner);

			// Handle getters are also tried in order, and 0 counts as no answer. A plain Shape
			// gets 42 from the second getter, a Wrapped gets 7 from the first, and a Shape with
			// handle 0 gets 0 from both.
			CppInterfaceHandler<IShape>.AddHandleGetter(shape => (shape as Wrapped) == null ? 0 : 7);
			CppInterfaceHandler<IShape>.AddHandleGetter(shape => (shape as Shape)?.Handle ?? 0);
			Assert.Equal(42, CppInterfaceHandler<IShape>.GetHandle(plain));
			Assert.Equal(7, CppInterfaceHandler<IShape>.GetHandle(wrapped));
			Assert.Equal(0, CppInterfaceHandler<IShape>.GetHandle(new Shape()));
		}
	}
}
