/*
 * Wraps a native Section object held by a long handle and forwards every property read or write,
 * and the Taper call, to native methods bound once in the static constructor. Doubles cross the
 * boundary as their 64-bit bit patterns and enums as longs. Section-typed values go through
 * CppClassHandler, which this constructor teaches how to wrap a bare handle and read one back.
 * Subclasses register their downcast and upcast hooks on that same handler.
 */
#pragma warning disable CS0108

using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Reflection.Marshalling.Core;

namespace GALDALOR.MoFa.Sections
{
    public class Section: IDisposable
    {
        /// <summary>
        /// Native pointer to this object's Section part. Subclasses pass 0 to the base constructor
        /// and fill it through their upcast hook, and every member here, Dispose included, hands it
        /// to native code.
        /// </summary>
        protected long handleSection;


        [ModuleInitializer]
        internal static void EnsureRegistered()
        {
        }

        static Section()
        {
            // Lets CppClassHandler<Section> wrap a raw handle that native code returns, as with
            // the Taper result, and read handleSection back when a Section is passed as an
            // argument.
            CppClassHandler<Section>.RegisterConstructorFromHandle((long handle) => new Section(new CppHandle(handle)));
            CppClassHandler<Section>.SetHandleGetter((Section value) => value.handleSection);

            var cppClass = ModuleInitializer.typeLibrary.GetTypeFromName("Section");
            _destructorSection = cppClass.CreateDestructor();
            // The second argument picks an overload of the named native method. In this class,
            // index 1 is the getter that takes only the handle and index 0 is the setter that also
            // takes the value.
            _Taper0 = cppClass.GetNamedMethod("Taper", 0L).CreateInvokableMethod();
            _ShearFactorY0 = cppClass.GetNamedMethod("ShearFactorY", 0L).CreateInvokableMethod();
            _ShearFactorY1 = cppClass.GetNamedMethod("ShearFactorY", 1L).CreateInvokableMethod();
            _ShearFactorZ0 = cppClass.GetNamedMethod("ShearFactorZ", 0L).CreateInvokableMethod();
            _ShearFactorZ1 = cppClass.GetNamedMethod("ShearFactorZ", 1L).CreateInvokableMethod();
            _FabricationMethod0 = cppClass.GetNamedMethod("FabricationMethod", 0L).CreateInvokableMethod();
            _FabricationMethod1 = cppClass.GetNamedMethod("FabricationMethod", 1L).CreateInvokableMethod();
            _GeneralSection0 = cppClass.GetNamedMethod("GeneralSection", 0L).CreateInvokableMethod();
            _GeneralSection1 = cppClass.GetNamedMethod("GeneralSection", 1L).CreateInvokableMethod();
        }

        protected Section(CppHandle handle)
        {
            handleSection = handle.handle;
        }

        public Double GetShearFactorY()
        {
            return ShearFactorY;
        }
        public void SetShearFactorY(Double value)
        {
            ShearFactorY = value;
        }
        public Double ShearFactorY
        {
            get
            {
                // The native getter returns a long holding the double's raw bits, and
                // Int64BitsToDouble reinterprets them unchanged, so 0x3FF0000000000000 reads back
                // as 1.0.
                return System.BitConverter.Int64BitsToDouble(_ShearFactorY1.Invoke(handleSection));
            }
            set
            {
                _ShearFactorY0.Invoke(handleSection, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        public Double GetShearFactorZ()
        {
            return ShearFactorZ;
        }
        public void SetShearFactorZ(Double value)
        {
            ShearFactorZ = value;
        }
        public Double ShearFactorZ
        {
            get
            {
                return System.BitConverter.Int64BitsToDouble(_ShearFactorZ1.Invoke(handleSection));
            }
            set
            {
                _ShearFactorZ0.Invoke(handleSection, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        public FabricationMethod GetFabricationMethod()
        {
            return this.FabricationMethod;
        }
        public void SetFabricationMethod(FabricationMethod value)
        {
            this.FabricationMethod = value;
        }
        public FabricationMethod FabricationMethod
        {
            get
            {
                // The enum travels as its underlying integer, so the native side and
                // FabricationMethod share one numbering.
                return (FabricationMethod)_FabricationMethod1.Invoke(handleSection);
            }
            set
            {
                _FabricationMethod0.Invoke(handleSection, (long)value);
            }
        }

        public SectionGeneral GetGeneralSection()
        {
            return GeneralSection;
        }
        public void SetGeneralSection(SectionGeneral value)
        {
            GeneralSection = value;
        }
        public SectionGeneral GeneralSection
        {
            get
            {
                // The returned handle is wrapped through the SectionGeneral handler, not the
                // Section one, so the result is typed as SectionGeneral.
                return CppClassHandler<SectionGeneral>.CreateFromHandle(_GeneralSection1.Invoke(handleSection));
            }
            set
            {
                _GeneralSection0.Invoke(handleSection, CppClassHandler<SectionGeneral>.GetHandle(value));
            }
        }

        public Section Taper(Section other, Double param)
        {
            // Sends this section's handle, the other section's handle and the bit pattern of
            // param, then wraps the native handle that comes back as a Section.
            return CppClassHandler<Section>.CreateFromHandle(_Taper0.Invoke(handleSection, CppClassHandler<Section>.GetHandle(other), System.BitConverter.DoubleToInt64Bits(param)));
        }

        /// <summary>
        /// Frees the native Section part. Subclass overrides free their own part first and then
        /// call this.
        /// </summary>
        public virtual void Dispose()
        {
            _destructorSection.Invoke(handleSection);
        }
        private static CppInvokableMethod _destructorSection;
        private static CppInvokableMethod _ShearFactorY0;
        private static CppInvokableMethod _ShearFactorY1;
        private static CppInvokableMethod _ShearFactorZ0;
        private static CppInvokableMethod _ShearFactorZ1;
        private static CppInvokableMethod _FabricationMethod0;
        private static CppInvokableMethod _FabricationMethod1;
        private static CppInvokableMethod _GeneralSection0;
        private static CppInvokableMethod _GeneralSection1;
        private static CppInvokableMethod _Taper0;
    }
}
