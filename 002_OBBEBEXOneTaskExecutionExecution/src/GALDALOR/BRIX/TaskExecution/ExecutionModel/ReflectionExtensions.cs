/*
 * Builds an AssemblyName by parsing the assembly's FullName display string.
 */
using System.Reflection;

namespace GALDALOR.BRIX.TaskExecution.ExecutionModel;

public static class ReflectionExtensions
{
    public static AssemblyName GetName(this Assembly assembly)
    {
        return new AssemblyName(assembly.FullName);
    }
}
