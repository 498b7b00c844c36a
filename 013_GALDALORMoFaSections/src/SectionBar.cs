/*
 * Wraps a native SectionBar derived from Section and keeps its own handle beside the inherited
 * one. The static constructor registers how to wrap a raw bar handle. It adds a downcaster that
 * turns a Section handle into a SectionBar wrapper and sets the upcast hook that derives
 * handleSection from the bar handle. Then it binds the constructor, Width and Height. Creating a
 * bar builds the native object and then upcasts, so the inherited Section members work.
 */
#pragma warning disable CS0108

using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Reflection.Marshalling.Core;

namespace GALDALOR.MoFa.Sections
{
    public class SectionBar: Section
    {
        /// <summary>
        /// Native pointer to the SectionBar part, used by Width, Height and the bar destructor.
        /// </summary>
        protected long handleSectionBar;


        [ModuleInitializer]
        internal static new void EnsureRegistered()
        {
        }

        static SectionBar()
        {
            CppClassHandler<SectionBar>.RegisterConstructorFromHandle((long handle) => new SectionBar(new CppHandle(handle)));
            CppClassHandler<SectionBar>.SetHandleGetter((SectionBar value) => value.handleSectionBar);

            var derivedClass = ModuleInitializer.typeLibrary.GetTypeFromName("SectionBar");

            var baseClass = ModuleInitializer.typeLibrary.GetTypeFromName("Section");
            var converterFromSectionToSectionBar = baseClass.CreateDownCastConversion(derivedClass);
            var converterFromSectionBarToSection = derivedClass.CreateUpCastConversion(baseClass);

            CppClassHandler<Section>.AddDowncasting((long handle, bool performUpcast) =>
            {
                // The conversion yields 0 when the object behind the Section handle is not a
                // SectionBar. Null is then returned, so this downcaster leaves that handle alone.
                var derivedHandle = converterFromSectionToSectionBar.Invoke(handle);
                if (derivedHandle != 0)
                {
                    var result = CppClassHandler<SectionBar>.TryDowncast(derivedHandle, false);
                    // When no wrapper exists for the derived handle yet, a new one is built from
                    // the derived handle.
                    if (result == null) result = new SectionBar(new CppHandle(derivedHandle));
                    return result;
                }
                else return null;
            });

            CppClassHandler<SectionBar>.SetUpcasting((SectionBar value, long handle) =>
            {
                // Derives the Section view from the bar handle, stores it in handleSection, and
                // then lets the Section handler continue with that base handle.
                value.handleSection = converterFromSectionBarToSection.Invoke(handle);
                CppClassHandler<Section>.TryUpcast(value, value.handleSection);
                return true;
            });

            _destructorSectionBar = derivedClass.CreateDestructor();
            _SectionBar0 = derivedClass.GetNamedMethod("SectionBar", 0L).CreateInvokableMethod();
            _Width0 = derivedClass.GetNamedMethod("Width", 0L).CreateInvokableMethod();
            _Width1 = derivedClass.GetNamedMethod("Width", 1L).CreateInvokableMethod();
            _Height0 = derivedClass.GetNamedMethod("Height", 0L).CreateInvokableMethod();
            _Height1 = derivedClass.GetNamedMethod("Height", 1L).CreateInvokableMethod();
        }

        /// <summary>
        /// The base receives handle 0; handleSection is set later by the upcast hook.
        /// </summary>
        protected SectionBar(CppHandle handle): base(new CppHandle(0))
        {
            handleSectionBar = handle.handle;
        }

        public SectionBar(Double height, Double width) : base(new CppHandle(0))
        {
            this.handleSectionBar = _SectionBar0.Invoke(System.BitConverter.DoubleToInt64Bits(height), System.BitConverter.DoubleToInt64Bits(width));
            // Upcasts through the hook registered above so that handleSection is set. Without this
            // step, the inherited members and base Dispose would use 0.
            CppClassHandler<SectionBar>.TryUpcast(this, handleSectionBar);
        }

        public Double Width
        {
            get
            {
                return System.BitConverter.Int64BitsToDouble(_Width1.Invoke(handleSectionBar));
            }
            set
            {
                _Width0.Invoke(handleSectionBar, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        public Double Height
        {
            get
            {
                return System.BitConverter.Int64BitsToDouble(_Height1.Invoke(handleSectionBar));
            }
            set
            {
                _Height0.Invoke(handleSectionBar, System.BitConverter.DoubleToInt64Bits(value));
            }
        }

        public override void Dispose()
        {
            // The bar part is destroyed before base.Dispose destroys the Section part.
            _destructorSectionBar.Invoke(handleSectionBar);
            base.Dispose();
        }
        private static CppInvokableMethod _destructorSectionBar;
        private static CppInvokableMethod _SectionBar0;
        private static CppInvokableMethod _Width0;
        private static CppInvokableMethod _Width1;
        private static CppInvokableMethod _Height0;
        private static CppInvokableMethod _Height1;
    }
}
