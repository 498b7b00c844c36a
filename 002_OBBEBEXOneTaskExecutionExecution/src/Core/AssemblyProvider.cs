/*
 * Supplies sets of assemblies through the abstract GetAssemblies. Subclasses call
 * OnAssembliesChanged when their set changes, which raises the static AssembliesChanged event that
 * every provider shares.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace OBBEBEX.One.TaskExecution.ExecutionModel.Core
{
    public abstract class AssemblyProvider
    {
        public static event Action<Object, EventArgs> AssembliesChanged;

        public abstract IEnumerable<Assembly> GetAssemblies();


        protected void OnAssembliesChanged(Object source, EventArgs e)
        {
            AssembliesChanged?.Invoke(source, e);
        }
    }
}
