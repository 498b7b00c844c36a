namespace MELVENIX.Sesam.Wind.NewDataMerger.Wind
{
    /// <summary>
    /// The load cases (time steps) of a Wajac run: the first and the last load case number.
    /// </summary>
    public class Discretization
    {
        public Discretization(int start, int end)
        {
            Index = (start, end);
        }

        public (int Start, int End) Index { get; }
    }
}
