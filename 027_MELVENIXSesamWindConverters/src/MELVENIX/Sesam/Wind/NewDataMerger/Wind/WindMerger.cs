namespace MELVENIX.Sesam.Wind.NewDataMerger.Wind
{
    /// <summary>
    /// Interpolates the wind or interface data at the load case times and adds it to the Wajac
    /// loads in the merge output L-file.
    /// </summary>
    public class WindMerger : WindOperatorBase
    {
        public WindMerger(WindOperatorConfiguration configuration) : base(configuration)
        {
        }

        protected override string Merge()
        {
            return WriteMergedLoadsFile(CreateInterpolatedCards(ReadWindData()));
        }
    }
}
