using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using MELVENIX.One.Licensing.Thales;
using MELVENIX.One.Licensing.Thales.Component;

namespace MELVENIX.Sesam.Wind.StructureCompute
{
    /// <summary>
    /// Asks whether a job may be submitted to the compute platform: the job needs input files and a
    /// compute licence. The licence is checked out from the Thales licence client and given back at
    /// once; a refused licence means the job runs locally.
    /// </summary>
    public class ConnectedComputeClient
    {
        public const string ComputeFeature = "SesamWindCompute";

        private static readonly ThalesLicenseComponent LicenseComponent = new ThalesLicenseComponent();

        public HttpClient HttpClient { get; } = new HttpClient();

        public Task<bool> CheckJobSubmissionPossible(IEnumerable<string> requiredInputFiles)
        {
            return Task.Run(() =>
            {
                if (requiredInputFiles == null || !requiredInputFiles.Any(f => !string.IsNullOrEmpty(f)))
                {
                    return false;
                }

                try
                {
                    LicenseComponent.CheckOut(ComputeFeature);
                    LicenseComponent.Release(ComputeFeature);
                    return true;
                }
                catch (LicensingException)
                {
                    return false;
                }
            });
        }
    }
}
