/*
 * Describes a hollow circular pipe profile and builds its mesh as two rings of
 * options.NumberOfDivisions points, outer then inner. The ring end cap is a quad strip between the
 * rings; separate fans and index loops are built for each ring alone, indexing into OuterPoints
 * and InnerPoints rather than the combined array.
 */
using System;
using OBBEBEX.One.Geometry;
using Point = OBBEBEX.One.Geometry.Point;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Describes a pipe profile.
    /// </summary>
    public class PipeSection : BeamSection
    {
        /// <summary>
        /// The inner diameter in mm.
        /// </summary>
        public Double InnerDiameter { get; set; }

        /// <summary>
        /// The number of integration points in local Y and local Z directions used in Sesam Nonlinear analysis.
        /// </summary>
        public int NumberOfCircumferentialIntegrationPoints { get; set; }

        /// <summary>
        /// The number of integration points in local Y and local Z directions used in Sesam Nonlinear analysis.
        /// </summary>
        public int NumberOfRadialIntegrationPoints { get; set; }

        /// <summary>
        /// The outer diameter in mm.
        /// </summary>
        public Double OuterDiameter { get; set; }

        /// <summary>
        /// The wall thichkess in mm.
        /// </summary>
        public Double Thickness { get; set; }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override string TypeName
        {
            get { return "PIPE"; }
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override BeamSectionGeometry GetGeometry(BeamMeshOptions options)
        {
            // n must be at least 1. With 0, (n - 1) * 3 is negative and the array allocation at
            // 749 throws.
            int n = options.NumberOfDivisions;
            Double innerRadius = InnerDiameter * 0.5;
            Double outerRadius = OuterDiameter * 0.5;

            // An InnerDiameter of exactly 0 with a positive Thickness takes the inner radius from
            // the wall. For example, OuterDiameter 100 and Thickness 5 give an inner radius of 45.
            if (innerRadius.Equals(0.0) && Thickness > 0)
            {
                innerRadius = outerRadius - Thickness;
            }

            Point[] innerLocalPoints = new Point[n];
            Point[] outerLocalPoints = new Point[n];
            Point[] points = new Point[n * 2];

            for (int i = 0; i < n; i++)
            {
                Double angle = Math.PI * 2 * i / n;

                // The sine is negated so that the rings run clockwise. With n = 4 the outer points
                // are (r, 0), (0, -r), (-r, 0), (0, r).
                Double sine = -Math.Sin(angle);
                Double cosine = Math.Cos(angle);

                outerLocalPoints[i] = new Point(cosine * outerRadius, sine * outerRadius);
                innerLocalPoints[i] = new Point(cosine * innerRadius, sine * innerRadius);

                // The combined array holds the outer ring at indices 0..n-1 and the inner ring at
                // n..2n-1.
                points[i] = outerLocalPoints[i];
                points[i + n] = innerLocalPoints[i];
            }

            int[] endcapIndices = new int[n * 2 * 3];
            for (int i = 0; i < n; i++)
            {
                // d wraps the last segment back to point 0. Each segment gives two triangles,
                // (inner i, outer d, outer i) and (inner d, outer d, inner i), which together fill
                // the quad between the rings.
                int d = (i + 1) % n;

                endcapIndices[i * 6] = i + n;
                endcapIndices[i * 6 + 1] = d;
                endcapIndices[i * 6 + 2] = i;

                endcapIndices[i * 6 + 3] = d + n;
                endcapIndices[i * 6 + 4] = d;
                endcapIndices[i * 6 + 5] = i + n;
            }

            // Each ring fan uses local ring indices and fans out from point 0.
            int[] innerEndcapIndices = new int[(n - 1) * 3];
            int[] outerEndcapIndices = new int[(n - 1) * 3];
            for (int i = 0; (i + 1) < n; i++)
            {
                outerEndcapIndices[i * 3 + 2] = 0;
                outerEndcapIndices[i * 3 + 1] = i + 1;
                outerEndcapIndices[i * 3 + 0] = (i + 2) % n;

                innerEndcapIndices[i * 3 + 2] = 0;
                innerEndcapIndices[i * 3 + 1] = i + 1;
                innerEndcapIndices[i * 3 + 0] = (i + 2) % n;
            }

            int[] outlineIndices = new int[n * 2 * 2];
            int[] outerIndices = new int[n * 2];
            int[] innerIndices = new int[n * 2];
            for (int i = 0; i < n; i++)
            {
                outlineIndices[i * 2] = i;
                outlineIndices[i * 2 + 1] = (i + 1) % n;

                // The second half traces the inner ring backwards. With n = 4 it gives (4, 7), (7,
                // 6), (6, 5), (5, 4).
                outlineIndices[(i + n) * 2] = (n - i) % n + n;
                outlineIndices[(i + n) * 2 + 1] = n - (i + 1) + n;


                // outerIndices and innerIndices are identical, because each indexes its own ring
                // array.
                outerIndices[i * 2] = i;
                outerIndices[i * 2 + 1] = (i + 1) % n;


                innerIndices[i * 2] = i;
                innerIndices[i * 2 + 1] = (i + 1) % n;
            }

            return new BeamSectionGeometry()
            {
                EndCapIndices = endcapIndices,
                OutlineIndices = outlineIndices,

                OuterIndices = outerIndices,
                OuterEndCapIndices = outerEndcapIndices,
                InnerIndices = innerIndices,
                InnerEndCapIndices = innerEndcapIndices,

                Points = points,
                InnerPoints = innerLocalPoints,
                OuterPoints = outerLocalPoints,
                IsSmooth = true
            };
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override void Scale(double lengthScaleFactor, double densityScaleFactor)
        {
            InnerDiameter *= lengthScaleFactor;
            OuterDiameter *= lengthScaleFactor;
            Thickness *= lengthScaleFactor;
        }

        public override double GetOutlineArea()
        {
            // The area enclosed by the outer diameter; InnerDiameter and Thickness are not used.
            // With OuterDiameter 100 this is about 7854.
            return Math.PI * Math.Pow(OuterDiameter / 2.0, 2.0);
        }
    }
}
