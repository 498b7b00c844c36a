/*
 * Wraps a native SectionBox derived from Section and keeps its own handle beside the inherited
 * handleSection. The static constructor registers wrapping from a raw handle. It adds a downcaster
 * on the Section handler and sets the upcast hook that derives the Section view. Then it binds two
 * native constructor overloads and a getter and setter for each dimension. Both public
 * constructors build the native object and then upcast, so the inherited Section members and
 * Dispose have a valid base handle.
 */
#pragma warning disable CS0108

using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Reflection.Marshalling.Core;

namespace GALDALOR.MoFa.Sections
{
    public class SectionBox: Section
    {
        /// <summary>
        /// Native pointer to the SectionBox part, passed to every dimension property and to the box
        /// destructor.
        /// </summary>
        protected long handleSectionBox;


        [ModuleInitializer]
        internal static new void EnsureRegistered()
        {
        }

        static SectionBox()
        {
            // Used when native code returns a SectionBox handle. The lambda goes through the
            // protected constructor, so no new native object is created.
            CppClassHandler<SectionBox>.RegisterConstructorFromHandle((long handle) => new SectionBox(new CppHandle(handle)));
            CppClassHandler<SectionBox>.SetHandleGetter((SectionBox value) => value.handleSectionBox);

            var derivedClass = ModuleInitializer.typeLibrary.GetTypeFromName("SectionBox");

            var baseClass = ModuleInitializer.typeLibrary.GetTypeFromName("Section");
            // Both conversions are built once here and captured by the hooks below, so each later
            // downcast or upcast is a single native call.
            var converterFromSectionToSectionBox = baseClass.CreateDownCastConversion(derivedClass);
            var converterFromSectionBoxToSection = derivedClass.CreateUpCastConversion(baseClass);

            CppClassHandler<Section>.AddDowncasting((long handle, bool performUpcast) =>
            {
                // A result of 0 means the object behind the Section handle is not a SectionBox,
                // and returning null leaves it to any other registered downcaster.
                var derivedHandle = converterFromSectionToSectionBox.Invoke(handle);
                if (derivedHandle != 0)
                {
                    var result = CppClassHandler<SectionBox>.TryDowncast(derivedHandle, false);
                    // A missing wrapper is built from the derived handle.
                    if (result == null) result = new SectionBox(new CppHandle(derivedHandle));
                    return result;
                }
                else return null;
            });

            CppClassHandler<SectionBox>.SetUpcasting((SectionBox value, long handle) =>
            {
                // Converts the box handle to its Section view and stores it in handleSection, then
                // passes the value on to the Section handler with that base handle.
                value.handleSection = converterFromSectionBoxToSection.Invoke(handle);
                CppClassHandler<Section>.TryUpcast(value, value.handleSection);
                return true;
            });

            _destructorSectionBox = derivedClass.CreateDestructor();
            // Indexes 0 and 1 select the five-argument and four-argument native constructors that
            // the two public constructors call.
            _SectionBox0 = derivedClass.GetNamedMethod("SectionBox", 0L).CreateInvokableMethod();
            _SectionBox1 = derivedClass.GetNamedMethod("SectionBox", 1L).CreateInvokableMethod();
            _Width0 = derivedClass.GetNamedMethod("Width", 0L).CreateInvokableMethod();
            _Width1 = derivedClass.GetNamedMethod("Width", 1L).CreateInvokableMethod();
            _Height0 = derivedClass.GetNamedMethod("Height", 0L).CreateInvokableMethod();
            _Height1 = derivedClass.GetNamedMethod("Height", 1L).CreateInvokableMethod();
            _WebThickness0 = derivedClass.GetNamedMethod("WebThickness", 0L).CreateInvokableMethod();
            _WebThickness1 = derivedClass.GetNamedMethod("WebThickness", 1L).CreateInvokableMethod();
            _FlangeThicknessTop0 = derivedClass.GetNamedMethod("FlangeThicknessTop", 0L).CreateInvokableMethod();
            _FlangeThicknessTop1 = derivedClass.GetNamedMethod("FlangeThicknessTop", 1L).CreateInvokableMethod();
            _FlangeThicknessBottom0 = derivedClass.GetNamedMethod("FlangeThicknessBottom", 0L).CreateInvokableMethod();
            _FlangeThicknessBottom1 = derivedClass.GetNamedMethod("FlangeThicknessBottom", 1L).CreateInvokableMethod();
        }

        protected SectionBox(CppHandle handle): base(new CppHandle(0))
        {
            handleSectionBox = handle.handle;
        }

        /// <summary>
        /// Builds a native box with separate top and bottom flange thicknesses, each double sent as
        /// its bit pattern, then upcasts so handleSection is filled.
        /// </summary>
        public SectionBox(Double height, Double width, Double webThickness, Double flangeThicknessTop, Double flangeThicknessBottom) : base(new CppHandle(0))
        {
            this.handleSectionBox = _SectionBox0.Invoke(System.BitConverter.DoubleToInt64Bits(height), System.BitConverter.DoubleToInt64Bits(width), System.BitConverter.DoubleToInt64Bits(webThickness), System.BitConverter.DoubleToInt64Bits(flangeThicknessTop), System.BitConverter.DoubleToInt64Bits(flangeThicknessBottom));
            CppClassHandler<SectionBox>.TryUpcast(this, handleSectionBox);
        }

        /// <summary>
        /// Follows the same steps as the five-argument constructor but calls native overload 1 with
        /// a single flange thickness.
        /// </summary>
        public SectionBox(Double height, Double width, Double webThickness, Double flangeThickness) : base(new CppHandle(0))
        {
            this.handleSectionBox = _SectionBox1.Invoke(System.BitConverter.DoubleToInt64Bits(height), System.BitConverter.DoubleToInt64Bits(width), System.BitConverter.DoubleToInt64Bits(webThickness), System.BitConverter.DoubleToInt64Bits(flangeThickness));
            CppClassHandler<SectionBox>.TryUpcast(this, handleSectionBox);
        }

        public Double Width
        {
            get
            {
                // Reads through overload 1, which takes only the box handle. The long result is
                // reinterpreted as a double, so bits 0x4059000000000000 give 100.0.
                return System.BitConverter.Int64BitsToDouble(_Width1.Invoke(handleSectionBox));
            }
            set
            {
                // Setters pass the handle plus the value's bit pattern to overload 0.
                _Width0.Invoke(handleSectionBox, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        public Double Height
        {
            get
            {
                return System.BitConverter.Int64BitsToDouble(_Height1.Invoke(handleSectionBox));
            }
            set
            {
                _Height0.Invoke(handleSectionBox, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        public Double WebThickness
        {
            get
            {
                return System.BitConverter.Int64BitsToDouble(_WebThickness1.Invoke(handleSectionBox));
            }
            set
            {
                _WebThickness0.Invoke(handleSectionBox, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        public Double FlangeThicknessTop
        {
            get
            {
                return System.BitConverter.Int64BitsToDouble(_FlangeThicknessTop1.Invoke(handleSectionBox));
            }
            set
            {
                _FlangeThicknessTop0.Invoke(handleSectionBox, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        public Double FlangeThicknessBottom
        {
            get
            {
                return System.BitConverter.Int64BitsToDouble(_FlangeThicknessBottom1.Invoke(handleSectionBox));
            }
            set
            {
                _FlangeThicknessBottom0.Invoke(handleSectionBox, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        public override void Dispose()
        {
            // The box part is destroyed before base.Dispose frees the Section part through
            // handleSection.
            _destructorSectionBox.Invoke(handleSectionBox);
            base.Dispose();
        }
        /// <summary>
        /// Static bindings shared by every SectionBox instance and filled once in the static
        /// constructor.
        /// </summary>
        private static CppInvokableMethod _destructorSectionBox;
        private static CppInvokableMethod _SectionBox0;
        private static CppInvokableMethod _SectionBox1;
        private static CppInvokableMethod _Width0;
        private static CppInvokableMethod _Width1;
        private static CppInvokableMethod _Height0;
        private static CppInvokableMethod _Height1;
        private static CppInvokableMethod _WebThickness0;
        private static CppInvokableMethod _WebThickness1;
        private static CppInvokableMethod _FlangeThicknessTop0;
        private static CppInvokableMethod _FlangeThicknessTop1;
        private static CppInvokableMethod _FlangeThicknessBottom0;
        private static CppInvokableMethod _FlangeThicknessBottom1;
    }
}
