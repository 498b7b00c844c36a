/*
 * Builds the program version text: the executing assembly's version prefixed by the SesamDV
 * assembly attribute, with no prefix when App's assembly lacks that attribute.
 */
using System;
using System.Reflection;

namespace SesamWindManager.Providers;

internal abstract class AppVersionProvider
{
    public static Version ProgramVersion => Assembly.GetExecutingAssembly().GetName().Version;

    public static string ProgramVersionWithDorV => $"{GetSesamVersionAttribute()}{ProgramVersion}";

    [AttributeUsage(AttributeTargets.Assembly)]
    internal class SesamDVAttribute: Attribute
    {
        public string SesamDV { get; }

        public SesamDVAttribute(string attributeValue)
        {
            // A null argument falls back to "D".
            SesamDV = attributeValue ?? "D";
        }
    }

    private static string? GetSesamVersionAttribute() => typeof(App).Assembly.GetCustomAttribute<SesamDVAttribute>()?.SesamDV;
}
