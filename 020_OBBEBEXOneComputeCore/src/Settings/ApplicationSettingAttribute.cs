/*
 * Marks a property as an application setting, with an optional variable name that stays null when
 * not given.
 */
using System;

namespace OBBEBEX.One.Compute.Core.Settings
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ApplicationSettingAttribute : Attribute
    {
        public ApplicationSettingAttribute(string variableName = null)
        {
            VariableName = variableName;
        }

        public string VariableName { get; }
    }
}
