/*
 * Wraps a native cone section as a managed Section, in the same pattern as the other section
 * wrappers. A static constructor resolves the native types by name, registers handle wrapping and
 * the Section casts, and caches the destructor, a two-argument constructor and getter/setter pairs
 * for OverrideThickness and DynamicThicknessParameter. Instances forward every property access to
 * the native object through handleSectionCone.
 */
using System;
using Reflection.Marshalling.Core;

#pragma warning disable 1591

namespace GALDALOR.MoFa.Sections
{
    public partial class SectionCone : Section
    {
        /// <summary>
        /// Handle of the cone-typed native object, distinct from the handleSection kept by the
        /// base.
        /// </summary>
        protected long handleSectionCone;
        static private CppInvokableMethod _destructorSectionCone;
        static private CppInvokableMethod _SectionCone0;
        /// <summary>
        /// Suffix 0 sets (handle plus value), suffix 1 gets (handle only).
        /// </summary>
        static private CppInvokableMethod _OverrideThickness0;
        static private CppInvokableMethod _OverrideThickness1;
        static private CppInvokableMethod _DynamicThicknessParameter0;
        static private CppInvokableMethod _DynamicThicknessParameter1;

        /// <summary>
        /// Touching this static method triggers the static constructor, which must have run before
        /// any Section handle can be downcast to SectionCone.
        /// </summary>
        static internal void EnsureRegistered()
        {
            // This function only exists to make sure the static constructor is run
        }

        static SectionCone()
        {
            CppClassHandler<SectionCone>.RegisterConstructorFromHandle((handle) => { return new SectionCone(new CppHandle(handle)); });
            CppClassHandler<SectionCone>.SetHandleGetter((value) => { return value.handleSectionCone; });
            CppType typeSectionCone = ModuleInitializer.typeLibrary.GetTypeFromName("SectionCone");
            CppType typeSection = ModuleInitializer.typeLibrary.GetTypeFromName("Section");
            CppInvokableMethod converterFromSectionToSectionCone = typeSection.CreateDownCastConversion(typeSectionCone);
            CppInvokableMethod converterFromSectionConeToSection = typeSectionCone.CreateUpCastConversion(typeSection);
            // A zero from the native converter means the Section is not a cone and yields null; a
            // nonzero handle reuses an existing wrapper when TryDowncast finds one, and otherwise
            // gets a fresh SectionCone.
            CppClassHandler<Section>.AddDowncasting((handle, performUpcast) => { long castHandle = converterFromSectionToSectionCone.Invoke(handle); if (castHandle != 0) { var value = CppClassHandler<SectionCone>.TryDowncast(castHandle, performUpcast:false); if (value == null) { value = new SectionCone(new CppHandle(castHandle)); } return value; } return null; });
            CppClassHandler<SectionCone>.SetUpcasting((value, handle) =>
            {
                // Sets the base handle from the cone handle through the upcast converter, then
                // passes that Section handle on to the Section handler's TryUpcast.
                value.handleSection = converterFromSectionConeToSection.Invoke(handle);
                CppClassHandler<Section>.TryUpcast(value, value.handleSection);
                return true;
            });
            _destructorSectionCone = typeSectionCone.CreateDestructor();
            _SectionCone0 = typeSectionCone.GetNamedMethod("SectionCone", 0).CreateInvokableMethod();
            _OverrideThickness0 = typeSectionCone.GetNamedMethod("OverrideThickness", 0).CreateInvokableMethod();
            _OverrideThickness1 = typeSectionCone.GetNamedMethod("OverrideThickness", 1).CreateInvokableMethod();
            _DynamicThicknessParameter0 = typeSectionCone.GetNamedMethod("DynamicThicknessParameter", 0).CreateInvokableMethod();
            _DynamicThicknessParameter1 = typeSectionCone.GetNamedMethod("DynamicThicknessParameter", 1).CreateInvokableMethod();
        }
    }

    public partial class SectionCone : Section
    {
        /// <summary>
        /// Used by the handle factory and by downcasting; it takes over a handle that already
        /// exists.
        /// </summary>
        protected SectionCone(CppHandle handle)
            : base(new CppHandle(0))
        {
            this.handleSectionCone = handle.handle;
        }

        public SectionCone(Double overrideThickness, Double dynamicThicknessParameter)
            : base(new CppHandle(0))
        {
            // Both thickness values cross as 64-bit bit patterns; DoubleToInt64Bits(0.5) is
            // 0x3FE0000000000000.
            this.handleSectionCone = _SectionCone0.Invoke(BitConverter.DoubleToInt64Bits(overrideThickness), BitConverter.DoubleToInt64Bits(dynamicThicknessParameter));
            CppClassHandler<SectionCone>.TryUpcast(this, handleSectionCone);
        }
    }

    public partial class SectionCone : Section
    {
        public Double OverrideThickness
        {
            // The getter uses overload 1 and reinterprets its 64-bit result as a double.
            get { return BitConverter.Int64BitsToDouble(_OverrideThickness1.Invoke(handleSectionCone)); }
            set { _OverrideThickness0.Invoke(handleSectionCone, BitConverter.DoubleToInt64Bits(value)); }
        }

        public Double DynamicThicknessParameter
        {
            get { return BitConverter.Int64BitsToDouble(_DynamicThicknessParameter1.Invoke(handleSectionCone)); }
            set { _DynamicThicknessParameter0.Invoke(handleSectionCone, BitConverter.DoubleToInt64Bits(value)); }
        }
    }

    public partial class SectionCone : Section
    {
        #region Functions implemented for the ICustomMarshalled interface

        public override void Dispose()
        {
            // Destroys the native cone through its own handle first, then lets Section dispose its
            // part.
            _destructorSectionCone.Invoke(handleSectionCone);
            base.Dispose();
        }

        #endregion
    }
}
#pragma warning restore 1591
