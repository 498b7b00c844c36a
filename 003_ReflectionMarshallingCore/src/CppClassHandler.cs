/*
 * Keeps static registries, one set per T, that turn native object handles into managed T instances
 * and back. Because the fields are static in a generic class, each closed type T has its own
 * callbacks, which the Set, Register and Add methods fill before use. CreateFromHandle rejects 0.
 * TryDowncast then tries each registered downcast in order, falls back to the
 * constructor-from-handle, and can run the upcaster on the result. GetHandle maps back to a handle
 * through the single handle getter.
 */
using System;

using System.Collections.Generic;

namespace Reflection.Marshalling.Core 
{ 
    public class CppClassHandler<T>
    {
        /// <summary>
        /// Tried in registration order, and the first non-null result wins, so an entry only sees
        /// handles that every earlier entry declined.
        /// </summary>
        private static List<Func<long, bool, T>> downcastList = new List<Func<long, bool, T>>();
        private static Func<T, long, bool> upcaster = null;
        private static Func<long, T> constructorFromHandle = null;
        private static Func<T, long>  handleGetter= null;

        public static long GetHandle(T instance)
        {
            // With no getter registered this returns 0, the same value the rest of the layer uses
            // for no object.
            if (handleGetter != null)
                return handleGetter.Invoke(instance);
            else
                return 0;
        }

        public static void SetHandleGetter(Func<T, long> callback)
        {
            handleGetter = callback;
        }

        public static void RegisterConstructorFromHandle(Func<long, T> constructor)
        {
            constructorFromHandle = constructor;
        }

        public static void AddDowncasting(Func<long, bool, T> downcast)
        {
            downcastList.Add(downcast);
        }

        public static T CreateFromHandle(long handle)
        {
            if (handle == 0)
                throw new Exception("Unable to create " + typeof(T).Name + " from C++ handle. The handle is 0");

            T obj = TryDowncast(handle, true);
            // Reached when every downcast and the constructor returned null, or when none were
            // registered at all.
            if (obj == null)
                throw new Exception("Unable to create " + typeof(T).Name + " from C++ handle. Have you remembered to registered your concrete class with reflection?");
            return obj;
        }

        public static T TryDowncast(long handle, bool performUpcast)
        {
            T obj = default(T);
            foreach(Func<long, bool, T> downcast in downcastList)
            {
                obj = downcast(handle, performUpcast);
                if (obj != null)
                    break;
            }
            if (obj == null && constructorFromHandle != null)
                obj = constructorFromHandle(handle);
            // The upcaster's bool result is ignored here; the object from the downcast or
            // constructor is returned either way.
            if (obj != null && performUpcast)
                TryUpcast(obj, handle);
            return obj;
        }

        public static bool TryUpcast(T obj, long handle)
        {
            if (upcaster != null)
                return upcaster(obj, handle);
            return false;
        }

        public static void SetUpcasting(Func<T, long, bool> upcasterIn)
        {
            upcaster = upcasterIn;
        }
    }
}
