using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using MELVENIX.Sesam.Wind.Common;
using SesamWindModel;
using Xunit;

namespace SesamWindManager.Tests.GALDALORSesam
{
    public class BackwardCompatibilityTests
    {
        private static SesamWindLoadcase LoadCase(string workspaceVersion) => new SesamWindLoadcase
        {
            Model = new SesamWindExtensionSetUp
            {
                Version = workspaceVersion,
                ProjectSettings = new SesamWindExtensionSetUpProjectSettings { NumberOfEigenvaluesUsedForModalSuperPosition = 20, NumberOfInternalModesForSuperelement = 7 }
            }
        };

        [Fact]
        public void EigenvaluesForTheSuperelement_FollowTheWorkspaceAndSoftwareVersions()
        {
            // Software 4.3 and later: a 4.3 workspace uses the internal modes, an older or
            // unversioned one the modal superposition count.
            Assert.Equal(7, LoadCase("4.3").GetNoOfEigenvaluesForSuperelement("4.3"));
            Assert.Equal(20, LoadCase("4.2").GetNoOfEigenvaluesForSuperelement("4.3"));
            Assert.Equal(20, LoadCase(null).GetNoOfEigenvaluesForSuperelement("4.3"));
            // Older software reads an older workspace, and refuses a newer one.
            Assert.Equal(20, LoadCase("4.1").GetNoOfEigenvaluesForSuperelement("4.2"));
            Assert.Throws<WindDataException>(() => LoadCase("4.3").GetNoOfEigenvaluesForSuperelement("4.2"));
        }
    }
}
