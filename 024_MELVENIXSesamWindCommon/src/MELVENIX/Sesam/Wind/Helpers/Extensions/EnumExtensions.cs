using System;
using System.ComponentModel;
using System.Reflection;

namespace MELVENIX.Sesam.Wind.Helpers.Extensions
{
    /// <summary>
    /// Extension methods on enum values.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// The text of the value's [Description] attribute, or the value's name when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            if (value == null) return string.Empty;
            var name = value.ToString();
            var field = value.GetType().GetField(name);
            var attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute?.Description ?? name;
        }
    }
}
