using OBBEBEX.One.TaskExecution.ExecutionModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Holds the known-type list handed to DataContractSerializer so that subclasses of the task
    /// and context bases can be written and read through a base-typed member.
    /// </summary>
    public class JobSerializationHelper
    {
        /// <summary>
        /// Static, so every instance shares the list; a constructor given a context base type
        /// widens it with that type's subclasses.
        /// </summary>
        private static IEnumerable<Type> _knownTypes;

        public JobSerializationHelper(Type contextBaseType)
        {
            // A later constructor call with a context base type widens the list already built.
            if (_knownTypes == null)
            {
                var serializableTypes = GetKnownSerializableTypes(contextBaseType);
                // Checked again because another thread may have set the list while this one was
                // scanning the assemblies.
                if (_knownTypes == null)
                    _knownTypes = serializableTypes;
            }
            else
                _knownTypes = _knownTypes.Union(GetKnownSerializableTypes(contextBaseType)).ToList();
        }

        public JobSerializationHelper()
        {
            if (_knownTypes == null)
            {
                var serializableTypes = GetKnownSerializableTypes();
                if (_knownTypes == null)
                    _knownTypes = serializableTypes;
            }
        }

        public void Serialize<T>(T o, Stream serializationStream)
        {
            // A new serializer is built on every call, using whatever known-type list is set at
            // that moment.
            var ser = new DataContractSerializer(typeof(T), _knownTypes);
            ser.WriteObject(serializationStream, o);
        }

        public T Deserialize<T>(Stream serializationStream)
        {
            // Rewinds before reading, so the stream must be seekable, and any data written earlier
            // in it is read back from the start.
            serializationStream.Seek(0, SeekOrigin.Begin);

            var ser = new DataContractSerializer(typeof(T), _knownTypes);

            var o = (T)ser.ReadObject(serializationStream);
            return o;
        }

        /// <summary>
        /// Get all non-generic exported types deriving from ExecutableTaskBase, ExecutableTaskContextBase
        /// or the given context base type in all loaded non-dynamic assemblies
        /// </summary>
        private static IEnumerable<Type> GetKnownSerializableTypes(Type contextBaseType)
        {
            // Stays null, and is returned as null, if no non-dynamic assembly is loaded.
            IEnumerable<Type> knownTypes = null;

            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Dynamic assemblies are skipped because GetExportedTypes is not supported on
                // them.
                if (!_IsDynamicAssembly(a))
                {
                    // Deferred query: the types are read only when the serializer enumerates the
                    // list, not when it is built here.
                    var types =
                        from t in a.GetExportedTypes()
                        where (!t.IsGenericType
                         && (t.IsSubclassOf(typeof(ExecutableTaskBase))
                         || t.IsSubclassOf(typeof(ExecutableTaskContextBase))
                         || t.IsSubclassOf(contextBaseType)))
                        select t;
                        
                    // Union drops duplicates, so a type seen twice becomes one known type.
                    knownTypes = knownTypes == null ? types : knownTypes.Union(types);
                }
            }
            // Assemblies loaded after this scan are not seen until a later constructor given a
            // context base type scans again.
            return knownTypes;
        }

        /// <summary>
        /// Get all non-generic exported types deriving from ExecutableTaskBase or ExecutableTaskContextBase
        /// in loaded non-dynamic assemblies
        /// </summary>
        private static IEnumerable<Type> GetKnownSerializableTypes()
        {
            IEnumerable<Type> knownTypes = null;

            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!_IsDynamicAssembly(a))
                {
                    var types =
                        from t in a.GetExportedTypes()
                        where (!t.IsGenericType
                              && (t.IsSubclassOf(typeof(ExecutableTaskBase))
                              || t.IsSubclassOf(typeof(ExecutableTaskContextBase))))
                        select t;

                    knownTypes = knownTypes == null ? types : knownTypes.Union(types);
                }
            }
            return knownTypes;
        }

        /// <summary>
        /// Test if an assembly is a dynamic assembly
        /// </summary>
        private static bool _IsDynamicAssembly(Assembly assembly)
        {
            if (assembly.IsDynamic)
                return true;
            return false;
        }
    }
}
