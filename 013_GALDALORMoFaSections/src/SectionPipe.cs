/*
 * Wraps a native SectionPipe, a Section described by an outer diameter and a thickness, behind a
 * pointer held as a long. The static constructor binds the native destructor, the constructor and
 * the accessor pairs once. It also registers wrap, downcast and upcast rules with the shared class
 * handlers, and instances only pass their own handle to those bound methods. Both dimensions cross
 * the boundary as raw IEEE 754 bits.
 */
using System;
using Reflection.Marshalling.Core;

namespace GALDALOR.MoFa.Sections
{
    public class SectionPipe : GALDALOR.MoFa.Sections.Section
    {
                /// <summary>
                /// Native pointer to the SectionPipe part; the properties and Dispose pass it to
                /// the bound methods.
                /// </summary>
                protected long handleSectionPipe;

                static CppInvokableMethod _destructorSectionPipe;
        static CppInvokableMethod _SectionPipe0;
        static CppInvokableMethod _OuterDiameter0;
        static CppInvokableMethod _OuterDiameter1;
        static CppInvokableMethod _Thickness0;
        static CppInvokableMethod _Thickness1;

        /// <summary>
        /// Has no body; a call only makes sure the static constructor has run.
        /// </summary>
        internal static void EnsureRegistered() { }

        
                static SectionPipe()
        {
            CppClassHandler<SectionPipe>.RegisterConstructorFromHandle(handle => new SectionPipe(new CppHandle(handle)));
            CppClassHandler<SectionPipe>.SetHandleGetter(value => value.handleSectionPipe);
            var CppTypeSectionPipe = ModuleInitializer.typeLibrary.GetTypeFromName("SectionPipe");
            var CppTypeSection = ModuleInitializer.typeLibrary.GetTypeFromName("Section");
            var converterFromSectionToSectionPipe = CppTypeSection.CreateDownCastConversion(CppTypeSectionPipe);
            var converterFromSectionPipeToSection = CppTypeSectionPipe.CreateUpCastConversion(CppTypeSection);
            // Registered on the Section handler, so a Section handle can come back as a
            // SectionPipe when the native downcast succeeds; a zero pointer means it did not.
            CppClassHandler<Section>.AddDowncasting(
                (long handle, bool performUpcast) =>
                {
                    var ptr = converterFromSectionToSectionPipe.Invoke(handle);
                    if (ptr != 0)
                    {
                        // Reuses a wrapper already tied to ptr, else wraps ptr.
                        return (CppClassHandler<SectionPipe>.TryDowncast(ptr, false) ?? new SectionPipe(new CppHandle(ptr)));
                    }
                    return null;
                }
            );
            // Copies the converted pointer into handleSection and passes it on to Section's own
            // upcast; returns true in every case.
            CppClassHandler<SectionPipe>.SetUpcasting((value, handle) =>
            {
                value.handleSection = converterFromSectionPipeToSection.Invoke(handle); 
                CppClassHandler<Section>.TryUpcast(value, value.handleSection);
                return true;
            });

            _destructorSectionPipe = CppTypeSectionPipe.CreateDestructor();
            _SectionPipe0 = CppTypeSectionPipe.GetNamedMethod("SectionPipe",0).CreateInvokableMethod();
            _OuterDiameter0 = CppTypeSectionPipe.GetNamedMethod("OuterDiameter",0).CreateInvokableMethod();
            _OuterDiameter1 = CppTypeSectionPipe.GetNamedMethod("OuterDiameter",1).CreateInvokableMethod();
            _Thickness0 = CppTypeSectionPipe.GetNamedMethod("Thickness",0).CreateInvokableMethod();
            _Thickness1 = CppTypeSectionPipe.GetNamedMethod("Thickness",1).CreateInvokableMethod();
        }

        /// <summary>
                /// Constructor for internal use
        /// </summary>
        protected SectionPipe(CppHandle handle) : base(new CppHandle(0))
        {
            // Stores the pointer unchanged; the factory registered in the static constructor
            // creates wrappers through here.
            this.handleSectionPipe = handle.handle;
        }
        /// <summary>
        /// Example: outerDiameter 2.0 is sent as 0x4000000000000000; the native constructor returns
        /// the new object's pointer.
        /// </summary>
        public  SectionPipe(double outerDiameter,double thickness) : base(new CppHandle(0))
        {
            this.handleSectionPipe =  _SectionPipe0.Invoke(BitConverter.DoubleToInt64Bits(outerDiameter),BitConverter.DoubleToInt64Bits(thickness));
            // Runs after the pointer is stored, because the upcast starts from handleSectionPipe
            // to set the inherited Section handle.
            CppClassHandler<SectionPipe>.TryUpcast(this, this.handleSectionPipe);
        }

        public double OuterDiameter
        {
            // Index 1 is the getter, taking only the handle; index 0, used by the setter, also
            // takes the value bits.
            get { return          BitConverter.Int64BitsToDouble(_OuterDiameter1.Invoke(this.handleSectionPipe)); }
            set {  _OuterDiameter0.Invoke(this.handleSectionPipe,BitConverter.DoubleToInt64Bits(value)); }
        }
        public double Thickness
        {
            get { return          BitConverter.Int64BitsToDouble(_Thickness1.Invoke(this.handleSectionPipe)); }
            set {  _Thickness0.Invoke(this.handleSectionPipe,BitConverter.DoubleToInt64Bits(value)); }
        }


        public override void Dispose()
        {
            // The native SectionPipe is destroyed first, then base.Dispose runs.
            _destructorSectionPipe.Invoke(this.handleSectionPipe);
            base.Dispose();
        }
    
    }
}
