// Stand-in for the native plugin "Sections.Plugin" (GALDALOR MoFa beam cross sections), which
// can't be had here. Registers, for Typelibrary_InitializePlugin("Sections.Plugin.dll"), the
// section types and the named members that GALDALOR.MoFa.Sections (013) looks up: constructors
// (overloads in the order 013 numbers them), each property as a setter (index 0) and a getter
// (index 1), and Section::Taper. Objects store every value they are given and return it. It also
// holds SectionVisitor, an interface callback type whose Visit calls back into managed code
// through a function table.
#include "ReflectionMarshalling.h"

#include <cstring>
#include <initializer_list>
#include <utility>

namespace rm
{
    static const char* const Dll = "Sections.Plugin.dll";
    static const char* const Namespace = "GALDALOR::MoFa::Sections::";

    static int64_t Bits(double value)
    {
        int64_t bits;
        memcpy(&bits, &value, sizeof bits);
        return bits;
    }

    static double Value(int64_t bits)
    {
        double value;
        memcpy(&value, &bits, sizeof value);
        return value;
    }

    static std::string Camel(const std::string& name)
    {
        std::string camel = name;
        camel[0] = (char)tolower(camel[0]);
        return camel;
    }

    static ArgumentDef ThisArgument(const TypeDef* type)
    {
        return ArgumentDef{ "this", type->cppTypeName + "*", type, &pointerAspect };
    }

    static ArgumentDef MemberArgument(const std::string& name, const MemberDef& member)
    {
        if (member.kind == MemberKind::Object)
            return ArgumentDef{ name, member.cppTypeName, member.objectType, &pointerAspect };
        return ArgumentDef{ name, member.cppTypeName, nullptr, member.kind == MemberKind::Double ? &doubleAspect : &enumAspect };
    }

    static MethodDef* AddMethod(TypeDef* type, const std::string& name, MethodType methodType)
    {
        MethodDef* method = new MethodDef();
        method->owner = type;
        method->name = name;
        method->methodType = methodType;
        method->returnCppTypeName = "void";
        method->returnType = nullptr;
        method->returnAspect = nullptr;
        method->transferOwnership = false;
        method->interfaceIndex = -1;
        method->body = nullptr;
        type->methods.emplace_back(method);
        return method;
    }

    static TypeDef* AddType(std::vector<TypeDef*>& types, const std::string& name, const TypeDef* baseType)
    {
        TypeDef* type = new TypeDef();
        type->name = name;
        type->cppTypeName = Namespace + name;
        type->dllName = Dll;
        type->baseType = baseType;
        type->isInterfaceCallback = false;
        types.push_back(type);
        return type;
    }

    static void AddDoubles(TypeDef* type, std::initializer_list<const char*> names)
    {
        for (const char* name : names)
            type->members.push_back(MemberDef{ name, MemberKind::Double, "double", nullptr, Bits(0.0) });
    }

    static void AddEnum(TypeDef* type, const std::string& name, const std::string& enumName)
    {
        type->members.push_back(MemberDef{ name, MemberKind::Enum, Namespace + enumName, nullptr, 0 });
    }

    // One constructor overload; each argument is named and sets the listed members.
    static void AddConstructor(TypeDef* type, std::initializer_list<std::pair<const char*, std::vector<std::string>>> arguments)
    {
        MethodDef* method = AddMethod(type, type->name, Constructor);
        method->returnCppTypeName = type->cppTypeName + "*";
        method->returnType = type;
        method->returnAspect = &pointerAspect;
        method->transferOwnership = true;
        method->documentation = "Creates a " + type->name + ".";
        for (const auto& argument : arguments)
        {
            method->arguments.push_back(MemberArgument(argument.first, *FindMember(type, argument.second[0])));
            method->constructorMembers.push_back(argument.second);
        }
    }

    // A constructor whose arguments are the named members, in order.
    static void AddMemberConstructor(TypeDef* type, std::initializer_list<const char*> members)
    {
        MethodDef* method = AddMethod(type, type->name, Constructor);
        method->returnCppTypeName = type->cppTypeName + "*";
        method->returnType = type;
        method->returnAspect = &pointerAspect;
        method->transferOwnership = true;
        method->documentation = "Creates a " + type->name + ".";
        for (const char* name : members)
        {
            method->arguments.push_back(MemberArgument(Camel(name), *FindMember(type, name)));
            method->constructorMembers.push_back({ name });
        }
    }

    // Setter (named overload 0) and getter (overload 1) of every member the type declares.
    static void AddProperties(TypeDef* type)
    {
        for (const MemberDef& member : type->members)
        {
            MethodDef* setter = AddMethod(type, member.name, PropertySet);
            setter->member = member.name;
            setter->documentation = "Sets " + member.name + ".";
            setter->arguments.push_back(ThisArgument(type));
            setter->arguments.push_back(MemberArgument("value", member));

            MethodDef* getter = AddMethod(type, member.name, PropertyGet);
            getter->member = member.name;
            getter->documentation = "Gets " + member.name + ".";
            getter->arguments.push_back(ThisArgument(type));
            getter->returnCppTypeName = member.cppTypeName;
            getter->returnType = member.objectType;
            getter->returnAspect = member.kind == MemberKind::Object ? &pointerAspect : member.kind == MemberKind::Double ? &doubleAspect : &enumAspect;
            getter->transferOwnership = member.kind == MemberKind::Object;
        }
    }

    // A new section of the same type, each dimension taken from this one and moved toward the
    // other's by the factor (0 gives this one, 1 the other); enums and the general section are
    // this one's.
    static int64_t Taper(const MethodDef& method, const int64_t* arguments)
    {
        Ref* self = GetRef(arguments[0], method.owner);
        if (self == nullptr)
            return 0;
        Ref* other = GetRef(arguments[1], method.owner);
        if (other == nullptr)
            return 0;
        const TypeDef* type = self->object->type;
        if (other->object->type != type)
        {
            SetError("Unable to taper a " + type->name + " to a " + other->object->type->name);
            return 0;
        }
        double factor = Value(arguments[2]);
        std::shared_ptr<Object> result = std::make_shared<Object>(*self->object);
        for (const TypeDef* owner = type; owner != nullptr; owner = owner->baseType)
            for (const MemberDef& member : owner->members)
                if (member.kind == MemberKind::Double)
                {
                    double from = Value(self->object->values[member.name]);
                    double to = Value(other->object->values[member.name]);
                    result->values[member.name] = Bits(from + (to - from) * factor);
                }
        return NewRef(result, method.owner);
    }

    static std::vector<TypeDef*> BuildSectionsPlugin()
    {
        std::vector<TypeDef*> types;

        TypeDef* section = AddType(types, "Section", nullptr);
        TypeDef* general = AddType(types, "SectionGeneral", section);
        section->members.push_back(MemberDef{ "ShearFactorY", MemberKind::Double, "double", nullptr, Bits(1.0) });
        section->members.push_back(MemberDef{ "ShearFactorZ", MemberKind::Double, "double", nullptr, Bits(1.0) });
        AddEnum(section, "FabricationMethod", "FabricationMethod");
        section->members.push_back(MemberDef{ "GeneralSection", MemberKind::Object, general->cppTypeName + "*", general, 0 });
        MethodDef* taper = AddMethod(section, "Taper", MemberFunction);
        taper->documentation = "Interpolates between this section and another of the same type.";
        taper->arguments.push_back(ThisArgument(section));
        taper->arguments.push_back(ArgumentDef{ "other", section->cppTypeName + "*", section, &pointerAspect });
        taper->arguments.push_back(ArgumentDef{ "param", "double", nullptr, &doubleAspect });
        taper->returnCppTypeName = section->cppTypeName + "*";
        taper->returnType = section;
        taper->returnAspect = &pointerAspect;
        taper->transferOwnership = true;
        taper->body = Taper;
        AddProperties(section);

        AddDoubles(general, { "Area", "Ix", "Iy", "Iz", "Iyz", "Wxmin", "Wymin", "Wzmin", "Shary", "Sharz", "Shceny", "Shcenz", "Sy", "Sz", "Wpy", "Wpz" });
        AddEnum(general, "GeneralPropertiesAlgorithm", "GeneralPropertiesAlgorithm");
        AddMemberConstructor(general, {});
        AddMemberConstructor(general, { "Area", "Ix", "Iy", "Iz", "Iyz", "Wxmin", "Wymin", "Wzmin", "Shary", "Sharz", "Shceny", "Shcenz", "Sy", "Sz", "Wpy", "Wpz", "FabricationMethod", "GeneralPropertiesAlgorithm" });
        AddProperties(general);

        TypeDef* bar = AddType(types, "SectionBar", section);
        AddDoubles(bar, { "Width", "Height" });
        AddMemberConstructor(bar, { "Height", "Width" });
        AddProperties(bar);

        TypeDef* box = AddType(types, "SectionBox", section);
        AddDoubles(box, { "Width", "Height", "WebThickness", "FlangeThicknessTop", "FlangeThicknessBottom" });
        AddMemberConstructor(box, { "Height", "Width", "WebThickness", "FlangeThicknessTop", "FlangeThicknessBottom" });
        AddConstructor(box, { { "height", { "Height" } }, { "width", { "Width" } }, { "webThickness", { "WebThickness" } }, { "flangeThickness", { "FlangeThicknessTop", "FlangeThicknessBottom" } } });
        AddProperties(box);

        TypeDef* boxedPlateGirder = AddType(types, "SectionBoxedPlateGirder", section);
        AddDoubles(boxedPlateGirder, { "Height", "Width", "WebThickness", "OuterWebThickness", "FlangeThickness", "FilletRadius" });
        AddMemberConstructor(boxedPlateGirder, { "Height", "Width", "WebThickness", "OuterWebThickness", "FlangeThickness", "FilletRadius" });
        AddProperties(boxedPlateGirder);

        TypeDef* channel = AddType(types, "SectionChannel", section);
        AddDoubles(channel, { "Height", "FlangeWidth", "WebThickness", "FlangeThickness" });
        AddEnum(channel, "WebOrientation", "WebOrientation");
        AddDoubles(channel, { "FilletRadius" });
        AddMemberConstructor(channel, { "Height", "FlangeWidth", "WebThickness", "FlangeThickness", "WebOrientation" });
        AddMemberConstructor(channel, { "Height", "FlangeWidth", "WebThickness", "FlangeThickness", "FilletRadius", "WebOrientation" });
        AddProperties(channel);

        TypeDef* cone = AddType(types, "SectionCone", section);
        AddDoubles(cone, { "OverrideThickness", "DynamicThicknessParameter" });
        AddMemberConstructor(cone, { "OverrideThickness", "DynamicThicknessParameter" });
        AddProperties(cone);

        TypeDef* doubleWebPlateGirder = AddType(types, "SectionDoubleWebPlateGirder", section);
        AddDoubles(doubleWebPlateGirder, { "Height", "FlangeWidth", "WebThickness", "WebSpacing", "FlangeThickness", "FilletRadius", "FilletRadiusInner" });
        AddMemberConstructor(doubleWebPlateGirder, { "Height", "FlangeWidth", "WebThickness", "WebSpacing", "FlangeThickness", "FilletRadius" });
        AddMemberConstructor(doubleWebPlateGirder, { "Height", "FlangeWidth", "WebThickness", "WebSpacing", "FlangeThickness", "FilletRadius", "FilletRadiusInner" });
        AddProperties(doubleWebPlateGirder);

        TypeDef* iOrH = AddType(types, "SectionIorH", section);
        AddDoubles(iOrH, { "Height", "WebThickness", "FlangeThicknessTop", "FlangeThicknessBottom", "FlangeWidthTop", "FlangeWidthBottom", "FilletRadius" });
        AddMemberConstructor(iOrH, { "Height", "WebThickness", "FlangeWidthTop", "FlangeThicknessTop", "FlangeWidthBottom", "FlangeThicknessBottom", "FilletRadius" });
        AddConstructor(iOrH, { { "height", { "Height" } }, { "width", { "FlangeWidthTop", "FlangeWidthBottom" } }, { "webThickness", { "WebThickness" } }, { "flangeThickness", { "FlangeThicknessTop", "FlangeThicknessBottom" } }, { "filletRadius", { "FilletRadius" } } });
        AddProperties(iOrH);

        TypeDef* l = AddType(types, "SectionL", section);
        AddDoubles(l, { "Height", "FlangeWidth", "WebThickness", "FlangeThickness" });
        AddEnum(l, "WebOrientation", "WebOrientation");
        AddMemberConstructor(l, { "Height", "FlangeWidth", "WebThickness", "FlangeThickness", "WebOrientation" });
        AddProperties(l);

        TypeDef* pipe = AddType(types, "SectionPipe", section);
        AddDoubles(pipe, { "OuterDiameter", "Thickness" });
        AddMemberConstructor(pipe, { "OuterDiameter", "Thickness" });
        AddProperties(pipe);

        TypeDef* unsymmetricalIorH = AddType(types, "SectionUnsymmetricalIorH", section);
        AddDoubles(unsymmetricalIorH, { "Height", "WebThickness", "FlangeWidthTop", "FlangeWidthTopOffset", "FlangeThicknessTop", "FlangeWidthBottom", "FlangeWidthBottomOffset", "FlangeThicknessBottom" });
        AddMemberConstructor(unsymmetricalIorH, { "Height", "WebThickness", "FlangeWidthTop", "FlangeWidthTopOffset", "FlangeThicknessTop", "FlangeWidthBottom", "FlangeWidthBottomOffset", "FlangeThicknessBottom" });
        AddProperties(unsymmetricalIorH);

        // Made by the constructor from a function table and a managed callback instance.
        TypeDef* visitor = AddType(types, "SectionVisitor", nullptr);
        visitor->isInterfaceCallback = true;
        MethodDef* visitorConstructor = AddMethod(visitor, "SectionVisitor", Constructor);
        visitorConstructor->documentation = "Creates a SectionVisitor that calls back through a function table.";
        visitorConstructor->arguments.push_back(ArgumentDef{ "functionTable", "FunctionTable*", nullptr, &pointerAspect });
        visitorConstructor->arguments.push_back(ArgumentDef{ "callbackInstance", "CallbackInstance*", nullptr, &pointerAspect });
        visitorConstructor->returnCppTypeName = visitor->cppTypeName + "*";
        visitorConstructor->returnType = visitor;
        visitorConstructor->returnAspect = &pointerAspect;
        visitorConstructor->transferOwnership = true;
        MethodDef* visit = AddMethod(visitor, "Visit", MemberFunction);
        visit->documentation = "Visits a section; the callback gets the callback instance and the section.";
        visit->arguments.push_back(ThisArgument(visitor));
        visit->arguments.push_back(ArgumentDef{ "section", section->cppTypeName + "*", section, &pointerAspect });
        visit->returnCppTypeName = "int64_t";
        visit->interfaceIndex = 0;

        return types;
    }

    const std::vector<TypeDef*>* FindPlugin(const std::string& pluginName)
    {
        static const std::vector<TypeDef*> sections = BuildSectionsPlugin();
        if (pluginName == Dll)
            return &sections;
        return nullptr;
    }
}
