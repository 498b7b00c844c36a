/*
 * Caches the public, non-dynamic types of the assemblies supplied by an AssemblyProvider, indexed
 * by full name. Initialize sets the provider, subscribes to its AssembliesChanged event and builds
 * the cache. That event and the AssemblyFilter setter only mark the cache stale, and GetType or
 * GetTypes rebuilds it under _cacheLock on their next call. Without a provider the cache is empty,
 * so GetType returns null and GetTypes yields nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using OBBEBEX.One.TaskExecution.ExecutionModel.Core;

namespace OBBEBEX.One.TaskExecution.ExecutionModel;

public static class TypeLookup
{

    private static bool _cacheNeedsRefresh = true;
    private static readonly object _cacheLock = new object();
    private static IEnumerable<Type> _allTypes = null;
    private static ILookup<string, Type> _typeLookup = null;
    private static Func<AssemblyName, bool>? _assemblyFilter = null;

    static TypeLookup()
    {
        // Runs while AssemblyProvider is still null, so nothing is subscribed until Initialize is
        // called.
        ConnectAssemblyProvider();
    }

    private static AssemblyProvider? AssemblyProvider { get; set; }

    public static void Initialize(AssemblyProvider? assemblyProvider)
    {
        AssemblyProvider = assemblyProvider;

        ConnectAssemblyProvider();

        InitializeGlobalTypeLookupCache();
    }



    public static Type? GetType(string typeId)
    {
        Type? type = null;

        lock (_cacheLock)
        {
            if (_typeLookup == null || _cacheNeedsRefresh)
            {
                InitializeGlobalTypeLookupCache();
            }

            if (_typeLookup.Contains(typeId))
            {
                // Several types can share one full name across assemblies, and the first is taken.
                // Because assemblies are scanned last to first, with provider order [A, B] both
                // defining N.T, B's type is returned.
                type = _typeLookup[typeId].First();
            }
        }

        return type;
    }

    public static IEnumerable<Type> GetTypes(Func<Type, bool> query)
    {
        IEnumerable<Type> lookup;
        lock (_cacheLock)
        {
            if (_typeLookup == null || _cacheNeedsRefresh)
            {
                InitializeGlobalTypeLookupCache();
            }

            // Where is deferred, so query runs when the caller enumerates the result, after the
            // lock is released, over the _allTypes sequence captured here.
            lookup = _allTypes.Where(query);
        }
        return lookup;
    }

    private static void InitializeGlobalTypeLookupCache()
    {
        IEnumerable<Type> types = null;

        // Cleared before scanning, so a change signalled during the scan marks the cache stale
        // again instead of being lost.
        _cacheNeedsRefresh = false;
        Assembly[] assemblies = GetAssemblies();

        for (int i = assemblies.Length - 1; i >= 0; i--)
        {
            var asm = assemblies[i];

            if (!_IsDynamicAssembly(asm))
            {
                var ts = _GetExportedTypes(asm);
                if (types == null)
                {
                    types = ts;
                }
                else
                {
                    // Union drops only identical Type objects, so same-named types from different
                    // assemblies are all kept.
                    types = types.Union(ts);
                }
            }
        }

        if (types == null)
        {
            // An empty array still yields an empty lookup, so GetType returns null instead of
            // failing.
            types = new Type[0];
        }

        // The lookup is built eagerly here, while _allTypes stays a deferred query over the
        // assemblies.
        _typeLookup = types.ToLookup<Type, string, Type>(t => t.FullName, t => t);
        _allTypes = types;
    }

    private static Assembly[] GetAssemblies()
    {
        Assembly[] assemblies = AssemblyProvider != null
                                ? AssemblyProvider.GetAssemblies().ToArray()
                                : new Assembly[0];
        if (_assemblyFilter == null)
        {
            return assemblies;
        }

        // The filter receives an AssemblyName parsed from each assembly's full name; assemblies it
        // rejects contribute no types.
        return assemblies.Where(asm => _assemblyFilter(new AssemblyName(asm.FullName))).ToArray();
    }

    private static IEnumerable<Type> _GetExportedTypes(Assembly asm)
    {
        IEnumerable<Type> exportedTypes = null;
        try
        {
            exportedTypes = asm.DefinedTypes.Where(t => t != null && t.IsPublic).Select(ti => ti.AsType());
        }
        catch (ReflectionTypeLoadException x)
        {
            // When some types fail to load, the exception's Types array holds null for them, and
            // only the loadable public ones are kept.
            exportedTypes = x.Types.Where(t => t != null && t.GetTypeInfo().IsPublic);
        }
        catch (Exception)
        {
            // Any other failure makes this assembly contribute no types instead of stopping the
            // rebuild.
            exportedTypes = new Type[0];
        }
        return exportedTypes;
    }

    private static void _OnAssemblyLoad(object sender, EventArgs eventArgs)
    {
        // Only marks the cache stale; the rebuild happens on the next lookup.
        _cacheNeedsRefresh = true;
    }

    private static bool _IsDynamicAssembly(Assembly assembly)
    {
        if (assembly.IsDynamic)
        {
            return true;
        }
        return false;
    }

    public static Func<AssemblyName, bool>? AssemblyFilter
    {
        get => _assemblyFilter;
        set
        {
            _assemblyFilter = value;
            _cacheNeedsRefresh = true;
        }
    }

    private static void ConnectAssemblyProvider()
    {
        if (AssemblyProvider == null)
        {
            return;
        }
        AssemblyProvider.AssembliesChanged += _OnAssemblyLoad;
    }
}
