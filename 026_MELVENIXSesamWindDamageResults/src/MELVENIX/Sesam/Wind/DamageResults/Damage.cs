namespace MELVENIX.Sesam.Wind.DamageResults
{
    /// <summary>
    /// The fatigue damage of one hotspot from one load case and one Framework run.
    /// </summary>
    public class Damage
    {
        /// <summary>
        /// Unique id of the load case (wave/wind combination).
        /// </summary>
        public string Lc { get; set; }

        /// <summary>
        /// Number of the Framework journal file: 0 the base file, 1..N the additional ones.
        /// </summary>
        public int Run { get; set; }

        /// <summary>
        /// Damage per second of the fatigue window.
        /// </summary>
        public double PerSec { get; set; }

        /// <summary>
        /// Damage scaled by the occurrence factor and the lifetime share of the run.
        /// </summary>
        public double Scaled { get; set; }
    }
}
