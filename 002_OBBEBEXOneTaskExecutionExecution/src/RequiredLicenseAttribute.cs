/*
 * Marks a task class with a required license key; several may be applied, and each also carries a
 * CheckInLicenseWhenTaskCompletes flag, both read-only after construction.
 */
using System;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequiredLicenseAttribute : Attribute
    {
        public RequiredLicenseAttribute(string licenseKey, bool checkInLicenseWhenTaskCompletes = false)
        {
            LicenseKey = licenseKey;
            CheckInLicenseWhenTaskCompletes = checkInLicenseWhenTaskCompletes;
        }

        public string LicenseKey { get; }

        public bool CheckInLicenseWhenTaskCompletes { get; }
    }
}
