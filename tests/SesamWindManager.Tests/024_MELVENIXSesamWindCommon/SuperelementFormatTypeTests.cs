using MELVENIX.Sesam.Wind.Common;
using Xunit;

namespace SesamWindManager.Tests.SesamWindCommon
{
    public class SuperelementFormatTypeTests
    {
        /// <summary>
        /// The program's timing check takes the formats up to and including ExcelFile for plain
        /// runs and the later ones for conversions (016 MainWindowViewModel.21.cs): the formats
        /// that plain runs pass, and those of the superelement jobs.
        /// </summary>
        [Theory]
        [InlineData(SuperelementFormatType.None, false)]
        [InlineData(SuperelementFormatType.Sesam, false)]
        [InlineData(SuperelementFormatType.FixedVHub, false)]
        [InlineData(SuperelementFormatType.BHawC, true)]
        [InlineData(SuperelementFormatType.BHawCSimultaneous, true)]
        [InlineData(SuperelementFormatType.Bladed, true)]
        [InlineData(SuperelementFormatType.VTS_FLEX5, true)]
        [InlineData(SuperelementFormatType.SpatialConvergence, true)]
        [InlineData(SuperelementFormatType.SpectralConvergence, true)]
        public void ConversionFormatsComeAfterExcelFile(SuperelementFormatType format, bool conversion)
        {
            Assert.Equal(conversion, format > SuperelementFormatType.ExcelFile);
        }
    }
}
