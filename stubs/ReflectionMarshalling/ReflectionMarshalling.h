// Stand-in for the native reflection runtime "Reflection.Marshalling" and its plugin
// "Sections.Plugin" (GALDALOR MoFa beam cross sections), which can't be had here.
// Shared declarations of the runtime (ReflectionMarshalling.cpp) and the plugin's type
// definitions (SectionsPlugin.cpp). Both are built into one shared library.
#pragma once

#include <cstdint>
#include <map>
#include <memory>
#include <string>
#include <vector>

namespace rm
{
    struct TypeDef;

    // Size, destructibility and pointer traits of an argument or return value.
    struct Aspect
    {
        int64_t size;
        bool triviallyDestructible;
        bool pointer;
    };

    extern const Aspect doubleAspect;
    extern const Aspect enumAspect;
    extern const Aspect pointerAspect;

    // Numbered as Reflection.Marshalling.Core.CppMethod.MethodTypeEnum.
    enum MethodType : int64_t
    {
        Constructor = 1,
        MemberFunction = 2,
        PropertyGet = 8,
        PropertySet = 16,
    };

    enum class MemberKind
    {
        Double,
        Enum,
        Object,
    };

    // A value held by every object of a type: doubles as their bits, enums as their number,
    // objects as a shared reference.
    struct MemberDef
    {
        std::string name;
        MemberKind kind;
        std::string cppTypeName;
        const TypeDef* objectType;
        int64_t defaultValue;
    };

    struct ArgumentDef
    {
        std::string name;
        std::string cppTypeName;
        const TypeDef* type;
        const Aspect* aspect;
    };

    struct MethodDef
    {
        const TypeDef* owner;
        std::string name;
        MethodType methodType;
        std::vector<ArgumentDef> arguments;
        std::string returnCppTypeName;
        const TypeDef* returnType;
        const Aspect* returnAspect;
        bool transferOwnership;
        std::string documentation;
        // Constructors: the members each argument sets.
        std::vector<std::vector<std::string>> constructorMembers;
        // Property accessors: the member read or written.
        std::string member;
        // Methods of an interface callback type: the slot in its function table, else -1.
        int64_t interfaceIndex;
        // Methods with a body of their own; the others are constructors and accessors.
        int64_t (*body)(const MethodDef& method, const int64_t* arguments);
    };

    struct TypeDef
    {
        std::string name;
        std::string cppTypeName;
        std::string dllName;
        const TypeDef* baseType;
        bool isInterfaceCallback;
        std::vector<MemberDef> members;
        std::vector<std::unique_ptr<MethodDef>> methods;
    };

    struct FunctionTable;
    struct CallbackInstance;

    // A native object; handles never point at it directly but at a Ref.
    struct Object
    {
        const TypeDef* type = nullptr;
        std::map<std::string, int64_t> values;
        std::map<std::string, std::shared_ptr<Object>> objects;
        std::shared_ptr<FunctionTable> functionTable;
        CallbackInstance* callbackInstance = nullptr;
        ~Object();
    };

    // What a handle points at: one reference to an object, seen as one of its types. Casts make
    // new references; a destructor releases one, and the object goes with the last.
    struct Ref
    {
        std::shared_ptr<Object> object;
        const TypeDef* view;
    };

    // The types that a plugin registers, or nullptr for an unknown plugin.
    const std::vector<TypeDef*>* FindPlugin(const std::string& pluginName);

    void SetError(const std::string& message);
    bool DerivesFrom(const TypeDef* type, const TypeDef* baseType);
    // The reference behind a handle when it is live and sees the object as type (or a type
    // derived from it); otherwise nullptr with the error set.
    Ref* GetRef(int64_t handle, const TypeDef* type);
    int64_t NewRef(const std::shared_ptr<Object>& object, const TypeDef* view);
    const MemberDef* FindMember(const TypeDef* type, const std::string& name);
}
