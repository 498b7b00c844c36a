namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// The load cases of a wave loads S-file: one per time step of its time axis, numbered from Start to End.
    /// </summary>
    public class Discretization
    {
        public (int Start, int End) Index { get; set; }
        public double StartTime { get; set; }
        public double TimeStep { get; set; }
    }
}
