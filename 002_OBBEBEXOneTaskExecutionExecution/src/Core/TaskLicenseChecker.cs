/*
 * Checks out and returns the licenses a task's class declares through RequiredLicenseAttribute,
 * using the single license service that all tasks share. Construction logs and throws when
 * licenses are declared but no service is set. CheckOutLicenses then takes every declared key, and
 * Dispose checks in only those flagged to be returned when the task completes, so a using block
 * ties that return to the end of the run.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel.Core
{
    using System;
    using System.Linq;
    using System.Reflection;

    using Weldetec.TaskExecution;

    public sealed class TaskLicenseChecker : IDisposable
    {
        private readonly RequiredLicenseAttribute[] licenses;
        private readonly ITaskLicenseService licenseService;

        public TaskLicenseChecker(ExecutableTaskBase task)
        {
            this.licenseService = task.GetLicenseService();
            var l = task.GetType().GetCustomAttributes<RequiredLicenseAttribute>().ToArray();
            if (l.Any() && this.licenseService == null)
            {
                Log.Error("The task requires licenses, but no task license service has been set", this, LogEventTypes.ArgumentException);
                throw new InvalidOperationException();
            }
            this.licenses = l;
        }

        public void Dispose()
        {
            foreach (var licenseItem in licenses)
            {
                if (licenseItem.CheckInLicenseWhenTaskCompletes)
                    licenseService.CheckInLicense(licenseItem.LicenseKey);
            }
        }

        public void CheckOutLicenses()
        {
            foreach (var licenseItem in licenses)
            {
                licenseService.CheckOutLicense(licenseItem.LicenseKey);
            }
        }
    }
}
