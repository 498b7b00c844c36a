/*
 * Holds the settings for merging seismic acceleration output: a file prefix, a time increment and
 * a FEM file number, plus an optional load case kept private.
 */
using GALDALOR.Sesam.ExecutionModel;

namespace GALDALOR.Sesam.Wind.ExecutionModel
{
    public class SeismicAccelerationMergeContext : SesamWindExecutableContext
    {
        private SesamWindLoadcase LoadCase { get; }
        public SeismicAccelerationMergeContext()
        {
        }

        public SeismicAccelerationMergeContext(SesamWindLoadcase lc)
        {
            LoadCase = lc;
        }

        new public string FilePrefix { get; set; }
        new public double TimeIncrement { get; set; }
        public int FemFileNumber { get; set; }
    }
}
