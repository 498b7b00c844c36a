/*
 * Loads the native sections plugin into one shared type library, then touches each wrapper class
 * so its static constructor binds native methods from that library; module load starts all of this
 * through the empty marked method.
 */
#pragma warning disable CS0108

using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Reflection.Marshalling.Core;

namespace GALDALOR.MoFa.Sections
{
    internal class ModuleInitializer
    {
        public static CppTypeLibrary typeLibrary = new CppTypeLibrary();

        /// <summary>
        /// The body does nothing, but running it at module load forces the static constructor below
        /// to run first.
        /// </summary>
        [ModuleInitializer]
        internal static void EnsureRegistered()
        {
        }

        static ModuleInitializer()
        {
            // The plugin loads before the wrapper classes are touched because each wrapper's
            // static constructor looks up its native type by name in typeLibrary.
            typeLibrary.InitializePlugin("Sections.Plugin.dll");
            Section.EnsureRegistered();
            SectionBar.EnsureRegistered();
            SectionBox.EnsureRegistered();
            SectionChannel.EnsureRegistered();
            SectionCone.EnsureRegistered();
            SectionGeneral.EnsureRegistered();
            SectionIorH.EnsureRegistered();
            SectionL.EnsureRegistered();
            SectionPipe.EnsureRegistered();
            SectionUnsymmetricalIorH.EnsureRegistered();
        }
    }
}
