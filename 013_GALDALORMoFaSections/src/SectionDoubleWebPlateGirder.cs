/*
 * Gives managed code a Section-derived wrapper for a native double-web plate girder held by
 * handleSectionDoubleWebPlateGirder. On first use the static constructor resolves the native
 * SectionDoubleWebPlateGirder and Section types. It registers a handle factory, a handle getter, a
 * downcast from Section and an upcast to Section, and caches the destructor, two constructor
 * overloads and seven getter/setter pairs. The public constructors create the native object and
 * then upcast so the base handle points at the same object, while the protected one only adopts a
 * handle.
 */
using System;
using Reflection.Marshalling.Core;

#pragma warning disable 1591

namespace GALDALOR.MoFa.Sections
{
    public partial class SectionDoubleWebPlateGirder : Section
    {
        /// <summary>
        /// Native handle for the girder type itself; handleSection in the base is derived from it
        /// by the upcast converter.
        /// </summary>
        protected long handleSectionDoubleWebPlateGirder;
        static private CppInvokableMethod _destructorSectionDoubleWebPlateGirder;
        static private CppInvokableMethod _SectionDoubleWebPlateGirder0;
        /// <summary>
        /// Overload 1 takes the same six values plus filletRadiusInner; overload 0 stops at
        /// filletRadius.
        /// </summary>
        static private CppInvokableMethod _SectionDoubleWebPlateGirder1;
        static private CppInvokableMethod _Height0;
        static private CppInvokableMethod _Height1;
        static private CppInvokableMethod _FlangeWidth0;
        static private CppInvokableMethod _FlangeWidth1;
        static private CppInvokableMethod _WebThickness0;
        static private CppInvokableMethod _WebThickness1;
        static private CppInvokableMethod _WebSpacing0;
        static private CppInvokableMethod _WebSpacing1;
        static private CppInvokableMethod _FlangeThickness0;
        static private CppInvokableMethod _FlangeThickness1;
        static private CppInvokableMethod _FilletRadius0;
        static private CppInvokableMethod _FilletRadius1;
        static private CppInvokableMethod _FilletRadiusInner0;
        static private CppInvokableMethod _FilletRadiusInner1;

        static internal void EnsureRegistered()
        {
            // This function only exists to make sure the static constructor is run
        }

        static SectionDoubleWebPlateGirder()
        {
            CppClassHandler<SectionDoubleWebPlateGirder>.RegisterConstructorFromHandle((handle) => { return new SectionDoubleWebPlateGirder(new CppHandle(handle)); });
            CppClassHandler<SectionDoubleWebPlateGirder>.SetHandleGetter((value) => { return value.handleSectionDoubleWebPlateGirder; });
            // The strings passed here must match the native type names in the type library; these
            // lookups feed both the cast converters and every GetNamedMethod call below.
            CppType typeSectionDoubleWebPlateGirder = ModuleInitializer.typeLibrary.GetTypeFromName("SectionDoubleWebPlateGirder");
            CppType typeSection = ModuleInitializer.typeLibrary.GetTypeFromName("Section");
            // Two converters between girder and Section handles; the lambdas below capture them,
            // so they are created once and reused on every cast.
            CppInvokableMethod converterFromSectionToSectionDoubleWebPlateGirder = typeSection.CreateDownCastConversion(typeSectionDoubleWebPlateGirder);
            CppInvokableMethod converterFromSectionDoubleWebPlateGirderToSection = typeSectionDoubleWebPlateGirder.CreateUpCastConversion(typeSection);
            // Each downcast attempt from Section calls this. A zero result from the converter
            // means the native object is not a girder and null is returned. A nonzero handle is
            // first offered to TryDowncast with performUpcast false, and a new wrapper is built
            // around it only when that returns null.
            CppClassHandler<Section>.AddDowncasting((handle, performUpcast) => { long castHandle = converterFromSectionToSectionDoubleWebPlateGirder.Invoke(handle); if (castHandle != 0) { var value = CppClassHandler<SectionDoubleWebPlateGirder>.TryDowncast(castHandle, performUpcast:false); if (value == null) { value = new SectionDoubleWebPlateGirder(new CppHandle(castHandle)); } return value; } return null; });
            CppClassHandler<SectionDoubleWebPlateGirder>.SetUpcasting((value, handle) =>
            {
                // The girder handle is converted to a Section handle and stored in the base field
                // before the Section handler's own TryUpcast runs on it.
                value.handleSection = converterFromSectionDoubleWebPlateGirderToSection.Invoke(handle);
                CppClassHandler<Section>.TryUpcast(value, value.handleSection);
                return true;
            });
            // Each invokable is resolved by method name and overload index; the properties use
            // index 0 for setting and index 1 for getting.
            _destructorSectionDoubleWebPlateGirder = typeSectionDoubleWebPlateGirder.CreateDestructor();
            _SectionDoubleWebPlateGirder0 = typeSectionDoubleWebPlateGirder.GetNamedMethod("SectionDoubleWebPlateGirder", 0).CreateInvokableMethod();
            _SectionDoubleWebPlateGirder1 = typeSectionDoubleWebPlateGirder.GetNamedMethod("SectionDoubleWebPlateGirder", 1).CreateInvokableMethod();
            _Height0 = typeSectionDoubleWebPlateGirder.GetNamedMethod("Height", 0).CreateInvokableMethod();
            _Height1 = typeSectionDoubleWebPlateGirder.GetNamedMethod("Height", 1).CreateInvokableMethod();
            _FlangeWidth0 = typeSectionDoubleWebPlateGirder.GetNamedMethod("FlangeWidth", 0).CreateInvokableMethod();
            _FlangeWidth1 = typeSectionDoubleWebPlateGirder.GetNamedMethod("FlangeWidth", 1).CreateInvokableMethod();
            _WebThickness0 = typeSectionDoubleWebPlateGirder.GetNamedMethod("WebThickness", 0).CreateInvokableMethod();
            _WebThickness1 = typeSectionDoubleWebPlateGirder.GetNamedMethod("WebThickness", 1).CreateInvokableMethod();
            _WebSpacing0 = typeSectionDoubleWebPlateGirder.GetNamedMethod("WebSpacing", 0).CreateInvokableMethod();
            _WebSpacing1 = typeSectionDoubleWebPlateGirder.GetNamedMethod("WebSpacing", 1).CreateInvokableMethod();
            _FlangeThickness0 = typeSectionDoubleWebPlateGirder.GetNamedMethod("FlangeThickness", 0).CreateInvokableMethod();
            _FlangeThickness1 = typeSectionDoubleWebPlateGirder.GetNamedMethod("FlangeThickness", 1).CreateInvokableMethod();
            _FilletRadius0 = typeSectionDoubleWebPlateGirder.GetNamedMethod("FilletRadius", 0).CreateInvokableMethod();
            _FilletRadius1 = typeSectionDoubleWebPlateGirder.GetNamedMethod("FilletRadius", 1).CreateInvokableMethod();
            _FilletRadiusInner0 = typeSectionDoubleWebPlateGirder.GetNamedMethod("FilletRadiusInner", 0).CreateInvokableMethod();
            _FilletRadiusInner1 = typeSectionDoubleWebPlateGirder.GetNamedMethod("FilletRadiusInner", 1).CreateInvokableMethod();
        }
    }

    public partial class SectionDoubleWebPlateGirder : Section
    {
        /// <summary>
        /// Adopts a native handle that already exists; the base receives a zero handle and no
        /// upcast is made.
        /// </summary>
        protected SectionDoubleWebPlateGirder(CppHandle handle)
            : base(new CppHandle(0))
        {
            this.handleSectionDoubleWebPlateGirder = handle.handle;
        }

        public SectionDoubleWebPlateGirder(Double height, Double flangeWidth, Double webThickness, Double webSpacing, Double flangeThickness, Double filletRadius)
            : base(new CppHandle(0))
        {
            // All six dimensions are passed as raw bit patterns in the order of the native
            // overload, e.g. 2.0 arrives as 0x4000000000000000.
            this.handleSectionDoubleWebPlateGirder = _SectionDoubleWebPlateGirder0.Invoke(BitConverter.DoubleToInt64Bits(height), BitConverter.DoubleToInt64Bits(flangeWidth), BitConverter.DoubleToInt64Bits(webThickness), BitConverter.DoubleToInt64Bits(webSpacing), BitConverter.DoubleToInt64Bits(flangeThickness), BitConverter.DoubleToInt64Bits(filletRadius));
            CppClassHandler<SectionDoubleWebPlateGirder>.TryUpcast(this, handleSectionDoubleWebPlateGirder);
        }

        /// <summary>
        /// Adds filletRadiusInner as a seventh argument and calls native overload 1 instead of 0.
        /// </summary>
        public SectionDoubleWebPlateGirder(Double height, Double flangeWidth, Double webThickness, Double webSpacing, Double flangeThickness, Double filletRadius, Double filletRadiusInner)
            : base(new CppHandle(0))
        {
            this.handleSectionDoubleWebPlateGirder = _SectionDoubleWebPlateGirder1.Invoke(BitConverter.DoubleToInt64Bits(height), BitConverter.DoubleToInt64Bits(flangeWidth), BitConverter.DoubleToInt64Bits(webThickness), BitConverter.DoubleToInt64Bits(webSpacing), BitConverter.DoubleToInt64Bits(flangeThickness), BitConverter.DoubleToInt64Bits(filletRadius), BitConverter.DoubleToInt64Bits(filletRadiusInner));
            // This upcast gives the Section part of the wrapper the handle of this native object,
            // through the upcasting delegate stored in the static constructor.
            CppClassHandler<SectionDoubleWebPlateGirder>.TryUpcast(this, handleSectionDoubleWebPlateGirder);
        }
    }

    public partial class SectionDoubleWebPlateGirder : Section
    {
        public Double Height
        {
            // Reads through overload 1 and turns the returned 64 bits back into a double with
            // Int64BitsToDouble; the setter writes through overload 0 with the opposite encoding.
            get { return BitConverter.Int64BitsToDouble(_Height1.Invoke(handleSectionDoubleWebPlateGirder)); }
            set { _Height0.Invoke(handleSectionDoubleWebPlateGirder, BitConverter.DoubleToInt64Bits(value)); }
        }

        public Double FlangeWidth
        {
            get { return BitConverter.Int64BitsToDouble(_FlangeWidth1.Invoke(handleSectionDoubleWebPlateGirder)); }
            set { _FlangeWidth0.Invoke(handleSectionDoubleWebPlateGirder, BitConverter.DoubleToInt64Bits(value)); }
        }

        public Double WebThickness
        {
            get { return BitConverter.Int64BitsToDouble(_WebThickness1.Invoke(handleSectionDoubleWebPlateGirder)); }
            set { _WebThickness0.Invoke(handleSectionDoubleWebPlateGirder, BitConverter.DoubleToInt64Bits(value)); }
        }

        public Double WebSpacing
        {
            get { return BitConverter.Int64BitsToDouble(_WebSpacing1.Invoke(handleSectionDoubleWebPlateGirder)); }
            set { _WebSpacing0.Invoke(handleSectionDoubleWebPlateGirder, BitConverter.DoubleToInt64Bits(value)); }
        }

        public Double FlangeThickness
        {
            get { return BitConverter.Int64BitsToDouble(_FlangeThickness1.Invoke(handleSectionDoubleWebPlateGirder)); }
            set { _FlangeThickness0.Invoke(handleSectionDoubleWebPlateGirder, BitConverter.DoubleToInt64Bits(value)); }
        }

        public Double FilletRadius
        {
            get { return BitConverter.Int64BitsToDouble(_FilletRadius1.Invoke(handleSectionDoubleWebPlateGirder)); }
            set { _FilletRadius0.Invoke(handleSectionDoubleWebPlateGirder, BitConverter.DoubleToInt64Bits(value)); }
        }

        /// <summary>
        /// Can be set on its own even when the six-argument constructor, which takes no inner
        /// fillet radius, was used.
        /// </summary>
        public Double FilletRadiusInner
        {
            get { return BitConverter.Int64BitsToDouble(_FilletRadiusInner1.Invoke(handleSectionDoubleWebPlateGirder)); }
            set { _FilletRadiusInner0.Invoke(handleSectionDoubleWebPlateGirder, BitConverter.DoubleToInt64Bits(value)); }
        }
    }

    public partial class SectionDoubleWebPlateGirder : Section
    {
        #region Functions implemented for the ICustomMarshalled interface

        public override void Dispose()
        {
            // The girder destructor is called with the girder handle before base.Dispose, so the
            // derived native object is destroyed before the Section part.
            _destructorSectionDoubleWebPlateGirder.Invoke(handleSectionDoubleWebPlateGirder);
            base.Dispose();
        }

        #endregion
    }
}
#pragma warning restore 1591
