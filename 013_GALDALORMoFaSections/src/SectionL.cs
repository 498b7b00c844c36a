/*
 * Wraps a native SectionL object behind a pointer held as a long and exposes its five dimensions
 * as properties. The static constructor runs first. It looks up the native types by name,
 * registers how to wrap, downcast and upcast handles, and binds each native method once into a
 * static field that every instance then calls with its own handle. Doubles cross the boundary as
 * their raw IEEE 754 bits, and the enum as its numeric value. Dispose destroys the native SectionL
 * part and then hands over to the base class.
 */
using System;
using Reflection.Marshalling.Core;

namespace GALDALOR.MoFa.Sections
{
    public class SectionL : GALDALOR.MoFa.Sections.Section
    {
                /// <summary>
                /// Native pointer to the SectionL part of the object; every bound method below
                /// takes it as its first argument.
                /// </summary>
                protected long handleSectionL;

                static CppInvokableMethod _destructorSectionL;
        static CppInvokableMethod _SectionL0;
        /// <summary>
        /// For each named method, index 0 is used as the setter (handle plus value) and index 1 as
        /// the getter (handle only), as the properties below show.
        /// </summary>
        static CppInvokableMethod _Height0;
        static CppInvokableMethod _Height1;
        static CppInvokableMethod _FlangeWidth0;
        static CppInvokableMethod _FlangeWidth1;
        static CppInvokableMethod _WebThickness0;
        static CppInvokableMethod _WebThickness1;
        static CppInvokableMethod _FlangeThickness0;
        static CppInvokableMethod _FlangeThickness1;
        static CppInvokableMethod _WebOrientation0;
        static CppInvokableMethod _WebOrientation1;

        /// <summary>
        /// Has no body; calling it forces the static constructor to run, so the registrations exist
        /// before any handle is converted.
        /// </summary>
        internal static void EnsureRegistered() { }

        
                static SectionL()
        {
            // The factory turns a raw native pointer into a wrapper without creating a new native
            // object.
            CppClassHandler<SectionL>.RegisterConstructorFromHandle(handle => new SectionL(new CppHandle(handle)));
            CppClassHandler<SectionL>.SetHandleGetter(value => value.handleSectionL);
            var CppTypeSectionL = ModuleInitializer.typeLibrary.GetTypeFromName("SectionL");
            var CppTypeSection = ModuleInitializer.typeLibrary.GetTypeFromName("Section");
            // The downcast lambda below treats a converter result of 0 as "this Section is not a
            // SectionL".
            var converterFromSectionToSectionL = CppTypeSection.CreateDownCastConversion(CppTypeSectionL);
            var converterFromSectionLToSection = CppTypeSectionL.CreateUpCastConversion(CppTypeSection);
            CppClassHandler<Section>.AddDowncasting(
                (long handle, bool performUpcast) =>
                {
                    var ptr = converterFromSectionToSectionL.Invoke(handle);
                    if (ptr != 0)
                    {
                        // An existing wrapper for the converted pointer is reused; otherwise the
                        // new wrapper is built from ptr.
                        return (CppClassHandler<SectionL>.TryDowncast(ptr, false) ?? new SectionL(new CppHandle(ptr)));
                    }
                    // Null tells the Section handler that this converter did not match the handle.
                    return null;
                }
            );
            // Fills the inherited handleSection from the converted pointer, then lets Section
            // carry the upcast on from there; the lambda returns true in every case.
            CppClassHandler<SectionL>.SetUpcasting((value, handle) =>
            {
                value.handleSection = converterFromSectionLToSection.Invoke(handle); 
                CppClassHandler<Section>.TryUpcast(value, value.handleSection);
                return true;
            });

            _destructorSectionL = CppTypeSectionL.CreateDestructor();
            _SectionL0 = CppTypeSectionL.GetNamedMethod("SectionL",0).CreateInvokableMethod();
            _Height0 = CppTypeSectionL.GetNamedMethod("Height",0).CreateInvokableMethod();
            _Height1 = CppTypeSectionL.GetNamedMethod("Height",1).CreateInvokableMethod();
            _FlangeWidth0 = CppTypeSectionL.GetNamedMethod("FlangeWidth",0).CreateInvokableMethod();
            _FlangeWidth1 = CppTypeSectionL.GetNamedMethod("FlangeWidth",1).CreateInvokableMethod();
            _WebThickness0 = CppTypeSectionL.GetNamedMethod("WebThickness",0).CreateInvokableMethod();
            _WebThickness1 = CppTypeSectionL.GetNamedMethod("WebThickness",1).CreateInvokableMethod();
            _FlangeThickness0 = CppTypeSectionL.GetNamedMethod("FlangeThickness",0).CreateInvokableMethod();
            _FlangeThickness1 = CppTypeSectionL.GetNamedMethod("FlangeThickness",1).CreateInvokableMethod();
            _WebOrientation0 = CppTypeSectionL.GetNamedMethod("WebOrientation",0).CreateInvokableMethod();
            _WebOrientation1 = CppTypeSectionL.GetNamedMethod("WebOrientation",1).CreateInvokableMethod();
        }

        /// <summary>
                /// Constructor for internal use
        /// </summary>
        protected SectionL(CppHandle handle) : base(new CppHandle(0))
        {
            this.handleSectionL = handle.handle;
        }
        /// <summary>
        /// Creates a new native SectionL from positional arguments. Each double is sent as its
        /// 64-bit pattern, so height 1.0 travels as 0x3FF0000000000000, and WebOrientation.Negative
        /// travels as 1.
        /// </summary>
        public  SectionL(double height,double flangeWidth,double webThickness,double flangeThickness,GALDALOR.MoFa.Sections.WebOrientation webOrientation) : base(new CppHandle(0))
        {
            this.handleSectionL =  _SectionL0.Invoke(BitConverter.DoubleToInt64Bits(height),BitConverter.DoubleToInt64Bits(flangeWidth),BitConverter.DoubleToInt64Bits(webThickness),BitConverter.DoubleToInt64Bits(flangeThickness),(long)webOrientation);
            // Must come after the assignment because it upcasts from handleSectionL; this sets the
            // inherited handle, which the base constructor received only as a zero handle.
            CppClassHandler<SectionL>.TryUpcast(this, this.handleSectionL);
        }

        public double Height
        {
            // Int64BitsToDouble reverses the bit reinterpretation, so the value matches the native
            // result bit for bit. The wrapper keeps no copy, so each read is a native call.
            get { return          BitConverter.Int64BitsToDouble(_Height1.Invoke(this.handleSectionL)); }
            set {  _Height0.Invoke(this.handleSectionL,BitConverter.DoubleToInt64Bits(value)); }
        }
        public double FlangeWidth
        {
            get { return          BitConverter.Int64BitsToDouble(_FlangeWidth1.Invoke(this.handleSectionL)); }
            set {  _FlangeWidth0.Invoke(this.handleSectionL,BitConverter.DoubleToInt64Bits(value)); }
        }
        public double WebThickness
        {
            get { return          BitConverter.Int64BitsToDouble(_WebThickness1.Invoke(this.handleSectionL)); }
            set {  _WebThickness0.Invoke(this.handleSectionL,BitConverter.DoubleToInt64Bits(value)); }
        }
        public double FlangeThickness
        {
            get { return          BitConverter.Int64BitsToDouble(_FlangeThickness1.Invoke(this.handleSectionL)); }
            set {  _FlangeThickness0.Invoke(this.handleSectionL,BitConverter.DoubleToInt64Bits(value)); }
        }
        public GALDALOR.MoFa.Sections.WebOrientation WebOrientation
        {
            // The cast does no range check, so a native value of 2 would give a WebOrientation
            // that is neither Positive nor Negative.
            get { return (GALDALOR.MoFa.Sections.WebOrientation)_WebOrientation1.Invoke(this.handleSectionL); }
            set {  _WebOrientation0.Invoke(this.handleSectionL,(long)value); }
        }


        public override void Dispose()
        {
            // The SectionL part is destroyed while its handle is still current; base.Dispose then
            // deals with the Section part.
            _destructorSectionL.Invoke(this.handleSectionL);
            base.Dispose();
        }
    
    }
}
