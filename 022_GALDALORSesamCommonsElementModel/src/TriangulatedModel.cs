using GALDALOR.Sesam.Commons.Geometry.Evaluation;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    using System.Collections.Generic;
    using OBBEBEX.One.Geometry;

    /// <summary>
    /// Triangulation of an entire <see cref="SuperElementModel" /> instance
    /// </summary>
    public class TriangulatedModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sem">The super element model to triangulate</param>
        /// <param name="loadCase">The load case to consider when triangulating</param>
        public TriangulatedModel(SuperElementModel sem, int loadCase = 1)
        {
            LoadCase = loadCase;
            Model = sem;
            Triangulations = new Dictionary<int, TriangularMesh3D>();
            // Every super element is triangulated up front, and lookups assume every type present
            // is in Triangulations.
            Triangulate();
        }

        /// <summary>
        /// The load case used when triangulating the super elements
        /// </summary>
        public int LoadCase { get; private set; }

        /// <summary>
        /// The superelement model this instance is a triangulation of.
        /// </summary>
        public SuperElementModel Model { get; private set; }

        /// <summary>
        /// Triangulations of the super element bodies indexed by super element type
        /// </summary>
        public Dictionary<int, TriangularMesh3D> Triangulations { get; private set; }

        /// <summary>
        /// Calculates and returns the volume as well the centre of mass of the part of the model inside a given plane
        /// The orientation and depth of the plane is used, and the point of origin of the plane is ignored. The normal
        /// direction of the plane determines which side of the model is to be respected. Nodes belonging to the model
        /// but located in the opposite oirientation will have no impact on the calculations.
        /// </summary>
        /// <param name="plane">The plane to cut the <see cref="TriangulatedModel"/> in</param>
        /// <param name="centre">The centre of mass of the part of the model located at the
        /// side of the plane defined by its normal direction, in terms of the global axes</param>
        /// <param name="area">The area of the plane inside the model</param>
        /// <param name="centreOfArea">The centre of the area portion described by the first out
        /// parameter, in terms of the global axes</param>
        /// <returns>The volume of the part of the triangulation laying in the plane</returns>
        public double GetPartVolumeAndArea(Plane plane, out Point3D centre, out double area, out Point3D centreOfArea)
        {
            double totalVolume = 0;
            double totalArea = 0;

            // Temporary variables
            double cx = 0, cy = 0, cz = 0, cax = 0, cay = 0, caz = 0;
            Model.TraverseSuperElements(
                (shn, se, transform) =>
                    {
                        // The result for each occurrence is computed in local coordinates: the
                        // transform maps global to local, so the plane is moved in with it and the
                        // resulting centres are moved back with its inverse.
                        var v = Triangulations[se.SuperElementTypeNumber].GetPartVolumeAndArea(
                            new Plane(transform.Transform(plane.Position), transform.Transform(plane.Normal)), out var lc, out var a, out var o);
                        var localToGlobal = transform.Inverse();
                        totalVolume += v;
                        totalArea += a;

                        if (!Point3D.IsUndefined(lc))
                        {
                            var c = localToGlobal.Transform(lc);
                            // Each centre is weighted by volume, e.g. volumes 2 and 6 at x of 0
                            // and 4 give a centre at x = 3.
                            cx += c.X * v;
                            cy += c.Y * v;
                            cz += c.Z * v;
                        }

                        if (!Point3D.IsUndefined(o))
                        {
                            var c = localToGlobal.Transform(o);
                            cax += c.X * a;
                            cay += c.Y * a;
                            caz += c.Z * a;
                        }
                    });

            // Normalize
            if (System.Math.Abs(totalVolume) > double.Epsilon)
            {
                cx /= totalVolume;
                cy /= totalVolume;
                cz /= totalVolume;
            }

            if (System.Math.Abs(totalArea) > double.Epsilon)
            {
                cax /= totalArea;
                cay /= totalArea;
                caz /= totalArea;
            }

            centre = new Point3D(cx, cy, cz);
            centreOfArea = new Point3D(cax, cay, caz);
            area = totalArea;
            return totalVolume;
        }

        /// <summary>
        /// Returns the total volume of all models
        /// </summary>
        public double GetVolume()
        {
            double totalVolume = 0;
            // Counts each placement, so a repeated super element adds its volume once per
            // occurrence.
            Model.TraverseSuperElements(
                (shn, se, transform) => totalVolume += Triangulations[se.SuperElementTypeNumber].GetVolume());

            return totalVolume;
        }

        private void Triangulate()
        {
            foreach (var se in Model.SuperElements.Values)
            {
                // Fresh default options per super element, so all plates and solids are included
                // and none are excluded.
                var options = new TriangulationOptions();
                var triangulation = se.Triangulate(LoadCase, options);
                Triangulations.Add(se.SuperElementTypeNumber, triangulation.Mesh);
            }
        }
    }
}
