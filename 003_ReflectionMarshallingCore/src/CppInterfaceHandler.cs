/*
 * Maps managed implementations of an interface type T to wrapper objects and native handles, using
 * static per-T callback lists. WrapInterface first makes sure registrations exist: when none
 * exist, it looks in T's assembly for a type named ModuleInitializer and invokes its static
 * non-public EnsureRegistered. It then tries each wrapper in order, then the fallback, and throws
 * when neither applies. GetHandle asks each handle getter in turn and returns the first nonzero
 * result, or 0.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Reflection.Marshalling.Core
{
    public class CppInterfaceHandler<T>
    {
        private static List<Func<T, T>> interfaceWrappers = new List<Func<T, T>>();
        private static Func<T, T> fallbackInterfaceWrapper = null;
        private static List<Func<T, long>> handleGetterList = new List<Func<T, long>>();

        public static void AddInterfaceWrapper(Func<T, T> wrapper)
        {
            interfaceWrappers. Add(wrapper);
        }

        public static void SetFallbackInterfaceWrapper(Func<T, T> wrapper)
        {
            fallbackInterfaceWrapper = wrapper;
        }

        private static void TryInitializeModule()
        {
            // Any single registration counts as initialized, so registering a wrapper by hand
            // skips the assembly scan; if EnsureRegistered registers nothing, the scan runs again
            // on every call.
            if (fallbackInterfaceWrapper != null || interfaceWrappers.Count > 0)
                return;

            foreach (Type type in typeof(T).Assembly.GetTypes())
            {
                // Matches on the simple name only, so the first ModuleInitializer in any namespace
                // of the assembly is the one checked; if it lacks EnsureRegistered the search
                // stops.
                if (type.Name == "ModuleInitializer")
                {
                    MethodInfo init = type.GetMethod("EnsureRegistered", BindingFlags.Static | BindingFlags.NonPublic);
                    if (init != null)
                    {
                        init.Invoke(null, null);
                        return;
                    }
                    break;
                }
            }
        }

        public static T WrapInterface(T instance)
        {
            TryInitializeModule();

            foreach (Func<T, T> interfaceWrapper in interfaceWrappers)
            {
                T wrapper = interfaceWrapper(instance);
                if (wrapper != null)
                    return wrapper;
            }
            if (fallbackInterfaceWrapper != null)
                return fallbackInterfaceWrapper(instance);
            else if (instance != null)
                throw new Exception("Unable to wrap interface of type " + instance.GetType().Name + ". Create an interface callback class in C++ to do this.");
            else
                throw new Exception("Unable to wrap interface of type " + typeof(T).Name + ". Create an interface callback class in C++ to do this.");
        }

        public static void AddHandleGetter(Func<T, long> handleGetter)
        {
            handleGetterList.Add(handleGetter);
        }


        public static long GetHandle(T instance)
        {
            foreach (Func<T, long> handleGetter in handleGetterList)
            {
                long handle = handleGetter(instance);
                // 0 means this getter does not recognise the instance, so the next getter is
                // tried.
                if (handle != 0)
                    return handle;
            }
            return 0;
        }
    }
}
