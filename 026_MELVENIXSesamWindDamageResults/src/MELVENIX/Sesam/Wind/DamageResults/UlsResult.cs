namespace MELVENIX.Sesam.Wind.DamageResults
{
    /// <summary>
    /// One utilisation of an ULS check: a member position (member check) or a chord/brace of a
    /// joint (punch check), in one load case and Framework run.
    /// </summary>
    public class UlsResult
    {
        public string LoadCaseId { get; set; }

        public string LoadCaseName { get; set; }

        public int Run { get; set; }

        public string Member { get; set; }

        public string Position { get; set; }

        public string Joint { get; set; }

        public string Chord { get; set; }

        public string Brace { get; set; }

        public double Utilization { get; set; }
    }
}
