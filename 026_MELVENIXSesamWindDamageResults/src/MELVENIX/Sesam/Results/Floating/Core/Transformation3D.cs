namespace MELVENIX.Sesam.Results.Floating.Core
{
    /// <summary>
    /// A rigid body transformation: the translation (xm, ym, zm) and the rotations about x, y and z
    /// (phi, theta, psi), named as in ResponseDatabase.json.
    /// </summary>
    public struct Transformation3D
    {
        public double xm;
        public double ym;
        public double zm;
        public double phi;
        public double theta;
        public double psi;
    }
}
