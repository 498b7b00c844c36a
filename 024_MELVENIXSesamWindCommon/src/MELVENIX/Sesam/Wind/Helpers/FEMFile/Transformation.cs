namespace MELVENIX.Sesam.Wind.Helpers.FEMFile
{
    public static class Transformation
    {
        public static double DegreesToRadians(double degrees)
        {
            return degrees * System.Math.PI / 180.0;
        }
    }
}
