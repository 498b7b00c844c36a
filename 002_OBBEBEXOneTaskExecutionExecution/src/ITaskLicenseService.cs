/*
 * Checks a license out and back in, both keyed by a string.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public interface ITaskLicenseService
    {
        void CheckOutLicense(string licenseKey);

        void CheckInLicense(string licenseKey);
    }
}
