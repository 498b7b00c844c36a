using MELVENIX.Sesam.Wind.Common;
using Xunit;

namespace SesamWindManager.Tests.SesamWindCommon
{
    public class SuperelementFormatTypeTests
    {
        /// <summary>
        /// The program's timing check takes the formats up to and including ExcelFile for plain
        /// runs and the later ones for conversions (016 MainWindowViewModel.SeismicControlPropertiesAndRunProgress.cs).
        /// </summary>
        [Fact]
        public void ConversionFormatsComeAfterExcelFile()
        {
            Assert.All(new[] { SuperelementFormatType.None, SuperelementFormatType.Sesam, SuperelementFormatType.FixedVHub },
                plain => Assert.True(plain <= SuperelementFormatType.ExcelFile));
            Assert.All(new[] { SuperelementFormatType.BHawC, SuperelementFormatType.BHawCSimultaneous, SuperelementFormatType.Bladed, SuperelementFormatType.VTS_FLEX5,
                    SuperelementFormatType.SpatialConvergence, SuperelementFormatType.SpectralConvergence },
                conversion => Assert.True(conversion > SuperelementFormatType.ExcelFile));
        }
    }
}
