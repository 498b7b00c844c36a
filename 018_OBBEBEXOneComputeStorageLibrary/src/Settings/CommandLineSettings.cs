using System.Collections.Generic;
using System.Reflection;
using OBBEBEX.One.Compute.Core.CommandLine;
using OBBEBEX.One.Compute.Core.Settings;

namespace OBBEBEX.One.Compute.StorageLibrary.Settings
{
    /// <summary>
    /// Base for settings classes. FromCommandLine records the raw arguments here.
    /// </summary>
    public class CommandLineSettings
    {
        /// <summary>
        /// Gets the command line arguments that were used to populate the settings.
        /// </summary>
        public string[] CommandLineArguments { get; internal set; }
    }

    /// <summary>
    /// Settings for a flow model worker. Each [ApplicationSetting] property can come from a
    /// command-line switch or from an environment variable. The attribute's VariableName gives the
    /// name, or the property name when VariableName is empty.
    /// </summary>
    public class FlowModelWorkerSettings : CommandLineSettings
    {
        /// <summary>
        /// Default used when no source supplies a value.
        /// </summary>
        [ApplicationSetting]
        public int MaxLogLevel { get; set; } = 3;

        [ApplicationSetting]
        public string WorkerPath { get; set; }

        [ApplicationSetting]
        public string WorkerAssemblyFileName { get; set; }

        [ApplicationSetting]
        public string JobId { get; set; }

        [ApplicationSetting]
        public string ParentWorkItemId { get; set; }

        [ApplicationSetting]
        public string WorkItemId { get; set; }

        /// <summary>
        /// Value types such as this int and the bool below are never null, so ToCommandLine,
        /// ToEnvironment and ToSettingsArray always emit them, even at zero or false.
        /// </summary>
        [ApplicationSetting]
        public int BatchNumber { get; set; }

        [ApplicationSetting]
        public string OverrideEnvironmentDefaultStorageConnectionString { get; set; }

        [ApplicationSetting]
        public string Application { get; set; }

        [ApplicationSetting]
        public bool LaunchDebugger { get; set; }

        [ApplicationSetting]
        public string TelemetryInstrumentationKey { get; set; }

        [ApplicationSetting]
        public string Environment { get; set; }
    }

    /// <summary>
    /// This static class gets arguments from the command line or from environment variables
    /// and inject these into an instance of a class given as generic parameter.
    /// </summary>
    public static class SettingsHelper
    {
        /// <summary>
        /// Creates a new of type T with all settings being populated from environment variables.
        /// </summary>
        /// <typeparam name="T">Type of class for the settings used.</typeparam>
        /// <returns>An instance of T.</returns>
        public static T FromEnvironment<T>()
            where T : new()
        {
            // A property keeps its initialiser value when its variable is unset.
            var setting = new T();
            LoadSettingsFromEnvironment(setting);
            return setting;
        }

        /// <summary>
        /// Puts all values of a settings class to corresponding environment variables.
        /// </summary>
        /// <param name="settings">The class instance to take values from.</param>
        public static void ToEnvironment(object settings)
        {
            // Only properties marked [ApplicationSetting] are written.
            foreach (var property in GetProperties(settings))
            {
                var applicationSetting = property.GetCustomAttribute<ApplicationSettingAttribute>();
                if (applicationSetting != null)
                {
                    var value = property.GetValue(settings);
                    if (value != null)
                    {
                        // Null values are skipped, which leaves any existing variable of that name
                        // untouched. Other values are written with ToString, e.g. a bool becomes
                        // "True".
                        System.Environment.SetEnvironmentVariable(string.IsNullOrEmpty(applicationSetting.VariableName) ? property.Name : applicationSetting.VariableName, value.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new of type T, being populated from the given command line arguments.
        /// </summary>
        /// <typeparam name="T">Type of class for the settings used.</typeparam>
        /// <param name="commandLineArgs">Arguments from the command line to populate the setting class.</param>
        /// <returns>An instance type T.</returns>
        public static T FromCommandLine<T>(string[] commandLineArgs)
            where T : new()
        {
            var setting = new T();
            // The raw arguments are kept only when T derives from CommandLineSettings.
            LoadSettingsFromCommandLine(setting, commandLineArgs);
            return setting;
        }

        /// <summary>
        /// Creates a string with settings in command line format.
        /// </summary>
        /// <param name="settings">The settings object to print.</param>
        /// <param name="escapeValues">True if each value should be escaped in quotes, false otherwise</param>
        /// <returns>A string with settings as command line argruments.</returns>
        public static string ToCommandLine(object settings, bool escapeValues = false)
        {
            var commandLine = new System.Text.StringBuilder();
            foreach (var property in GetProperties(settings))
            {
                var attribute = property.GetCustomAttribute<ApplicationSettingAttribute>();
                if (attribute != null)
                {
                    var value = property.GetValue(settings);
                    if (value != null)
                    {
                        if (escapeValues)
                        {
                            // Example: /JobId='abc' instead of /JobId=abc.
                            value = $"'{value}'";
                        }

                        // Each setting is prefixed with a space, e.g. " /JobId=abc
                        // /BatchNumber=2", so a non-empty result begins with a space.
                        commandLine.Append($" /{(string.IsNullOrEmpty(attribute.VariableName) ? property.Name : attribute.VariableName)}={value}");
                    }
                }
            }

            return commandLine.ToString();
        }

        /// <summary>
        /// Same selection as ToCommandLine, but one array element per setting and never quoted,
        /// e.g. ["/JobId=abc", "/BatchNumber=2"].
        /// </summary>
        public static string[] ToSettingsArray(object settings)
        {
            var argList = new List<string>();
            foreach (System.Reflection.PropertyInfo property in GetProperties(settings))
            {
                var attribute = property.GetCustomAttribute<ApplicationSettingAttribute>();
                if (attribute != null)
                {
                    var value = property.GetValue(settings);
                    if (value != null)
                    {
                        argList.Add($"/{(string.IsNullOrEmpty(attribute.VariableName) ? property.Name : attribute.VariableName)}={value}");
                    }
                }
            }

            return argList.ToArray();
        }

        /// <summary>
        /// Loads processor settings from environment variables.
        /// </summary>
        private static void LoadSettingsFromEnvironment(object settings)
        {
            // Use reflection to get all properties for the configured settings adapter.
            foreach (var property in GetProperties(settings))
            {
                var applicationSetting = property.GetCustomAttribute<ApplicationSettingAttribute>();
                if (applicationSetting != null)
                {
                    // Get the value of the environment variable to use
                    var variableName = string.IsNullOrEmpty(applicationSetting.VariableName)
                        ? property.Name
                        : applicationSetting.VariableName;
                    var variableValue = System.Environment.GetEnvironmentVariable(variableName);
                    // Only an unset variable is skipped. An empty string is still assigned and
                    // fails conversion for numeric types.
                    if (variableValue != null)
                    {
                        if (property.PropertyType != typeof(string))
                        {
                            // Try to change the type if the property is of a leaner type than string.
                            var typedVariableValue = System.Convert.ChangeType(variableValue, property.PropertyType);
                            // Convert.ChangeType uses the current culture and throws on input it
                            // cannot parse, e.g. "abc" for an int. The exception is not caught, so
                            // the load stops.
                            property.SetValue(settings, typedVariableValue);
                        }
                        else
                        {
                            property.SetValue(settings, variableValue);
                        }
                    }
                }
            }
        }

        private static void LoadSettingsFromCommandLine(object settings, string[] commandLineArgs)
        {
            var commandLine = new CommandLine(commandLineArgs);
            if (settings is CommandLineSettings commandLineSettings)
            {
                commandLineSettings.CommandLineArguments = commandLineArgs;
            }

            // Use reflection to get all properties for the configured settings adapter.
            foreach (var property in GetProperties(settings))
            {
                var applicationSetting = property.GetCustomAttribute<ApplicationSettingAttribute>();
                if (applicationSetting != null)
                {
                    // Get the value on the command line
                    var variableName = string.IsNullOrEmpty(applicationSetting.VariableName)
                        ? property.Name
                        : applicationSetting.VariableName;
                    // A switch missing from the command line leaves the property unchanged. The
                    // name rules match the environment path.
                    var variableValue = commandLine.Parameters.ContainsKey(variableName)
                        ? commandLine.Parameters[variableName]
                        : null;
                    if (variableValue != null)
                    {
                        if (property.PropertyType != typeof(string))
                        {
                            // Try to change the type if the property is of a leaner type than string.
                            var typedVariableValue = System.Convert.ChangeType(variableValue, property.PropertyType);
                            // Conversion follows the same rules and failures as the environment
                            // path.
                            property.SetValue(settings, typedVariableValue);
                        }
                        else
                        {
                            property.SetValue(settings, variableValue);
                        }
                    }
                }
            }
        }

        private static IEnumerable<PropertyInfo> GetProperties(object settings)
        {
            // FlattenHierarchy affects only static members. With Instance, inherited public
            // properties are returned anyway, so CommandLineArguments is listed but is skipped
            // because it has no attribute.
            return settings
                .GetType()
                .GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.FlattenHierarchy);
        }
    }
}
