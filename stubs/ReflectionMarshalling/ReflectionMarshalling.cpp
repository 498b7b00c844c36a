// Stand-in for the native reflection runtime "Reflection.Marshalling", which can't be had here.
// Exports the C functions that Reflection.Marshalling.Core (003) calls: type libraries filled by
// plugins, types, methods, arguments, type aspects, invokable methods (methods, destructors and
// casts), function tables for interface callbacks, and the last-error slot. The one plugin it
// knows is Sections.Plugin (SectionsPlugin.cpp). Every handle is checked before use; a bad one
// sets the last error and returns the failure value the C# side expects.
#include "ReflectionMarshalling.h"

#include <cstdlib>
#include <cstring>
#include <mutex>
#include <set>
#include <utility>

#define EXPORT extern "C" __attribute__((visibility("default")))

namespace rm
{
    const Aspect doubleAspect = { 8, true, false };
    const Aspect enumAspect = { 4, true, false };
    const Aspect pointerAspect = { 8, true, true };

    typedef void (*Deleter)(int64_t handle);

    struct CallbackInstance
    {
        int64_t managedHandle;
        Deleter deleter;
        bool owned;
    };

    struct FunctionTable
    {
        const TypeDef* type;
        std::vector<const MethodDef*> methods;
        std::vector<void*> callbacks;
    };

    struct FunctionTableHandle
    {
        std::shared_ptr<FunctionTable> table;
    };

    struct TypeLibrary
    {
        std::vector<std::string> plugins;
        std::vector<const TypeDef*> types;
    };

    enum class InvokableKind
    {
        Method,
        Destructor,
        UpCast,
        DownCast,
    };

    struct Invokable
    {
        InvokableKind kind;
        const MethodDef* method;
        const TypeDef* type;
        const TypeDef* otherType;
    };

    static std::recursive_mutex mutex;
    static thread_local std::string lastError;
    static thread_local bool hasLastError = false;
    static std::set<TypeLibrary*> libraries;
    static std::set<Ref*> refs;
    static std::set<Invokable*> invokables;
    static std::set<FunctionTableHandle*> functionTables;
    static std::set<CallbackInstance*> callbackInstances;

    void SetError(const std::string& message)
    {
        lastError = message;
        hasLastError = true;
    }

    static void ClearError()
    {
        lastError.clear();
        hasLastError = false;
    }

    static char* Copy(const std::string& text)
    {
        // The marshaller frees a returned string with free().
        return strdup(text.c_str());
    }

    bool DerivesFrom(const TypeDef* type, const TypeDef* baseType)
    {
        for (; type != nullptr; type = type->baseType)
            if (type == baseType)
                return true;
        return false;
    }

    Ref* GetRef(int64_t handle, const TypeDef* type)
    {
        Ref* ref = reinterpret_cast<Ref*>(handle);
        if (refs.count(ref) == 0)
        {
            SetError("Invalid " + type->name + " handle " + std::to_string(handle));
            return nullptr;
        }
        if (!DerivesFrom(ref->view, type))
        {
            SetError("Handle " + std::to_string(handle) + " is a " + ref->view->name + ", not a " + type->name);
            return nullptr;
        }
        return ref;
    }

    int64_t NewRef(const std::shared_ptr<Object>& object, const TypeDef* view)
    {
        Ref* ref = new Ref{ object, view };
        refs.insert(ref);
        return reinterpret_cast<int64_t>(ref);
    }

    const MemberDef* FindMember(const TypeDef* type, const std::string& name)
    {
        for (; type != nullptr; type = type->baseType)
            for (const MemberDef& member : type->members)
                if (member.name == name)
                    return &member;
        return nullptr;
    }

    Object::~Object()
    {
        if (callbackInstance != nullptr)
        {
            callbackInstance->deleter(callbackInstance->managedHandle);
            callbackInstances.erase(callbackInstance);
            delete callbackInstance;
        }
    }

    static TypeLibrary* GetLibrary(int64_t handle)
    {
        TypeLibrary* library = reinterpret_cast<TypeLibrary*>(handle);
        if (libraries.count(library) == 0)
        {
            SetError("Invalid type library handle " + std::to_string(handle));
            return nullptr;
        }
        return library;
    }

    static const TypeDef* GetType(int64_t handle)
    {
        const TypeDef* type = reinterpret_cast<const TypeDef*>(handle);
        for (TypeLibrary* library : libraries)
            for (const TypeDef* known : library->types)
                if (known == type)
                    return type;
        SetError("Invalid type handle " + std::to_string(handle));
        return nullptr;
    }

    static const MethodDef* GetMethod(int64_t handle)
    {
        const MethodDef* method = reinterpret_cast<const MethodDef*>(handle);
        for (TypeLibrary* library : libraries)
            for (const TypeDef* type : library->types)
                for (const std::unique_ptr<MethodDef>& known : type->methods)
                    if (known.get() == method)
                        return method;
        SetError("Invalid method handle " + std::to_string(handle));
        return nullptr;
    }

    static const ArgumentDef* GetArgument(int64_t handle)
    {
        const ArgumentDef* argument = reinterpret_cast<const ArgumentDef*>(handle);
        for (TypeLibrary* library : libraries)
            for (const TypeDef* type : library->types)
                for (const std::unique_ptr<MethodDef>& method : type->methods)
                    for (const ArgumentDef& known : method->arguments)
                        if (&known == argument)
                            return argument;
        SetError("Invalid argument handle " + std::to_string(handle));
        return nullptr;
    }

    static const Aspect* GetAspect(int64_t handle)
    {
        const Aspect* aspect = reinterpret_cast<const Aspect*>(handle);
        if (aspect != &doubleAspect && aspect != &enumAspect && aspect != &pointerAspect)
        {
            SetError("Invalid type aspect handle " + std::to_string(handle));
            return nullptr;
        }
        return aspect;
    }

    static FunctionTableHandle* GetFunctionTable(int64_t handle)
    {
        FunctionTableHandle* table = reinterpret_cast<FunctionTableHandle*>(handle);
        if (functionTables.count(table) == 0)
        {
            SetError("Invalid function table handle " + std::to_string(handle));
            return nullptr;
        }
        return table;
    }

    static CallbackInstance* GetCallbackInstance(int64_t handle)
    {
        CallbackInstance* instance = reinterpret_cast<CallbackInstance*>(handle);
        if (callbackInstances.count(instance) == 0)
        {
            SetError("Invalid callback instance handle " + std::to_string(handle));
            return nullptr;
        }
        return instance;
    }

    // Calls a managed callback taking N longs.
    template <size_t... I>
    static int64_t CallWith(void* callback, const int64_t* arguments, std::index_sequence<I...>)
    {
        typedef int64_t (*Function)(decltype((void)I, int64_t())...);
        return reinterpret_cast<Function>(callback)(arguments[I]...);
    }

    template <size_t... N>
    static int64_t Call(void* callback, const int64_t* arguments, size_t count, std::index_sequence<N...>)
    {
        typedef int64_t (*Caller)(void*, const int64_t*);
        static const Caller callers[] = { [](void* f, const int64_t* a) { return CallWith(f, a, std::make_index_sequence<N>()); }... };
        return callers[count](callback, arguments);
    }

    static int64_t Construct(const MethodDef& method, const int64_t* arguments)
    {
        std::shared_ptr<Object> object = std::make_shared<Object>();
        object->type = method.owner;
        for (const TypeDef* type = method.owner; type != nullptr; type = type->baseType)
            for (const MemberDef& member : type->members)
                if (member.kind != MemberKind::Object)
                    object->values[member.name] = member.defaultValue;
        for (size_t i = 0; i < method.constructorMembers.size(); i++)
            for (const std::string& name : method.constructorMembers[i])
                object->values[name] = arguments[i];
        return NewRef(object, method.owner);
    }

    // The constructor of an interface callback type: ties a function table to the managed
    // callback instance that its callbacks get as first argument.
    static int64_t ConstructCallback(const MethodDef& method, const int64_t* arguments)
    {
        FunctionTableHandle* table = GetFunctionTable(arguments[0]);
        if (table == nullptr)
            return -1;
        CallbackInstance* instance = GetCallbackInstance(arguments[1]);
        if (instance == nullptr)
            return -1;
        if (table->table->type != method.owner)
        {
            SetError("The function table is for " + table->table->type->name + ", not " + method.owner->name);
            return -1;
        }
        if (instance->owned)
        {
            SetError("The callback instance is already in use");
            return -1;
        }
        std::shared_ptr<Object> object = std::make_shared<Object>();
        object->type = method.owner;
        object->functionTable = table->table;
        object->callbackInstance = instance;
        instance->owned = true;
        return NewRef(object, method.owner);
    }

    static int64_t CallInterfaceMethod(const MethodDef& method, const int64_t* arguments)
    {
        Ref* ref = GetRef(arguments[0], method.owner);
        if (ref == nullptr)
            return 0;
        void* callback = ref->object->functionTable->callbacks[method.interfaceIndex];
        if (callback == nullptr)
        {
            SetError("No callback registered for " + method.owner->name + "::" + method.name);
            return 0;
        }
        // The managed side gets its callback instance in place of the object itself.
        std::vector<int64_t> callbackArguments(arguments, arguments + method.arguments.size());
        callbackArguments[0] = reinterpret_cast<int64_t>(ref->object->callbackInstance);
        return Call(callback, callbackArguments.data(), callbackArguments.size(), std::make_index_sequence<21>());
    }

    static int64_t GetProperty(const MethodDef& method, const int64_t* arguments)
    {
        Ref* ref = GetRef(arguments[0], method.owner);
        if (ref == nullptr)
            return 0;
        const MemberDef* member = FindMember(method.owner, method.member);
        if (member->kind != MemberKind::Object)
            return ref->object->values[member->name];
        auto found = ref->object->objects.find(member->name);
        if (found == ref->object->objects.end() || !found->second)
            return 0;
        return NewRef(found->second, member->objectType);
    }

    static int64_t SetProperty(const MethodDef& method, const int64_t* arguments)
    {
        Ref* ref = GetRef(arguments[0], method.owner);
        if (ref == nullptr)
            return 0;
        const MemberDef* member = FindMember(method.owner, method.member);
        if (member->kind != MemberKind::Object)
        {
            ref->object->values[member->name] = arguments[1];
            return 0;
        }
        if (arguments[1] == 0)
        {
            ref->object->objects.erase(member->name);
            return 0;
        }
        Ref* value = GetRef(arguments[1], member->objectType);
        if (value == nullptr)
            return 0;
        ref->object->objects[member->name] = value->object;
        return 0;
    }

    static int64_t InvokeMethod(const MethodDef& method, const int64_t* arguments)
    {
        if (method.body != nullptr)
            return method.body(method, arguments);
        if (method.interfaceIndex >= 0)
            return CallInterfaceMethod(method, arguments);
        switch (method.methodType)
        {
        case Constructor:
            return method.owner->isInterfaceCallback ? ConstructCallback(method, arguments) : Construct(method, arguments);
        case PropertyGet:
            return GetProperty(method, arguments);
        case PropertySet:
            return SetProperty(method, arguments);
        default:
            SetError(method.owner->name + "::" + method.name + " has no body");
            return 0;
        }
    }

    static int64_t NewInvokable(InvokableKind kind, const MethodDef* method, const TypeDef* type, const TypeDef* otherType)
    {
        Invokable* invokable = new Invokable{ kind, method, type, otherType };
        invokables.insert(invokable);
        return reinterpret_cast<int64_t>(invokable);
    }

    static int64_t RegisterCallback(int64_t typeLibraryHandle, int64_t typeHandle, int64_t functionTableHandle, int64_t index, void* callback, int64_t argumentCount)
    {
        std::lock_guard<std::recursive_mutex> lock(mutex);
        if (GetLibrary(typeLibraryHandle) == nullptr)
            return 0;
        const TypeDef* type = GetType(typeHandle);
        if (type == nullptr)
            return 0;
        FunctionTableHandle* table = GetFunctionTable(functionTableHandle);
        if (table == nullptr)
            return 0;
        if (table->table->type != type)
        {
            SetError("The function table is for " + table->table->type->name + ", not " + type->name);
            return 0;
        }
        if (index < 0 || index >= (int64_t)table->table->methods.size())
        {
            SetError("Interface method index " + std::to_string(index) + " out of range");
            return 0;
        }
        const MethodDef* method = table->table->methods[index];
        if ((int64_t)method->arguments.size() != argumentCount)
        {
            SetError(type->name + "::" + method->name + " takes " + std::to_string(method->arguments.size()) + " arguments, the callback " + std::to_string(argumentCount));
            return 0;
        }
        table->table->callbacks[index] = callback;
        return 1;
    }
}

using namespace rm;

#define LOCK std::lock_guard<std::recursive_mutex> lock(mutex)

EXPORT char* GetLastCppError()
{
    return hasLastError ? Copy(lastError) : nullptr;
}

EXPORT int32_t HasLastError()
{
    return hasLastError ? 1 : 0;
}

EXPORT int32_t Free_CharPointer(int64_t charPointerHandle)
{
    if (charPointerHandle == 0)
    {
        SetError("Null char pointer");
        return 0;
    }
    free(reinterpret_cast<void*>(charPointerHandle));
    return 1;
}

EXPORT int64_t TypeLibrary_Create()
{
    LOCK;
    TypeLibrary* library = new TypeLibrary();
    libraries.insert(library);
    return reinterpret_cast<int64_t>(library);
}

EXPORT int32_t TypeLibrary_Destroy(int64_t typeLibraryHandle)
{
    LOCK;
    TypeLibrary* library = GetLibrary(typeLibraryHandle);
    if (library == nullptr)
        return 0;
    libraries.erase(library);
    delete library;
    return 1;
}

EXPORT int32_t Typelibrary_InitializePlugin(int64_t typeLibraryHandle, const char* pluginName)
{
    LOCK;
    TypeLibrary* library = GetLibrary(typeLibraryHandle);
    if (library == nullptr)
        return 0;
    std::string name = pluginName != nullptr ? pluginName : "";
    const std::vector<TypeDef*>* types = FindPlugin(name);
    if (types == nullptr)
    {
        SetError("Unable to load plugin " + name);
        return 0;
    }
    for (const std::string& loaded : library->plugins)
        if (loaded == name)
            return 1;
    library->plugins.push_back(name);
    library->types.insert(library->types.end(), types->begin(), types->end());
    return 1;
}

EXPORT int64_t TypeLibrary_GetTypeCount(int64_t typeLibraryHandle)
{
    LOCK;
    TypeLibrary* library = GetLibrary(typeLibraryHandle);
    return library == nullptr ? -1 : (int64_t)library->types.size();
}

EXPORT int64_t TypeLibrary_GetType(int64_t typeLibraryHandle, int64_t index)
{
    LOCK;
    TypeLibrary* library = GetLibrary(typeLibraryHandle);
    if (library == nullptr)
        return -1;
    if (index < 0 || index >= (int64_t)library->types.size())
    {
        SetError("Type index " + std::to_string(index) + " out of range");
        return -1;
    }
    return reinterpret_cast<int64_t>(library->types[index]);
}

EXPORT int64_t TypeLibrary_GetTypeFromName(int64_t typeLibraryHandle, const char* name)
{
    LOCK;
    TypeLibrary* library = GetLibrary(typeLibraryHandle);
    if (library == nullptr)
        return -1;
    for (const TypeDef* type : library->types)
        if (type->name == name)
            return reinterpret_cast<int64_t>(type);
    SetError(std::string("Type ") + name + " not found in the type library");
    return -1;
}

EXPORT int64_t TypeLibrary_GetTypeFromCppTypeName(int64_t typeLibraryHandle, const char* cppTypeName)
{
    LOCK;
    TypeLibrary* library = GetLibrary(typeLibraryHandle);
    if (library == nullptr)
        return -1;
    for (const TypeDef* type : library->types)
        if (type->cppTypeName == cppTypeName)
            return reinterpret_cast<int64_t>(type);
    SetError(std::string("C++ type ") + cppTypeName + " not found in the type library");
    return -1;
}

EXPORT char* Type_GetName(int64_t typeHandle)
{
    LOCK;
    const TypeDef* type = GetType(typeHandle);
    return type == nullptr ? nullptr : Copy(type->name);
}

EXPORT char* Type_GetCppTypeName(int64_t typeHandle)
{
    LOCK;
    const TypeDef* type = GetType(typeHandle);
    return type == nullptr ? nullptr : Copy(type->cppTypeName);
}

EXPORT char* Type_GetDLLName(int64_t typeHandle)
{
    LOCK;
    const TypeDef* type = GetType(typeHandle);
    return type == nullptr ? nullptr : Copy(type->dllName);
}

EXPORT int64_t Type_GetMethodCount(int64_t typeHandle)
{
    LOCK;
    const TypeDef* type = GetType(typeHandle);
    return type == nullptr ? -1 : (int64_t)type->methods.size();
}

EXPORT int64_t Type_GetMethod(int64_t typeHandle, int64_t index)
{
    LOCK;
    const TypeDef* type = GetType(typeHandle);
    if (type == nullptr)
        return -1;
    if (index < 0 || index >= (int64_t)type->methods.size())
        return 0;
    return reinterpret_cast<int64_t>(type->methods[index].get());
}

EXPORT int64_t Type_GetNamedMethodCount(int64_t typeHandle, const char* name)
{
    LOCK;
    const TypeDef* type = GetType(typeHandle);
    if (type == nullptr)
        return -1;
    int64_t count = 0;
    for (const std::unique_ptr<MethodDef>& method : type->methods)
        if (method->name == name)
            count++;
    return count;
}

EXPORT int64_t Type_GetNamedMethod(int64_t typeHandle, const char* name, int64_t index)
{
    LOCK;
    const TypeDef* type = GetType(typeHandle);
    if (type == nullptr)
        return -1;
    for (const std::unique_ptr<MethodDef>& method : type->methods)
        if (method->name == name && index-- == 0)
            return reinterpret_cast<int64_t>(method.get());
    return 0;
}

EXPORT int64_t Type_GetBaseType(int64_t typeLibraryHandle, int64_t typeHandle)
{
    LOCK;
    if (GetLibrary(typeLibraryHandle) == nullptr)
        return -1;
    const TypeDef* type = GetType(typeHandle);
    if (type == nullptr)
        return -1;
    return reinterpret_cast<int64_t>(type->baseType);
}

EXPORT int32_t Type_IsClass(int64_t typeHandle)
{
    LOCK;
    return GetType(typeHandle) != nullptr ? 1 : 0;
}

EXPORT int32_t Type_IsEnum(int64_t typeHandle)
{
    return 0;
}

EXPORT int32_t Type_IsSmartPointer(int64_t typeHandle)
{
    return 0;
}

EXPORT int32_t Type_IsInterface(int64_t typeHandle)
{
    return 0;
}

EXPORT int32_t Type_IsSmallValueType(int64_t typeLibraryHandle, int64_t typeHandle)
{
    return 0;
}

EXPORT int32_t Type_IsInterfaceCallback(int64_t typeHandle)
{
    LOCK;
    const TypeDef* type = GetType(typeHandle);
    return type != nullptr && type->isInterfaceCallback ? 1 : 0;
}

EXPORT int64_t Type_GetInterfaceCount(int64_t typeLibraryHandle, int64_t typeHandle)
{
    LOCK;
    if (GetLibrary(typeLibraryHandle) == nullptr || GetType(typeHandle) == nullptr)
        return -1;
    return 0;
}

EXPORT int64_t Type_GetInterfaceType(int64_t typeLibraryHandle, int64_t typeHandle, int64_t index)
{
    SetError("Interface index " + std::to_string(index) + " out of range");
    return -1;
}

EXPORT char* Method_GetName(int64_t methodHandle)
{
    LOCK;
    const MethodDef* method = GetMethod(methodHandle);
    return method == nullptr ? nullptr : Copy(method->name);
}

EXPORT char* Method_GetDocumentation(int64_t methodHandle)
{
    LOCK;
    const MethodDef* method = GetMethod(methodHandle);
    return method == nullptr ? nullptr : Copy(method->documentation);
}

EXPORT int64_t Method_GetArity(int64_t methodHandle)
{
    LOCK;
    const MethodDef* method = GetMethod(methodHandle);
    return method == nullptr ? -1 : (int64_t)method->arguments.size();
}

EXPORT int64_t Method_GetMinimumArity(int64_t methodHandle)
{
    return Method_GetArity(methodHandle);
}

EXPORT int64_t Method_MethodType(int64_t methodHandle)
{
    LOCK;
    const MethodDef* method = GetMethod(methodHandle);
    return method == nullptr ? 0 : method->methodType;
}

EXPORT int64_t Method_Argument(int64_t methodHandle, int64_t index)
{
    LOCK;
    const MethodDef* method = GetMethod(methodHandle);
    if (method == nullptr || index < 0 || index >= (int64_t)method->arguments.size())
        return 0;
    return reinterpret_cast<int64_t>(&method->arguments[index]);
}

EXPORT int64_t Method_GetReturnType(int64_t typeLibraryHandle, int64_t methodHandle)
{
    LOCK;
    if (GetLibrary(typeLibraryHandle) == nullptr)
        return -1;
    const MethodDef* method = GetMethod(methodHandle);
    if (method == nullptr)
        return -1;
    return reinterpret_cast<int64_t>(method->returnType);
}

EXPORT char* Method_GetReturnCppTypeName(int64_t methodHandle)
{
    LOCK;
    const MethodDef* method = GetMethod(methodHandle);
    return method == nullptr ? nullptr : Copy(method->returnCppTypeName);
}

EXPORT int32_t Method_TransferOwnershipOfReturnedMemory(int64_t methodHandle)
{
    LOCK;
    const MethodDef* method = GetMethod(methodHandle);
    return method != nullptr && method->transferOwnership ? 1 : 0;
}

EXPORT int64_t Method_GetReturnTypeAspect(int64_t typeLibraryHandle, int64_t methodHandle)
{
    LOCK;
    if (GetLibrary(typeLibraryHandle) == nullptr)
        return -1;
    const MethodDef* method = GetMethod(methodHandle);
    if (method == nullptr)
        return -1;
    return reinterpret_cast<int64_t>(method->returnAspect);
}

EXPORT int32_t Method_IsInterfaceWrapper(int64_t methodHandle)
{
    return 0;
}

EXPORT char* Method_InterfaceWrapperName(int64_t methodHandle)
{
    return Copy("");
}

EXPORT char* Method_InterfaceImplementationName(int64_t methodHandle)
{
    return Copy("");
}

EXPORT char* Argument_GetName(int64_t argumentHandle)
{
    LOCK;
    const ArgumentDef* argument = GetArgument(argumentHandle);
    return argument == nullptr ? nullptr : Copy(argument->name);
}

EXPORT char* Argument_GetCppTypeName(int64_t argumentHandle)
{
    LOCK;
    const ArgumentDef* argument = GetArgument(argumentHandle);
    return argument == nullptr ? nullptr : Copy(argument->cppTypeName);
}

EXPORT int64_t Argument_GetType(int64_t typeLibraryHandle, int64_t argumentHandle)
{
    LOCK;
    if (GetLibrary(typeLibraryHandle) == nullptr)
        return -1;
    const ArgumentDef* argument = GetArgument(argumentHandle);
    if (argument == nullptr)
        return -1;
    return reinterpret_cast<int64_t>(argument->type);
}

EXPORT int32_t Argument_TransferOwnershipOfReturnedMemory(int64_t argumentHandle)
{
    return 0;
}

EXPORT int64_t Argument_GetTypeAspect(int64_t typeLibraryHandle, int64_t argumentHandle)
{
    LOCK;
    if (GetLibrary(typeLibraryHandle) == nullptr)
        return -1;
    const ArgumentDef* argument = GetArgument(argumentHandle);
    if (argument == nullptr)
        return -1;
    return reinterpret_cast<int64_t>(argument->aspect);
}

EXPORT int64_t TypeAspect_GetSize(int64_t typeAspect)
{
    const Aspect* aspect = GetAspect(typeAspect);
    return aspect == nullptr ? -1 : aspect->size;
}

EXPORT int32_t TypeAspect_IsTriviallyDestructible(int64_t typeAspect)
{
    const Aspect* aspect = GetAspect(typeAspect);
    return aspect != nullptr && aspect->triviallyDestructible ? 1 : 0;
}

EXPORT int32_t TypeAspect_IsPointer(int64_t typeAspect)
{
    const Aspect* aspect = GetAspect(typeAspect);
    return aspect != nullptr && aspect->pointer ? 1 : 0;
}

EXPORT int64_t InvokableMethod_Create(int64_t typeLibraryHandle, int64_t methodHandle)
{
    LOCK;
    if (GetLibrary(typeLibraryHandle) == nullptr)
        return -1;
    const MethodDef* method = GetMethod(methodHandle);
    if (method == nullptr)
        return -1;
    return NewInvokable(InvokableKind::Method, method, method->owner, nullptr);
}

EXPORT int64_t InvokableMethod_CreateDestructor(int64_t typeLibraryHandle, int64_t typeHandle)
{
    LOCK;
    if (GetLibrary(typeLibraryHandle) == nullptr)
        return -1;
    const TypeDef* type = GetType(typeHandle);
    if (type == nullptr)
        return -1;
    return NewInvokable(InvokableKind::Destructor, nullptr, type, nullptr);
}

EXPORT int64_t InvokableMethod_CreateUpCastConversion(int64_t typeLibraryHandle, int64_t typeHandle, int64_t baseTypeHandle)
{
    LOCK;
    if (GetLibrary(typeLibraryHandle) == nullptr)
        return -1;
    const TypeDef* type = GetType(typeHandle);
    const TypeDef* baseType = type == nullptr ? nullptr : GetType(baseTypeHandle);
    if (baseType == nullptr)
        return -1;
    if (!DerivesFrom(type, baseType))
    {
        SetError(type->name + " does not derive from " + baseType->name);
        return -1;
    }
    return NewInvokable(InvokableKind::UpCast, nullptr, type, baseType);
}

EXPORT int64_t InvokableMethod_CreateDownCastConversion(int64_t typeLibraryHandle, int64_t typeHandle, int64_t derivedTypeHandle)
{
    LOCK;
    if (GetLibrary(typeLibraryHandle) == nullptr)
        return -1;
    const TypeDef* type = GetType(typeHandle);
    const TypeDef* derivedType = type == nullptr ? nullptr : GetType(derivedTypeHandle);
    if (derivedType == nullptr)
        return -1;
    if (!DerivesFrom(derivedType, type))
    {
        SetError(derivedType->name + " does not derive from " + type->name);
        return -1;
    }
    return NewInvokable(InvokableKind::DownCast, nullptr, type, derivedType);
}

EXPORT int64_t InvokableMethod_Invoke(int64_t invokableMethodHandle, const int64_t* arguments, int64_t argumentCount)
{
    LOCK;
    ClearError();
    Invokable* invokable = reinterpret_cast<Invokable*>(invokableMethodHandle);
    if (invokables.count(invokable) == 0)
    {
        SetError("Invalid invokable method handle " + std::to_string(invokableMethodHandle));
        return 0;
    }
    int64_t arity = invokable->kind == InvokableKind::Method ? (int64_t)invokable->method->arguments.size() : 1;
    if (argumentCount != arity)
    {
        std::string name = invokable->kind == InvokableKind::Method ? invokable->method->name : invokable->type->name;
        SetError(invokable->type->name + "::" + name + " takes " + std::to_string(arity) + " arguments, got " + std::to_string(argumentCount));
        return 0;
    }
    if (invokable->kind == InvokableKind::Method)
        return InvokeMethod(*invokable->method, arguments);
    // Destructors and casts take null to null, as C++ does.
    if (arguments[0] == 0)
        return 0;
    Ref* ref = GetRef(arguments[0], invokable->type);
    if (ref == nullptr)
        return 0;
    switch (invokable->kind)
    {
    case InvokableKind::Destructor:
        refs.erase(ref);
        delete ref;
        return 0;
    case InvokableKind::UpCast:
        return NewRef(ref->object, invokable->otherType);
    default:
        // Zero when the object is not of the derived type.
        if (!DerivesFrom(ref->object->type, invokable->otherType))
            return 0;
        return NewRef(ref->object, invokable->otherType);
    }
}

EXPORT int64_t FunctionTable_Create(int64_t typeLibraryHandle, int64_t typeHandle)
{
    LOCK;
    if (GetLibrary(typeLibraryHandle) == nullptr)
        return -1;
    const TypeDef* type = GetType(typeHandle);
    if (type == nullptr)
        return -1;
    if (!type->isInterfaceCallback)
    {
        SetError(type->name + " is not an interface callback type");
        return -1;
    }
    std::shared_ptr<FunctionTable> table = std::make_shared<FunctionTable>();
    table->type = type;
    for (const std::unique_ptr<MethodDef>& method : type->methods)
        if (method->interfaceIndex >= 0)
            table->methods.push_back(method.get());
    table->callbacks.resize(table->methods.size(), nullptr);
    FunctionTableHandle* handle = new FunctionTableHandle{ table };
    functionTables.insert(handle);
    return reinterpret_cast<int64_t>(handle);
}

EXPORT int32_t FunctionTable_Destroy(int64_t functionTableHandle)
{
    LOCK;
    FunctionTableHandle* table = GetFunctionTable(functionTableHandle);
    if (table == nullptr)
        return 0;
    // Callback objects made from the table keep it alive.
    functionTables.erase(table);
    delete table;
    return 1;
}

EXPORT int64_t FunctionTable_GetInterfaceMethodCount(int64_t functionTableHandle)
{
    LOCK;
    FunctionTableHandle* table = GetFunctionTable(functionTableHandle);
    return table == nullptr ? -1 : (int64_t)table->table->methods.size();
}

#define REGISTER_CALLBACK(N) \
    EXPORT int32_t FunctionTable_RegisterCallbackMethod##N(int64_t typeLibraryHandle, int64_t typeHandle, int64_t functionTableHandle, int64_t index, void* callback) \
    { \
        return (int32_t)RegisterCallback(typeLibraryHandle, typeHandle, functionTableHandle, index, callback, N); \
    }

REGISTER_CALLBACK(0)
REGISTER_CALLBACK(1)
REGISTER_CALLBACK(2)
REGISTER_CALLBACK(3)
REGISTER_CALLBACK(4)
REGISTER_CALLBACK(5)
REGISTER_CALLBACK(6)
REGISTER_CALLBACK(7)
REGISTER_CALLBACK(8)
REGISTER_CALLBACK(9)
REGISTER_CALLBACK(10)
REGISTER_CALLBACK(11)
REGISTER_CALLBACK(12)
REGISTER_CALLBACK(13)
REGISTER_CALLBACK(14)
REGISTER_CALLBACK(15)
REGISTER_CALLBACK(16)
REGISTER_CALLBACK(17)
REGISTER_CALLBACK(18)
REGISTER_CALLBACK(19)
REGISTER_CALLBACK(20)

EXPORT int64_t FunctionTable_ConstructCallbackInstance(int64_t handle, Deleter deleter)
{
    LOCK;
    CallbackInstance* instance = new CallbackInstance{ handle, deleter, false };
    callbackInstances.insert(instance);
    return reinterpret_cast<int64_t>(instance);
}

EXPORT int64_t CallbackInstance_GetHandle(int64_t callbackInstanceHandle)
{
    LOCK;
    CallbackInstance* instance = GetCallbackInstance(callbackInstanceHandle);
    return instance == nullptr ? -1 : instance->managedHandle;
}
