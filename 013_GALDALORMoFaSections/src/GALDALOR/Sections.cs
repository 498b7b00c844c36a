/*
 * Wraps two native section types in managed classes that hold a raw 64-bit handle and forward
 * every property read and write to native methods looked up by name and overload index. Each
 * class's static constructor resolves its native type and the shared base type, registers
 * down-cast and up-cast conversions with the generic class handlers, and binds one invokable
 * method per native overload. Public constructors create the native object, store its handle, then
 * call TryUpcast so the registered upcasting lambda can fill the base-class handle. Doubles cross
 * the boundary as their raw Int64 bit patterns and enums as Int64 values. Dispose runs the derived
 * native destructor before the base class's Dispose.
 */
using System;
using Reflection.Marshalling.Core;

namespace GALDALOR
{
    namespace MoFa
    {
        namespace Sections
        {
            /// <summary>
            /// Managed wrapper whose sixteen double properties and one enum property each call into
            /// the native object on every access; no value is cached on the managed side, so two
            /// reads in a row make two native calls.
            /// </summary>
            public class SectionGeneral : Section
            {
                /// <summary>
                /// Handle of the native object as this type sees it. Every property passes it as
                /// the first argument. It is kept apart from the inherited handleSection, which the
                /// upcasting lambda derives from it through the native up-cast converter.
                /// </summary>
                protected long handleSectionGeneral;

                /// <summary>
                /// Filled once in the static constructor and shared by all instances. The numeric
                /// suffix is the overload index given to GetNamedMethod; for each property pair,
                /// index 0 is the setter that takes a value and index 1 is the getter.
                /// </summary>
                private static CppInvokableMethod _destructorSectionGeneral;
                private static CppInvokableMethod _SectionGeneral0;
                private static CppInvokableMethod _SectionGeneral1;
                private static CppInvokableMethod _Area0;
                private static CppInvokableMethod _Area1;
                private static CppInvokableMethod _Ix0;
                private static CppInvokableMethod _Ix1;
                private static CppInvokableMethod _Iy0;
                private static CppInvokableMethod _Iy1;
                private static CppInvokableMethod _Iz0;
                private static CppInvokableMethod _Iz1;
                private static CppInvokableMethod _Iyz0;
                private static CppInvokableMethod _Iyz1;
                private static CppInvokableMethod _Wxmin0;
                private static CppInvokableMethod _Wxmin1;
                private static CppInvokableMethod _Wymin0;
                private static CppInvokableMethod _Wymin1;
                private static CppInvokableMethod _Wzmin0;
                private static CppInvokableMethod _Wzmin1;
                private static CppInvokableMethod _Shary0;
                private static CppInvokableMethod _Shary1;
                private static CppInvokableMethod _Sharz0;
                private static CppInvokableMethod _Sharz1;
                private static CppInvokableMethod _Shceny0;
                private static CppInvokableMethod _Shceny1;
                private static CppInvokableMethod _Shcenz0;
                private static CppInvokableMethod _Shcenz1;
                private static CppInvokableMethod _Sy0;
                private static CppInvokableMethod _Sy1;
                private static CppInvokableMethod _Sz0;
                private static CppInvokableMethod _Sz1;
                private static CppInvokableMethod _Wpy0;
                private static CppInvokableMethod _Wpy1;
                private static CppInvokableMethod _Wpz0;
                private static CppInvokableMethod _Wpz1;
                private static CppInvokableMethod _GeneralPropertiesAlgorithm0;
                private static CppInvokableMethod _GeneralPropertiesAlgorithm1;

                /// <summary>
                /// The body is empty on purpose: C# runs a class's explicit static constructor
                /// before any static member is used, so calling this is enough to make sure the
                /// conversions and native methods below are registered before any handle of this
                /// type is wrapped.
                /// </summary>
                internal static void EnsureRegistered()
                {
                }

                /// <summary>
                /// The order matters: the converters must exist before the lambdas that capture
                /// them are registered, and all method fields must be bound before any instance is
                /// created or any property is used.
                /// </summary>
                static SectionGeneral()
                {
                    // Both native types are found by their registered names; the base type is
                    // needed because conversions are built in both directions between it and this
                    // type.
                    CppType cppType = ModuleInitializer.typeLibrary.GetTypeFromName("SectionGeneral");
                    CppType cppBaseType = ModuleInitializer.typeLibrary.GetTypeFromName("Section");

                    // The down-cast converter turns a Section handle into a SectionGeneral handle
                    // and returns zero when the object is of another type; the up-cast converter
                    // goes the other way and is used by the upcasting lambda below.
                    CppInvokableMethod converterFromSectionToSectionGeneral = cppBaseType.CreateDownCastConversion(cppType);
                    CppInvokableMethod converterFromSectionGeneralToSection = cppType.CreateUpCastConversion(cppBaseType);
                    // Lets the generic handler build a wrapper from a bare handle. It goes through
                    // the protected constructor, which only stores the handle and makes no native
                    // call.
                    CppClassHandler<SectionGeneral>.RegisterConstructorFromHandle(handle=>new SectionGeneral(new CppHandle(handle)));
                    // The handler reads this type's own handle, not handleSection, when it needs
                    // the native pointer of a SectionGeneral wrapper.
                    CppClassHandler<SectionGeneral>.SetHandleGetter(value=>value.handleSectionGeneral);

                    // Adds this type to the downcasters kept for Section, so a plain Section
                    // handle can be turned into a SectionGeneral wrapper when the native down-cast
                    // succeeds.
                    CppClassHandler<Section>.AddDowncasting(
                        (handle, performUpcast)=>{
                            long upcastHandle=converterFromSectionToSectionGeneral.Invoke(handle);
                            // A zero result from the native down-cast means the handle is not a
                            // SectionGeneral, so null is returned and the next registered
                            // downcaster can try. A wrapper already registered for the converted
                            // handle is reused before a new one is built around it.
                            return upcastHandle!=0?(CppClassHandler<SectionGeneral>.TryDowncast(upcastHandle, false)??new SectionGeneral(new CppHandle(upcastHandle))):null;;
                        }
                    );

                    // Run from TryUpcast in the public constructors. It derives the base handle
                    // from the new derived handle, stores it in handleSection so inherited members
                    // have a valid pointer, then continues the chain with Section's own TryUpcast.
                    // Returning true reports the step as done.
                    CppClassHandler<SectionGeneral>.SetUpcasting(
                        (value, handle)=>{
                            value.handleSection=converterFromSectionGeneralToSection.Invoke(handle);
                            CppClassHandler<Section>.TryUpcast(value, value.handleSection);
                            return true;
                        }
                    );

                    // The destructor is bound to this type's native handle and is called only from
                    // Dispose.
                    _destructorSectionGeneral = cppType.CreateDestructor();
                    // Overload 0 takes no arguments and overload 1 takes the eighteen arguments of
                    // the long public constructor; each constructor relies on this exact index.
                    _SectionGeneral0 = cppType.GetNamedMethod("SectionGeneral",0).CreateInvokableMethod();
                    _SectionGeneral1 = cppType.GetNamedMethod("SectionGeneral",1).CreateInvokableMethod();
                    // From here on, each property binds two overloads of the same native name: 0
                    // receives the handle and a value, 1 receives only the handle and returns the
                    // value's bits. The getters and setters below depend on this pairing.
                    _Area0 = cppType.GetNamedMethod("Area",0).CreateInvokableMethod();
                    _Area1 = cppType.GetNamedMethod("Area",1).CreateInvokableMethod();
                    _Ix0 = cppType.GetNamedMethod("Ix",0).CreateInvokableMethod();
                    _Ix1 = cppType.GetNamedMethod("Ix",1).CreateInvokableMethod();
                    _Iy0 = cppType.GetNamedMethod("Iy",0).CreateInvokableMethod();
                    _Iy1 = cppType.GetNamedMethod("Iy",1).CreateInvokableMethod();
                    _Iz0 = cppType.GetNamedMethod("Iz",0).CreateInvokableMethod();
                    _Iz1 = cppType.GetNamedMethod("Iz",1).CreateInvokableMethod();
                    _Iyz0 = cppType.GetNamedMethod("Iyz",0).CreateInvokableMethod();
                    _Iyz1 = cppType.GetNamedMethod("Iyz",1).CreateInvokableMethod();
                    _Wxmin0 = cppType.GetNamedMethod("Wxmin",0).CreateInvokableMethod();
                    _Wxmin1 = cppType.GetNamedMethod("Wxmin",1).CreateInvokableMethod();
                    _Wymin0 = cppType.GetNamedMethod("Wymin",0).CreateInvokableMethod();
                    _Wymin1 = cppType.GetNamedMethod("Wymin",1).CreateInvokableMethod();
                    _Wzmin0 = cppType.GetNamedMethod("Wzmin",0).CreateInvokableMethod();
                    _Wzmin1 = cppType.GetNamedMethod("Wzmin",1).CreateInvokableMethod();
                    _Shary0 = cppType.GetNamedMethod("Shary",0).CreateInvokableMethod();
                    _Shary1 = cppType.GetNamedMethod("Shary",1).CreateInvokableMethod();
                    _Sharz0 = cppType.GetNamedMethod("Sharz",0).CreateInvokableMethod();
                    _Sharz1 = cppType.GetNamedMethod("Sharz",1).CreateInvokableMethod();
                    _Shceny0 = cppType.GetNamedMethod("Shceny",0).CreateInvokableMethod();
                    _Shceny1 = cppType.GetNamedMethod("Shceny",1).CreateInvokableMethod();
                    _Shcenz0 = cppType.GetNamedMethod("Shcenz",0).CreateInvokableMethod();
                    _Shcenz1 = cppType.GetNamedMethod("Shcenz",1).CreateInvokableMethod();
                    _Sy0 = cppType.GetNamedMethod("Sy",0).CreateInvokableMethod();
                    _Sy1 = cppType.GetNamedMethod("Sy",1).CreateInvokableMethod();
                    _Sz0 = cppType.GetNamedMethod("Sz",0).CreateInvokableMethod();
                    _Sz1 = cppType.GetNamedMethod("Sz",1).CreateInvokableMethod();
                    _Wpy0 = cppType.GetNamedMethod("Wpy",0).CreateInvokableMethod();
                    _Wpy1 = cppType.GetNamedMethod("Wpy",1).CreateInvokableMethod();
                    _Wpz0 = cppType.GetNamedMethod("Wpz",0).CreateInvokableMethod();
                    _Wpz1 = cppType.GetNamedMethod("Wpz",1).CreateInvokableMethod();
                    _GeneralPropertiesAlgorithm0 = cppType.GetNamedMethod("GeneralPropertiesAlgorithm",0).CreateInvokableMethod();
                    _GeneralPropertiesAlgorithm1 = cppType.GetNamedMethod("GeneralPropertiesAlgorithm",1).CreateInvokableMethod();
                }

                /// <summary>
                /// Used when wrapping an existing native object. The base gets a zero handle, and
                /// only this type's handle is stored; TryUpcast is not called, so handleSection is
                /// not filled by this constructor.
                /// </summary>
                protected SectionGeneral(CppHandle handle) : base(new CppHandle(0))
                {
                    handleSectionGeneral = handle.handle;
                }

                /// <summary>
                /// Creates a native object through the parameterless overload, then TryUpcast runs
                /// the upcasting lambda, which needs handleSectionGeneral already set.
                /// </summary>
                public SectionGeneral() : base(new CppHandle(0))
                {
                    handleSectionGeneral=_SectionGeneral0.Invoke();
                    CppClassHandler<SectionGeneral>.TryUpcast(this, handleSectionGeneral);
                }

                /// <summary>
                /// Arguments go to the native overload by position, so their order here has to stay
                /// the same as the native order. The fabrication method is only passed at creation;
                /// this class exposes no property for it.
                /// </summary>
                public SectionGeneral(double area, double ix, double iy, double iz, double iyz, double wxmin, double wymin, double wzmin, double shary, double sharz, double shceny, double shcenz, double sy, double sz, double wpy, double wpz, FabricationMethod fabricationMethod, GeneralPropertiesAlgorithm generalPropertiesAlgorithm) : base(new CppHandle(0))
                {
                    // Each double is sent as its raw IEEE bit pattern, not as a converted integer:
                    // 1.0 becomes 0x3FF0000000000000, and the native side reads the same bits back
                    // as 1.0. Enum values are cast straight to Int64.
                    handleSectionGeneral=_SectionGeneral1.Invoke(BitConverter.DoubleToInt64Bits(area), BitConverter.DoubleToInt64Bits(ix), BitConverter.DoubleToInt64Bits(iy), BitConverter.DoubleToInt64Bits(iz), BitConverter.DoubleToInt64Bits(iyz), BitConverter.DoubleToInt64Bits(wxmin), BitConverter.DoubleToInt64Bits(wymin), BitConverter.DoubleToInt64Bits(wzmin), BitConverter.DoubleToInt64Bits(shary), BitConverter.DoubleToInt64Bits(sharz), BitConverter.DoubleToInt64Bits(shceny), BitConverter.DoubleToInt64Bits(shcenz), BitConverter.DoubleToInt64Bits(sy), BitConverter.DoubleToInt64Bits(sz), BitConverter.DoubleToInt64Bits(wpy), BitConverter.DoubleToInt64Bits(wpz), (Int64)fabricationMethod, (Int64)generalPropertiesAlgorithm);
                    // Upcasting happens last because the lambda converts the handle passed here
                    // into the base handle.
                    CppClassHandler<SectionGeneral>.TryUpcast(this, handleSectionGeneral);
                }

                /// <summary>
                /// The getter calls overload 1 and turns the returned Int64 back into a double bit
                /// for bit; the setter sends the value through overload 0. For example, setting 2.5
                /// sends 0x4004000000000000, and reading returns 2.5 only if the native side stored
                /// it unchanged.
                /// </summary>
                public double Area
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Area1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Area0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                /// <summary>
                /// The Get and Set methods call the property, so they make the same native calls
                /// and give the same results as using the property directly.
                /// </summary>
                public double GetArea()
                {
                    return Area;
                }
                public void SetArea(double area)
                {
                    Area = area;
                }

                /// <summary>
                /// Same pattern as Area: every get or set is one native call using this type's
                /// handle, with the double carried as its Int64 bit pattern.
                /// </summary>
                public double Ix
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Ix1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Ix0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetIx()
                {
                    return Ix;
                }
                public void SetIx(double value)
                {
                    Ix = value;
                }

                public double Iy
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Iy1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Iy0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetIy()
                {
                    return Iy;
                }
                public void SetIy(double value)
                {
                    Iy = value;
                }

                public double Iz
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Iz1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Iz0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetIz()
                {
                    return Iz;
                }
                public void SetIz(double value)
                {
                    Iz = value;
                }

                public double Iyz
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Iyz1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Iyz0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetIyz()
                {
                    return Iyz;
                }
                public void SetIyz(double value)
                {
                    Iyz = value;
                }

                /// <summary>
                /// The following properties repeat the getter-on-1, setter-on-0 pairing; a wrong
                /// index in the static constructor would send a value to the getter or read through
                /// the setter.
                /// </summary>
                public double Wxmin
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Wxmin1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Wxmin0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetWxmin()
                {
                    return Wxmin;
                }
                public void SetWxmin(double value)
                {
                    Wxmin = value;
                }

                public double Wymin
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Wymin1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Wymin0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetWymin()
                {
                    return Wymin;
                }
                public void SetWymin(double value)
                {
                    Wymin = value;
                }

                public double Wzmin
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Wzmin1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Wzmin0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetWzmin()
                {
                    return Wzmin;
                }
                public void SetWzmin(double value)
                {
                    Wzmin = value;
                }

                public double Shary
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Shary1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Shary0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetShary()
                {
                    return Shary;
                }
                public void SetShary(double value)
                {
                    Shary = value;
                }

                public double Sharz
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Sharz1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Sharz0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetSharz()
                {
                    return Sharz;
                }
                public void SetSharz(double value)
                {
                    Sharz = value;
                }

                public double Shceny
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Shceny1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Shceny0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetShceny()
                {
                    return Shceny;
                }
                public void SetShceny(double value)
                {
                    Shceny = value;
                }

                public double Shcenz
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Shcenz1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Shcenz0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetShcenz()
                {
                    return Shcenz;
                }
                public void SetShcenz(double value)
                {
                    Shcenz = value;
                }

                /// <summary>
                /// Also stored only on the native side; after a set, a read returns whatever the
                /// native getter reports.
                /// </summary>
                public double Sy
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Sy1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Sy0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetSy()
                {
                    return Sy;
                }
                public void SetSy(double value)
                {
                    Sy = value;
                }

                public double Sz
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Sz1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Sz0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetSz()
                {
                    return Sz;
                }
                public void SetSz(double value)
                {
                    Sz = value;
                }

                public double Wpy
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Wpy1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Wpy0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetWpy()
                {
                    return Wpy;
                }
                public void SetWpy(double value)
                {
                    Wpy = value;
                }

                public double Wpz
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Wpz1.Invoke(handleSectionGeneral));
                    }
                    set
                    {
                        _Wpz0.Invoke(handleSectionGeneral, BitConverter.DoubleToInt64Bits(value));
                    }
                }
                public double GetWpz()
                {
                    return Wpz;
                }
                public void SetWpz(double value)
                {
                    Wpz = value;
                }

                /// <summary>
                /// The enum crosses the boundary as a plain Int64 in both directions with no range
                /// check, so a native value outside the defined members still casts to
                /// GeneralPropertiesAlgorithm without an error.
                /// </summary>
                public GeneralPropertiesAlgorithm GeneralPropertiesAlgorithm
                {
                    get
                    {
                        return (GeneralPropertiesAlgorithm)_GeneralPropertiesAlgorithm1.Invoke(handleSectionGeneral);
                    }
                    set
                    {
                        _GeneralPropertiesAlgorithm0.Invoke(handleSectionGeneral, (Int64)value);
                    }
                }

                /// <summary>
                /// The native destructor for this type's handle runs first, then the base class's
                /// Dispose. The wrapper should not be used after this, because every property would
                /// still pass the same handle.
                /// </summary>
                public override void Dispose()
                {
                    _destructorSectionGeneral.Invoke(handleSectionGeneral);
                    base.Dispose();
                }

            }

            /// <summary>
            /// Managed wrapper with the same handle and registration scheme as SectionGeneral,
            /// exposing seven double properties through paired native getters and setters, with no
            /// Get or Set methods.
            /// </summary>
            public class SectionIorH : Section
            {
                /// <summary>
                /// This type's native handle, passed to every property call; handleSection is
                /// derived from it during upcasting.
                /// </summary>
                protected long handleSectionIorH;

                /// <summary>
                /// Bound once in the static constructor. Unlike SectionGeneral, both constructor
                /// overloads take arguments: index 0 takes seven and index 1 takes five.
                /// </summary>
                private static CppInvokableMethod _destructorSectionIorH;
                private static CppInvokableMethod _SectionIorH0;
                private static CppInvokableMethod _SectionIorH1;
                private static CppInvokableMethod _Height0;
                private static CppInvokableMethod _Height1;
                private static CppInvokableMethod _WebThickness0;
                private static CppInvokableMethod _WebThickness1;
                private static CppInvokableMethod _FlangeThicknessTop0;
                private static CppInvokableMethod _FlangeThicknessTop1;
                private static CppInvokableMethod _FlangeThicknessBottom0;
                private static CppInvokableMethod _FlangeThicknessBottom1;
                private static CppInvokableMethod _FlangeWidthTop0;
                private static CppInvokableMethod _FlangeWidthTop1;
                private static CppInvokableMethod _FlangeWidthBottom0;
                private static CppInvokableMethod _FlangeWidthBottom1;
                private static CppInvokableMethod _FilletRadius0;
                private static CppInvokableMethod _FilletRadius1;

                /// <summary>
                /// Empty on purpose: calling it forces the static constructor to run, which
                /// registers the conversions and binds the native methods before any SectionIorH
                /// handle is wrapped.
                /// </summary>
                internal static void EnsureRegistered()
                {
                }

                /// <summary>
                /// Same order as in SectionGeneral: resolve both types, build the converters,
                /// register the handle-based constructor, the handle getter, the downcaster and the
                /// upcaster, then bind the methods.
                /// </summary>
                static SectionIorH()
                {
                    CppType cppType = ModuleInitializer.typeLibrary.GetTypeFromName("SectionIorH");
                    CppType cppBaseType = ModuleInitializer.typeLibrary.GetTypeFromName("Section");

                    // A zero result from the down-cast converter means the Section handle does not
                    // refer to a SectionIorH; the downcaster below checks for it.
                    CppInvokableMethod converterFromSectionToSectionIorH = cppBaseType.CreateDownCastConversion(cppType);
                    CppInvokableMethod converterFromSectionIorHToSection = cppType.CreateUpCastConversion(cppBaseType);
                    // Wraps an existing handle through the protected constructor, which makes no
                    // native call.
                    CppClassHandler<SectionIorH>.RegisterConstructorFromHandle(handle=>new SectionIorH(new CppHandle(handle)));
                    CppClassHandler<SectionIorH>.SetHandleGetter(value=>value.handleSectionIorH);

                    // Registered on the same Section handler as SectionGeneral's downcaster, so a
                    // Section handle can be matched against both types, each returning null when
                    // its own down-cast gives zero.
                    CppClassHandler<Section>.AddDowncasting(
                        (handle, performUpcast)=>{
                            long upcastHandle=converterFromSectionToSectionIorH.Invoke(handle);
                            // A zero result from the native down-cast means the handle is not a
                            // SectionIorH, so null is returned and the next registered downcaster
                            // can try. A wrapper already registered for the converted handle is
                            // reused before a new one is built around it.
                            return upcastHandle!=0?(CppClassHandler<SectionIorH>.TryDowncast(upcastHandle, false)??new SectionIorH(new CppHandle(upcastHandle))):null;;
                        }
                    );

                    // Called during construction through TryUpcast: computes the base handle,
                    // stores it in handleSection, and continues the chain on Section.
                    CppClassHandler<SectionIorH>.SetUpcasting(
                        (value, handle)=>{
                            value.handleSection=converterFromSectionIorHToSection.Invoke(handle);
                            CppClassHandler<Section>.TryUpcast(value, value.handleSection);
                            return true;
                        }
                    );

                    // Only Dispose calls this destructor.
                    _destructorSectionIorH = cppType.CreateDestructor();
                    // Overload 0 matches the seven-argument constructor and overload 1 the
                    // five-argument one; swapping these indexes would send arguments to the wrong
                    // native overload.
                    _SectionIorH0 = cppType.GetNamedMethod("SectionIorH",0).CreateInvokableMethod();
                    _SectionIorH1 = cppType.GetNamedMethod("SectionIorH",1).CreateInvokableMethod();
                    // As in SectionGeneral, each property's index 0 overload is its setter and
                    // index 1 its getter.
                    _Height0 = cppType.GetNamedMethod("Height",0).CreateInvokableMethod();
                    _Height1 = cppType.GetNamedMethod("Height",1).CreateInvokableMethod();
                    _WebThickness0 = cppType.GetNamedMethod("WebThickness",0).CreateInvokableMethod();
                    _WebThickness1 = cppType.GetNamedMethod("WebThickness",1).CreateInvokableMethod();
                    _FlangeThicknessTop0 = cppType.GetNamedMethod("FlangeThicknessTop",0).CreateInvokableMethod();
                    _FlangeThicknessTop1 = cppType.GetNamedMethod("FlangeThicknessTop",1).CreateInvokableMethod();
                    _FlangeThicknessBottom0 = cppType.GetNamedMethod("FlangeThicknessBottom",0).CreateInvokableMethod();
                    _FlangeThicknessBottom1 = cppType.GetNamedMethod("FlangeThicknessBottom",1).CreateInvokableMethod();
                    _FlangeWidthTop0 = cppType.GetNamedMethod("FlangeWidthTop",0).CreateInvokableMethod();
                    _FlangeWidthTop1 = cppType.GetNamedMethod("FlangeWidthTop",1).CreateInvokableMethod();
                    _FlangeWidthBottom0 = cppType.GetNamedMethod("FlangeWidthBottom",0).CreateInvokableMethod();
                    _FlangeWidthBottom1 = cppType.GetNamedMethod("FlangeWidthBottom",1).CreateInvokableMethod();
                    _FilletRadius0 = cppType.GetNamedMethod("FilletRadius",0).CreateInvokableMethod();
                    _FilletRadius1 = cppType.GetNamedMethod("FilletRadius",1).CreateInvokableMethod();
                }

                /// <summary>
                /// Wraps an existing native object: stores the handle only, with a zero handle for
                /// the base and no TryUpcast call.
                /// </summary>
                protected SectionIorH(CppHandle handle) : base(new CppHandle(0))
                {
                    handleSectionIorH = handle.handle;
                }

                /// <summary>
                /// Top and bottom flanges are given separately. The argument order here is width
                /// then thickness for each flange, which differs from the order in which the fields
                /// are declared; the native overload takes them by position, so this order must be
                /// kept.
                /// </summary>
                public SectionIorH(double height, double webThickness, double flangeWidthTop, double flangeThicknessTop, double flangeWidthBottom, double flangeThicknessBottom, double filletRadius) : base(new CppHandle(0))
                {
                    // Each double is passed as its raw bit pattern through BitConverter, so the
                    // native side gets the exact value with no rounding.
                    handleSectionIorH=_SectionIorH0.Invoke(BitConverter.DoubleToInt64Bits(height), BitConverter.DoubleToInt64Bits(webThickness), BitConverter.DoubleToInt64Bits(flangeWidthTop), BitConverter.DoubleToInt64Bits(flangeThicknessTop), BitConverter.DoubleToInt64Bits(flangeWidthBottom), BitConverter.DoubleToInt64Bits(flangeThicknessBottom), BitConverter.DoubleToInt64Bits(filletRadius));
                    // Runs after the handle is set so the upcasting lambda can derive
                    // handleSection from it.
                    CppClassHandler<SectionIorH>.TryUpcast(this, handleSectionIorH);
                }

                /// <summary>
                /// A symmetric form: one width and one flange thickness are passed instead of
                /// separate top and bottom values, and native overload 1 gets them in this
                /// positional order.
                /// </summary>
                public SectionIorH(double height, double width, double webThickness, double flangeThickness, double filletRadius) : base(new CppHandle(0))
                {
                    // The same bit-pattern conversion as the seven-argument constructor, with five
                    // values.
                    handleSectionIorH=_SectionIorH1.Invoke(BitConverter.DoubleToInt64Bits(height), BitConverter.DoubleToInt64Bits(width), BitConverter.DoubleToInt64Bits(webThickness), BitConverter.DoubleToInt64Bits(flangeThickness), BitConverter.DoubleToInt64Bits(filletRadius));
                    // Fills handleSection through the registered upcasting lambda after the native
                    // object exists.
                    CppClassHandler<SectionIorH>.TryUpcast(this, handleSectionIorH);
                }

                /// <summary>
                /// Read and written on the native object every time; the getter decodes the Int64
                /// bits returned by overload 1 back into a double.
                /// </summary>
                public double Height
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_Height1.Invoke(handleSectionIorH));
                    }
                    set
                    {
                        _Height0.Invoke(handleSectionIorH, BitConverter.DoubleToInt64Bits(value));
                    }
                }

                public double WebThickness
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_WebThickness1.Invoke(handleSectionIorH));
                    }
                    set
                    {
                        _WebThickness0.Invoke(handleSectionIorH, BitConverter.DoubleToInt64Bits(value));
                    }
                }

                /// <summary>
                /// Top and bottom flange values are separate native properties, so setting one
                /// leaves the other as it was unless the native setter changes it.
                /// </summary>
                public double FlangeThicknessTop
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_FlangeThicknessTop1.Invoke(handleSectionIorH));
                    }
                    set
                    {
                        _FlangeThicknessTop0.Invoke(handleSectionIorH, BitConverter.DoubleToInt64Bits(value));
                    }
                }

                public double FlangeThicknessBottom
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_FlangeThicknessBottom1.Invoke(handleSectionIorH));
                    }
                    set
                    {
                        _FlangeThicknessBottom0.Invoke(handleSectionIorH, BitConverter.DoubleToInt64Bits(value));
                    }
                }

                /// <summary>
                /// The same handle-plus-bits call pattern as the other properties; only the bound
                /// native overload differs.
                /// </summary>
                public double FlangeWidthTop
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_FlangeWidthTop1.Invoke(handleSectionIorH));
                    }
                    set
                    {
                        _FlangeWidthTop0.Invoke(handleSectionIorH, BitConverter.DoubleToInt64Bits(value));
                    }
                }

                public double FlangeWidthBottom
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_FlangeWidthBottom1.Invoke(handleSectionIorH));
                    }
                    set
                    {
                        _FlangeWidthBottom0.Invoke(handleSectionIorH, BitConverter.DoubleToInt64Bits(value));
                    }
                }

                /// <summary>
                /// Stored only on the native side, like every other property of this class.
                /// </summary>
                public double FilletRadius
                {
                    get
                    {
                        return BitConverter.Int64BitsToDouble(_FilletRadius1.Invoke(handleSectionIorH));
                    }
                    set
                    {
                        _FilletRadius0.Invoke(handleSectionIorH, BitConverter.DoubleToInt64Bits(value));
                    }
                }

                /// <summary>
                /// Destroys the native SectionIorH through this type's handle before handing over
                /// to the base class's Dispose; further property calls would reuse the same handle.
                /// </summary>
                public override void Dispose()
                {
                    _destructorSectionIorH.Invoke(handleSectionIorH);
                    base.Dispose();
                }

            }

        }
    }
}
