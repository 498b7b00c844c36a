/*
 * Keeps registered assemblies in a set and raises the shared AssembliesChanged event, with null
 * event args, only when a registration or removal actually changes that set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace OBBEBEX.One.TaskExecution.ExecutionModel.Core
{
    public class RegisteredAssemblyProvider : AssemblyProvider
    {
        private readonly HashSet<Assembly> assemblies;

        public RegisteredAssemblyProvider()
        {
            assemblies = new HashSet<Assembly>();
        }

        public void RegisterAssembly(Assembly assembly)
        {
            if (assemblies.Contains(assembly))
                return;
            assemblies.Add(assembly);
            OnAssembliesChanged(this, null);
        }

        public void UnregisterAssembly(Assembly assembly)
        {
            if (assemblies.Contains(assembly))
            {
                assemblies.Remove(assembly);
                OnAssembliesChanged(this, null);
            }
        }

        public override IEnumerable<Assembly> GetAssemblies()
        {
            // Returns the live set itself, so callers see later registrations and removals.
            return assemblies;
        }
    }
}
