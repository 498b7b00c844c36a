/*
 * Wraps a native SectionBoxedPlateGirder derived from Section and keeps its own handle beside the
 * inherited handleSection. Its static constructor runs when the module-load EnsureRegistered
 * method touches the class. It registers wrapping from a raw handle, a downcaster on the Section
 * handler and an upcast hook that derives the Section view. Then it binds one native constructor
 * and a getter and setter for each of the six dimensions. The public constructor creates the
 * native object and upcasts, so the inherited Section members and Dispose can reach the base part.
 */
#pragma warning disable CS0108

using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Reflection.Marshalling.Core;

namespace GALDALOR.MoFa.Sections
{
    public class SectionBoxedPlateGirder: Section
    {
        /// <summary>
        /// Native pointer to the girder part, used by all six dimension properties and by the
        /// girder destructor.
        /// </summary>
        protected long handleSectionBoxedPlateGirder;


        /// <summary>
        /// The runtime calls this at module load, which runs the static constructor and registers
        /// this type's hooks and bindings.
        /// </summary>
        [ModuleInitializer]
        internal static new void EnsureRegistered()
        {
        }

        static SectionBoxedPlateGirder()
        {
            // Wraps a native girder handle through the protected constructor, so no native object
            // is created.
            CppClassHandler<SectionBoxedPlateGirder>.RegisterConstructorFromHandle((long handle) => new SectionBoxedPlateGirder(new CppHandle(handle)));
            CppClassHandler<SectionBoxedPlateGirder>.SetHandleGetter((SectionBoxedPlateGirder value) => value.handleSectionBoxedPlateGirder);

            var derivedClass = ModuleInitializer.typeLibrary.GetTypeFromName("SectionBoxedPlateGirder");

            var baseClass = ModuleInitializer.typeLibrary.GetTypeFromName("Section");
            // Built once and captured by the hooks below, so each downcast or upcast costs one
            // native conversion call.
            var converterFromSectionToSectionBoxedPlateGirder = baseClass.CreateDownCastConversion(derivedClass);
            var converterFromSectionBoxedPlateGirderToSection = derivedClass.CreateUpCastConversion(baseClass);

            CppClassHandler<Section>.AddDowncasting((long handle, bool performUpcast) =>
            {
                // A derived handle of 0 means the Section handle does not point at a girder, so
                // null is returned and other downcasters can try it.
                var derivedHandle = converterFromSectionToSectionBoxedPlateGirder.Invoke(handle);
                if (derivedHandle != 0)
                {
                    var result = CppClassHandler<SectionBoxedPlateGirder>.TryDowncast(derivedHandle, false);
                    // When no wrapper is cached for the derived handle, a new one is built from
                    // the derived handle.
                    if (result == null) result = new SectionBoxedPlateGirder(new CppHandle(derivedHandle));
                    return result;
                }
                else return null;
            });

            CppClassHandler<SectionBoxedPlateGirder>.SetUpcasting((SectionBoxedPlateGirder value, long handle) =>
            {
                // Stores the Section view of the girder in handleSection so that inherited members
                // such as ShearFactorY and Taper get a real base handle, then continues the upcast
                // on the Section handler.
                value.handleSection = converterFromSectionBoxedPlateGirderToSection.Invoke(handle);
                CppClassHandler<Section>.TryUpcast(value, value.handleSection);
                return true;
            });

            _destructorSectionBoxedPlateGirder = derivedClass.CreateDestructor();
            // Only one native constructor overload is bound, matching the single six-argument
            // public constructor.
            _SectionBoxedPlateGirder0 = derivedClass.GetNamedMethod("SectionBoxedPlateGirder", 0L).CreateInvokableMethod();
            _Height0 = derivedClass.GetNamedMethod("Height", 0L).CreateInvokableMethod();
            _Height1 = derivedClass.GetNamedMethod("Height", 1L).CreateInvokableMethod();
            _Width0 = derivedClass.GetNamedMethod("Width", 0L).CreateInvokableMethod();
            _Width1 = derivedClass.GetNamedMethod("Width", 1L).CreateInvokableMethod();
            _WebThickness0 = derivedClass.GetNamedMethod("WebThickness", 0L).CreateInvokableMethod();
            _WebThickness1 = derivedClass.GetNamedMethod("WebThickness", 1L).CreateInvokableMethod();
            _OuterWebThickness0 = derivedClass.GetNamedMethod("OuterWebThickness", 0L).CreateInvokableMethod();
            _OuterWebThickness1 = derivedClass.GetNamedMethod("OuterWebThickness", 1L).CreateInvokableMethod();
            _FlangeThickness0 = derivedClass.GetNamedMethod("FlangeThickness", 0L).CreateInvokableMethod();
            _FlangeThickness1 = derivedClass.GetNamedMethod("FlangeThickness", 1L).CreateInvokableMethod();
            _FilletRadius0 = derivedClass.GetNamedMethod("FilletRadius", 0L).CreateInvokableMethod();
            _FilletRadius1 = derivedClass.GetNamedMethod("FilletRadius", 1L).CreateInvokableMethod();
        }

        /// <summary>
        /// The base gets 0, and handleSection stays 0 until the upcast hook sets it.
        /// </summary>
        protected SectionBoxedPlateGirder(CppHandle handle): base(new CppHandle(0))
        {
            handleSectionBoxedPlateGirder = handle.handle;
        }

        public SectionBoxedPlateGirder(Double height, Double width, Double webThickness, Double outerWebThickness, Double flangeThickness, Double filletRadius) : base(new CppHandle(0))
        {
            // The six dimensions go as bit patterns in parameter order: height, width, web, outer
            // web, flange and fillet radius.
            this.handleSectionBoxedPlateGirder = _SectionBoxedPlateGirder0.Invoke(System.BitConverter.DoubleToInt64Bits(height), System.BitConverter.DoubleToInt64Bits(width), System.BitConverter.DoubleToInt64Bits(webThickness), System.BitConverter.DoubleToInt64Bits(outerWebThickness), System.BitConverter.DoubleToInt64Bits(flangeThickness), System.BitConverter.DoubleToInt64Bits(filletRadius));
            // Upcasts so handleSection is filled before any inherited member or Dispose uses it.
            CppClassHandler<SectionBoxedPlateGirder>.TryUpcast(this, handleSectionBoxedPlateGirder);
        }

        public Double Height
        {
            get
            {
                // Overload 1 returns the height's raw bits, so 0x4029000000000000 reads back as
                // 12.5.
                return System.BitConverter.Int64BitsToDouble(_Height1.Invoke(handleSectionBoxedPlateGirder));
            }
            set
            {
                // Overload 0 takes the handle and the new value's bit pattern.
                _Height0.Invoke(handleSectionBoxedPlateGirder, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        public Double Width
        {
            get
            {
                return System.BitConverter.Int64BitsToDouble(_Width1.Invoke(handleSectionBoxedPlateGirder));
            }
            set
            {
                _Width0.Invoke(handleSectionBoxedPlateGirder, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        public Double WebThickness
        {
            get
            {
                return System.BitConverter.Int64BitsToDouble(_WebThickness1.Invoke(handleSectionBoxedPlateGirder));
            }
            set
            {
                _WebThickness0.Invoke(handleSectionBoxedPlateGirder, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        /// <summary>
        /// OuterWebThickness has its own getter and setter bindings, separate from WebThickness.
        /// </summary>
        public Double OuterWebThickness
        {
            get
            {
                return System.BitConverter.Int64BitsToDouble(_OuterWebThickness1.Invoke(handleSectionBoxedPlateGirder));
            }
            set
            {
                _OuterWebThickness0.Invoke(handleSectionBoxedPlateGirder, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        public Double FlangeThickness
        {
            get
            {
                return System.BitConverter.Int64BitsToDouble(_FlangeThickness1.Invoke(handleSectionBoxedPlateGirder));
            }
            set
            {
                _FlangeThickness0.Invoke(handleSectionBoxedPlateGirder, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        /// <summary>
        /// FilletRadius uses the same pattern: overload 1 reads the bits and overload 0 writes
        /// them.
        /// </summary>
        public Double FilletRadius
        {
            get
            {
                return System.BitConverter.Int64BitsToDouble(_FilletRadius1.Invoke(handleSectionBoxedPlateGirder));
            }
            set
            {
                _FilletRadius0.Invoke(handleSectionBoxedPlateGirder, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        public override void Dispose()
        {
            // The girder part is freed first, then base.Dispose frees the Section part.
            _destructorSectionBoxedPlateGirder.Invoke(handleSectionBoxedPlateGirder);
            base.Dispose();
        }
        /// <summary>
        /// Static bindings shared by all girder instances and set once in the static constructor.
        /// </summary>
        private static CppInvokableMethod _destructorSectionBoxedPlateGirder;
        private static CppInvokableMethod _SectionBoxedPlateGirder0;
        private static CppInvokableMethod _Height0;
        private static CppInvokableMethod _Height1;
        private static CppInvokableMethod _Width0;
        private static CppInvokableMethod _Width1;
        private static CppInvokableMethod _WebThickness0;
        private static CppInvokableMethod _WebThickness1;
        private static CppInvokableMethod _OuterWebThickness0;
        private static CppInvokableMethod _OuterWebThickness1;
        private static CppInvokableMethod _FlangeThickness0;
        private static CppInvokableMethod _FlangeThickness1;
        private static CppInvokableMethod _FilletRadius0;
        private static CppInvokableMethod _FilletRadius1;
    }
}
