/*
 * Wraps a native channel section, reached through the long handle handleSectionChannel, as a
 * managed Section. The static constructor runs once. It resolves the native SectionChannel and
 * Section types by name, tells CppClassHandler how to wrap, read and cast handles, and caches
 * every native method it needs. Constructors create or adopt the native object, each property
 * forwards its read or write to a cached invokable, and Dispose pairs the native destructor with
 * the base Dispose.
 */
using System;
using Reflection.Marshalling.Core;

#pragma warning disable 1591

namespace GALDALOR.MoFa.Sections
{
    public partial class SectionChannel : Section
    {
        /// <summary>
        /// Handle of the channel-typed native object; the Section base holds a separate handle
        /// obtained through the upcast converter.
        /// </summary>
        protected long handleSectionChannel;
        static private CppInvokableMethod _destructorSectionChannel;
        /// <summary>
        /// Overload 0 takes five arguments with no fillet radius; overload 1 adds the fillet
        /// radius.
        /// </summary>
        static private CppInvokableMethod _SectionChannel0;
        static private CppInvokableMethod _SectionChannel1;
        /// <summary>
        /// In each property pair, suffix 0 is the setter, called with the handle and the new value,
        /// and suffix 1 is the getter, called with the handle alone.
        /// </summary>
        static private CppInvokableMethod _Height0;
        static private CppInvokableMethod _Height1;
        static private CppInvokableMethod _FlangeWidth0;
        static private CppInvokableMethod _FlangeWidth1;
        static private CppInvokableMethod _WebThickness0;
        static private CppInvokableMethod _WebThickness1;
        static private CppInvokableMethod _FlangeThickness0;
        static private CppInvokableMethod _FlangeThickness1;
        static private CppInvokableMethod _WebOrientation0;
        static private CppInvokableMethod _WebOrientation1;
        static private CppInvokableMethod _FilletRadius0;
        static private CppInvokableMethod _FilletRadius1;

        /// <summary>
        /// Calling any static member makes the runtime run the static constructor first, so calling
        /// this empty method is enough to put the registrations below in place, for example before
        /// a Section handle is downcast.
        /// </summary>
        static internal void EnsureRegistered()
        {
            // This function only exists to make sure the static constructor is run
        }

        static SectionChannel()
        {
            // Wraps an existing native handle through the protected constructor, without creating
            // a new native object.
            CppClassHandler<SectionChannel>.RegisterConstructorFromHandle((handle) => { return new SectionChannel(new CppHandle(handle)); });
            CppClassHandler<SectionChannel>.SetHandleGetter((value) => { return value.handleSectionChannel; });
            CppType typeSectionChannel = ModuleInitializer.typeLibrary.GetTypeFromName("SectionChannel");
            CppType typeSection = ModuleInitializer.typeLibrary.GetTypeFromName("Section");
            CppInvokableMethod converterFromSectionToSectionChannel = typeSection.CreateDownCastConversion(typeSectionChannel);
            CppInvokableMethod converterFromSectionChannelToSection = typeSectionChannel.CreateUpCastConversion(typeSection);
            // Registered on the Section handler. The native converter returns 0 when the object is
            // not a channel, and the lambda then gives null. Otherwise it looks up an existing
            // wrapper for the cast handle with performUpcast false, and wraps the handle in a new
            // SectionChannel only when none is found.
            CppClassHandler<Section>.AddDowncasting((handle, performUpcast) => { long castHandle = converterFromSectionToSectionChannel.Invoke(handle); if (castHandle != 0) { var value = CppClassHandler<SectionChannel>.TryDowncast(castHandle, performUpcast:false); if (value == null) { value = new SectionChannel(new CppHandle(castHandle)); } return value; } return null; });
            CppClassHandler<SectionChannel>.SetUpcasting((value, handle) =>
            {
                value.handleSection = converterFromSectionChannelToSection.Invoke(handle);
                CppClassHandler<Section>.TryUpcast(value, value.handleSection);
                return true;
            });
            _destructorSectionChannel = typeSectionChannel.CreateDestructor();
            _SectionChannel0 = typeSectionChannel.GetNamedMethod("SectionChannel", 0).CreateInvokableMethod();
            _SectionChannel1 = typeSectionChannel.GetNamedMethod("SectionChannel", 1).CreateInvokableMethod();
            _Height0 = typeSectionChannel.GetNamedMethod("Height", 0).CreateInvokableMethod();
            _Height1 = typeSectionChannel.GetNamedMethod("Height", 1).CreateInvokableMethod();
            _FlangeWidth0 = typeSectionChannel.GetNamedMethod("FlangeWidth", 0).CreateInvokableMethod();
            _FlangeWidth1 = typeSectionChannel.GetNamedMethod("FlangeWidth", 1).CreateInvokableMethod();
            _WebThickness0 = typeSectionChannel.GetNamedMethod("WebThickness", 0).CreateInvokableMethod();
            _WebThickness1 = typeSectionChannel.GetNamedMethod("WebThickness", 1).CreateInvokableMethod();
            _FlangeThickness0 = typeSectionChannel.GetNamedMethod("FlangeThickness", 0).CreateInvokableMethod();
            _FlangeThickness1 = typeSectionChannel.GetNamedMethod("FlangeThickness", 1).CreateInvokableMethod();
            _WebOrientation0 = typeSectionChannel.GetNamedMethod("WebOrientation", 0).CreateInvokableMethod();
            _WebOrientation1 = typeSectionChannel.GetNamedMethod("WebOrientation", 1).CreateInvokableMethod();
            _FilletRadius0 = typeSectionChannel.GetNamedMethod("FilletRadius", 0).CreateInvokableMethod();
            _FilletRadius1 = typeSectionChannel.GetNamedMethod("FilletRadius", 1).CreateInvokableMethod();
        }
    }

    public partial class SectionChannel : Section
    {
        /// <summary>
        /// Adopts an existing handle, as the registered factory and the downcast path do; the base
        /// is built from a zero handle and no upcast runs here.
        /// </summary>
        protected SectionChannel(CppHandle handle)
            : base(new CppHandle(0))
        {
            this.handleSectionChannel = handle.handle;
        }

        public SectionChannel(Double height, Double flangeWidth, Double webThickness, Double flangeThickness, WebOrientation webOrientation)
            : base(new CppHandle(0))
        {
            // Each double travels as its raw IEEE 754 bit pattern, e.g. 1.0 as 0x3FF0000000000000,
            // and the enum as its numeric value; the argument order must match the native
            // overload.
            this.handleSectionChannel = _SectionChannel0.Invoke(BitConverter.DoubleToInt64Bits(height), BitConverter.DoubleToInt64Bits(flangeWidth), BitConverter.DoubleToInt64Bits(webThickness), BitConverter.DoubleToInt64Bits(flangeThickness), (long)webOrientation);
            // Runs the upcasting registered above, which stores the matching Section handle in
            // handleSection so that base-class calls reach the same native object.
            CppClassHandler<SectionChannel>.TryUpcast(this, handleSectionChannel);
        }

        public SectionChannel(Double height, Double flangeWidth, Double webThickness, Double flangeThickness, Double filletRadius, WebOrientation webOrientation)
            : base(new CppHandle(0))
        {
            this.handleSectionChannel = _SectionChannel1.Invoke(BitConverter.DoubleToInt64Bits(height), BitConverter.DoubleToInt64Bits(flangeWidth), BitConverter.DoubleToInt64Bits(webThickness), BitConverter.DoubleToInt64Bits(flangeThickness), BitConverter.DoubleToInt64Bits(filletRadius), (long)webOrientation);
            CppClassHandler<SectionChannel>.TryUpcast(this, handleSectionChannel);
        }
    }

    public partial class SectionChannel : Section
    {
        public Double Height
        {
            // Int64BitsToDouble reinterprets the returned bits rather than converting the number,
            // undoing the encoding used by the setter.
            get { return BitConverter.Int64BitsToDouble(_Height1.Invoke(handleSectionChannel)); }
            set { _Height0.Invoke(handleSectionChannel, BitConverter.DoubleToInt64Bits(value)); }
        }

        public Double FlangeWidth
        {
            get { return BitConverter.Int64BitsToDouble(_FlangeWidth1.Invoke(handleSectionChannel)); }
            set { _FlangeWidth0.Invoke(handleSectionChannel, BitConverter.DoubleToInt64Bits(value)); }
        }

        public Double WebThickness
        {
            get { return BitConverter.Int64BitsToDouble(_WebThickness1.Invoke(handleSectionChannel)); }
            set { _WebThickness0.Invoke(handleSectionChannel, BitConverter.DoubleToInt64Bits(value)); }
        }

        public Double FlangeThickness
        {
            get { return BitConverter.Int64BitsToDouble(_FlangeThickness1.Invoke(handleSectionChannel)); }
            set { _FlangeThickness0.Invoke(handleSectionChannel, BitConverter.DoubleToInt64Bits(value)); }
        }

        public WebOrientation WebOrientation
        {
            // The long from the native getter is cast to WebOrientation without a range check, so
            // a value the enum does not name comes through as is.
            get { return (WebOrientation)_WebOrientation1.Invoke(handleSectionChannel); }
            set { _WebOrientation0.Invoke(handleSectionChannel, (long)value); }
        }

        public Double FilletRadius
        {
            get { return BitConverter.Int64BitsToDouble(_FilletRadius1.Invoke(handleSectionChannel)); }
            set { _FilletRadius0.Invoke(handleSectionChannel, BitConverter.DoubleToInt64Bits(value)); }
        }
    }

    public partial class SectionChannel : Section
    {
        #region Functions implemented for the ICustomMarshalled interface

        public override void Dispose()
        {
            // The channel destructor runs on the channel handle before base.Dispose, so the
            // derived native part is destroyed first.
            _destructorSectionChannel.Invoke(handleSectionChannel);
            base.Dispose();
        }

        #endregion
    }
}
#pragma warning restore 1591
