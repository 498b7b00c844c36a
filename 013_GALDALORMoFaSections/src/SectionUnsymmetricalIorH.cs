/*
 * Wraps a native SectionUnsymmetricalIorH, a Section with a height, a web thickness, and a width,
 * offset and thickness for each of a top and a bottom flange, behind a pointer held as a long. The
 * static constructor binds every native method once into static fields and registers how raw
 * pointers become wrappers and how they convert to and from Section. Each property get or set is a
 * direct native call with the instance's pointer; the wrapper caches no values. The eight doubles
 * cross the boundary as their raw IEEE 754 bits. Dispose destroys the native part and then calls
 * the base class.
 */
using System;
using Reflection.Marshalling.Core;

namespace GALDALOR.MoFa.Sections
{
    public class SectionUnsymmetricalIorH : GALDALOR.MoFa.Sections.Section
    {
                /// <summary>
                /// Native pointer to the SectionUnsymmetricalIorH part; the first argument of every
                /// bound accessor and of the destructor.
                /// </summary>
                protected long handleSectionUnsymmetricalIorH;

                static CppInvokableMethod _destructorSectionUnsymmetricalIorH;
        static CppInvokableMethod _SectionUnsymmetricalIorH0;
        /// <summary>
        /// As with the other accessors, index 0 is bound as the setter and index 1 as the getter,
        /// which the property bodies confirm.
        /// </summary>
        static CppInvokableMethod _Height0;
        static CppInvokableMethod _Height1;
        static CppInvokableMethod _WebThickness0;
        static CppInvokableMethod _WebThickness1;
        static CppInvokableMethod _FlangeWidthTop0;
        static CppInvokableMethod _FlangeWidthTop1;
        static CppInvokableMethod _FlangeWidthTopOffset0;
        static CppInvokableMethod _FlangeWidthTopOffset1;
        static CppInvokableMethod _FlangeThicknessTop0;
        static CppInvokableMethod _FlangeThicknessTop1;
        static CppInvokableMethod _FlangeWidthBottom0;
        static CppInvokableMethod _FlangeWidthBottom1;
        static CppInvokableMethod _FlangeWidthBottomOffset0;
        static CppInvokableMethod _FlangeWidthBottomOffset1;
        static CppInvokableMethod _FlangeThicknessBottom0;
        static CppInvokableMethod _FlangeThicknessBottom1;

        /// <summary>
        /// Empty; a call forces the static constructor to run, so the type's registrations are in
        /// place before conversions need them.
        /// </summary>
        internal static void EnsureRegistered() { }

        
                static SectionUnsymmetricalIorH()
        {
            // Registers how a raw pointer becomes a wrapper; no native object is created along
            // this path.
            CppClassHandler<SectionUnsymmetricalIorH>.RegisterConstructorFromHandle(handle => new SectionUnsymmetricalIorH(new CppHandle(handle)));
            CppClassHandler<SectionUnsymmetricalIorH>.SetHandleGetter(value => value.handleSectionUnsymmetricalIorH);
            // The lookups go by name, so these strings must match the type names in the native
            // type library.
            var CppTypeSectionUnsymmetricalIorH = ModuleInitializer.typeLibrary.GetTypeFromName("SectionUnsymmetricalIorH");
            var CppTypeSection = ModuleInitializer.typeLibrary.GetTypeFromName("Section");
            var converterFromSectionToSectionUnsymmetricalIorH = CppTypeSection.CreateDownCastConversion(CppTypeSectionUnsymmetricalIorH);
            var converterFromSectionUnsymmetricalIorHToSection = CppTypeSectionUnsymmetricalIorH.CreateUpCastConversion(CppTypeSection);
            CppClassHandler<Section>.AddDowncasting(
                (long handle, bool performUpcast) =>
                {
                    // A result of 0 means the Section behind handle is not a
                    // SectionUnsymmetricalIorH.
                    var ptr = converterFromSectionToSectionUnsymmetricalIorH.Invoke(handle);
                    if (ptr != 0)
                    {
                        // Prefers a wrapper already registered for ptr; a new one is built from
                        // ptr.
                        return (CppClassHandler<SectionUnsymmetricalIorH>.TryDowncast(ptr, false) ?? new SectionUnsymmetricalIorH(new CppHandle(ptr)));
                    }
                    // Null leaves the handle unmatched by this converter.
                    return null;
                }
            );
            // Sets the inherited handleSection to the converted pointer and lets Section continue
            // the upcast from it; always returns true.
            CppClassHandler<SectionUnsymmetricalIorH>.SetUpcasting((value, handle) =>
            {
                value.handleSection = converterFromSectionUnsymmetricalIorHToSection.Invoke(handle); 
                CppClassHandler<Section>.TryUpcast(value, value.handleSection);
                return true;
            });

            // The destructor and the constructor are bound alongside the eight getter and setter
            // pairs, all in this one static pass.
            _destructorSectionUnsymmetricalIorH = CppTypeSectionUnsymmetricalIorH.CreateDestructor();
            _SectionUnsymmetricalIorH0 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("SectionUnsymmetricalIorH",0).CreateInvokableMethod();
            _Height0 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("Height",0).CreateInvokableMethod();
            _Height1 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("Height",1).CreateInvokableMethod();
            _WebThickness0 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("WebThickness",0).CreateInvokableMethod();
            _WebThickness1 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("WebThickness",1).CreateInvokableMethod();
            _FlangeWidthTop0 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("FlangeWidthTop",0).CreateInvokableMethod();
            _FlangeWidthTop1 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("FlangeWidthTop",1).CreateInvokableMethod();
            _FlangeWidthTopOffset0 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("FlangeWidthTopOffset",0).CreateInvokableMethod();
            _FlangeWidthTopOffset1 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("FlangeWidthTopOffset",1).CreateInvokableMethod();
            _FlangeThicknessTop0 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("FlangeThicknessTop",0).CreateInvokableMethod();
            _FlangeThicknessTop1 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("FlangeThicknessTop",1).CreateInvokableMethod();
            _FlangeWidthBottom0 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("FlangeWidthBottom",0).CreateInvokableMethod();
            _FlangeWidthBottom1 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("FlangeWidthBottom",1).CreateInvokableMethod();
            _FlangeWidthBottomOffset0 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("FlangeWidthBottomOffset",0).CreateInvokableMethod();
            _FlangeWidthBottomOffset1 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("FlangeWidthBottomOffset",1).CreateInvokableMethod();
            _FlangeThicknessBottom0 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("FlangeThicknessBottom",0).CreateInvokableMethod();
            _FlangeThicknessBottom1 = CppTypeSectionUnsymmetricalIorH.GetNamedMethod("FlangeThicknessBottom",1).CreateInvokableMethod();
        }

        /// <summary>
                /// Constructor for internal use
        /// </summary>
        protected SectionUnsymmetricalIorH(CppHandle handle) : base(new CppHandle(0))
        {
            // Keeps the given pointer as is; the factory registered above builds wrappers through
            // this constructor.
            this.handleSectionUnsymmetricalIorH = handle.handle;
        }
        /// <summary>
        /// All eight parameters are doubles and go to the native constructor by position, so
        /// swapping two arguments still compiles but changes which dimension gets which value.
        /// Example: height 2.0 becomes the bits 0x4000000000000000, and 0.5 becomes
        /// 0x3FE0000000000000.
        /// </summary>
        public  SectionUnsymmetricalIorH(double height,double webThickness,double flangeWidthTop,double flangeWidthTopOffset,double flangeThicknessTop,double flangeWidthBottom,double flangeWidthBottomOffset,double flangeThicknessBottom) : base(new CppHandle(0))
        {
            this.handleSectionUnsymmetricalIorH =  _SectionUnsymmetricalIorH0.Invoke(BitConverter.DoubleToInt64Bits(height),BitConverter.DoubleToInt64Bits(webThickness),BitConverter.DoubleToInt64Bits(flangeWidthTop),BitConverter.DoubleToInt64Bits(flangeWidthTopOffset),BitConverter.DoubleToInt64Bits(flangeThicknessTop),BitConverter.DoubleToInt64Bits(flangeWidthBottom),BitConverter.DoubleToInt64Bits(flangeWidthBottomOffset),BitConverter.DoubleToInt64Bits(flangeThicknessBottom));
            // Must follow the assignment, since the upcast starts from
            // handleSectionUnsymmetricalIorH to set the inherited Section handle, which the base
            // constructor was given only as zero.
            CppClassHandler<SectionUnsymmetricalIorH>.TryUpcast(this, this.handleSectionUnsymmetricalIorH);
        }

        public double Height
        {
            // Int64BitsToDouble reverses the encoding, so a getter returns exactly the bits the
            // native side produced.
            get { return          BitConverter.Int64BitsToDouble(_Height1.Invoke(this.handleSectionUnsymmetricalIorH)); }
            set {  _Height0.Invoke(this.handleSectionUnsymmetricalIorH,BitConverter.DoubleToInt64Bits(value)); }
        }
        public double WebThickness
        {
            get { return          BitConverter.Int64BitsToDouble(_WebThickness1.Invoke(this.handleSectionUnsymmetricalIorH)); }
            set {  _WebThickness0.Invoke(this.handleSectionUnsymmetricalIorH,BitConverter.DoubleToInt64Bits(value)); }
        }
        public double FlangeWidthTop
        {
            get { return          BitConverter.Int64BitsToDouble(_FlangeWidthTop1.Invoke(this.handleSectionUnsymmetricalIorH)); }
            set {  _FlangeWidthTop0.Invoke(this.handleSectionUnsymmetricalIorH,BitConverter.DoubleToInt64Bits(value)); }
        }
        /// <summary>
        /// The offset is read and written only on the native side, like the other dimensions;
        /// nothing is validated or stored in the wrapper.
        /// </summary>
        public double FlangeWidthTopOffset
        {
            get { return          BitConverter.Int64BitsToDouble(_FlangeWidthTopOffset1.Invoke(this.handleSectionUnsymmetricalIorH)); }
            set {  _FlangeWidthTopOffset0.Invoke(this.handleSectionUnsymmetricalIorH,BitConverter.DoubleToInt64Bits(value)); }
        }
        public double FlangeThicknessTop
        {
            get { return          BitConverter.Int64BitsToDouble(_FlangeThicknessTop1.Invoke(this.handleSectionUnsymmetricalIorH)); }
            set {  _FlangeThicknessTop0.Invoke(this.handleSectionUnsymmetricalIorH,BitConverter.DoubleToInt64Bits(value)); }
        }
        public double FlangeWidthBottom
        {
            get { return          BitConverter.Int64BitsToDouble(_FlangeWidthBottom1.Invoke(this.handleSectionUnsymmetricalIorH)); }
            set {  _FlangeWidthBottom0.Invoke(this.handleSectionUnsymmetricalIorH,BitConverter.DoubleToInt64Bits(value)); }
        }
        public double FlangeWidthBottomOffset
        {
            get { return          BitConverter.Int64BitsToDouble(_FlangeWidthBottomOffset1.Invoke(this.handleSectionUnsymmetricalIorH)); }
            set {  _FlangeWidthBottomOffset0.Invoke(this.handleSectionUnsymmetricalIorH,BitConverter.DoubleToInt64Bits(value)); }
        }
        /// <summary>
        /// A setter followed by a getter makes two native calls, and the getter reports whatever
        /// the native object holds after the set.
        /// </summary>
        public double FlangeThicknessBottom
        {
            get { return          BitConverter.Int64BitsToDouble(_FlangeThicknessBottom1.Invoke(this.handleSectionUnsymmetricalIorH)); }
            set {  _FlangeThicknessBottom0.Invoke(this.handleSectionUnsymmetricalIorH,BitConverter.DoubleToInt64Bits(value)); }
        }


        public override void Dispose()
        {
            // Destroys the native SectionUnsymmetricalIorH part first; base.Dispose then handles
            // the Section part.
            _destructorSectionUnsymmetricalIorH.Invoke(this.handleSectionUnsymmetricalIorH);
            base.Dispose();
        }
    
    }
}
