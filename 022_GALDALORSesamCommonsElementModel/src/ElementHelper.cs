namespace GALDALOR.Sesam.Commons.ElementModel
{
    #region Using Directives

    using System;

    using OBBEBEX.One.Geometry;

    using GALDALOR.Sesam.Commons.Geometry.Evaluation;

    #endregion

    /// <summary>
    /// Element helper.
    /// </summary>
    public static class ElementHelper
    {
        #region Public Methods and Operators

        /// <summary>
        /// Finds the center of gravity of a triangle.
        /// </summary>
        /// <param name="i">
        /// The index in a three-digit number, corresponding to cornerIndex.
        /// </param>
        /// <param name="p0">
        /// The p0.
        /// </param>
        /// <param name="p1">
        /// The p1.
        /// </param>
        /// <param name="p2">
        /// The p2.
        /// </param>
        /// <param name="cornerThickness">
        /// The corner thickness.
        /// </param>
        /// <returns>
        /// The Point3D.
        /// </returns>
        public static Point3D FindTriangleCog(int i, Point3D p0, Point3D p1, Point3D p2, double[] cornerThickness)
        {
            // The volume is computed first so a degenerate or zero-thickness triangle returns
            // Undefined instead of dividing by zero below.
            var volume = FindTriangleVolume(i, p0, p1, p2, cornerThickness);

            if (volume == 0)
            {
                return Point3D.Undefined;
            }

            var x0 = p0.X;
            var y0 = p0.Y;
            var z0 = p0.Z;
            var x1 = p1.X;
            var y1 = p1.Y;
            var z1 = p1.Z;
            var x2 = p2.X;
            var y2 = p2.Y;
            var z2 = p2.Z;
            // i is the flat offset of the first corner, so cornerThickness needs entries i to i +
            // 2.
            var t0 = cornerThickness[i];
            var t1 = cornerThickness[i + 1];
            var t2 = cornerThickness[i + 2];

            // Each coordinate is the first moment of a linearly varying thickness over the
            // triangle: same-corner products weigh 1/12, mixed ones 1/24. With all thicknesses t,
            // x gives (x0 + x1 + x2)·t/6.
            var sum = new Vector3D(
                (x2 * t0) / 24 + (x2 * t2) / 12 + (x0 * t0) / 12 + (x0 * t2) / 24 + (x0 * t1) / 24 + (x1 * t0) / 24
                + (x1 * t1) / 12 + (x1 * t2) / 24 + (x2 * t1) / 24,
                (y2 * t2) / 12 + (y0 * t2) / 24 + (y1 * t0) / 24 + (y2 * t0) / 24 + (y0 * t0) / 12 + (y2 * t1) / 24
                + (y0 * t1) / 24 + (y1 * t2) / 24 + (y1 * t1) / 12,
                (z2 * t2) / 12 + (z2 * t0) / 24 + (z0 * t2) / 24 + (z0 * t0) / 12 + (z2 * t1) / 24 + (z1 * t2) / 24
                + (z1 * t1) / 12 + (z1 * t0) / 24 + (z0 * t1) / 24);

            Vector3D a = p1 - p0;
            Vector3D b = p2 - p0;

            // The moment is scaled by twice the area and divided by the volume. With uniform
            // thickness t, volume = 2A·3t/6 = A·t, so the result is the plain centroid (x0 + x1 +
            // x2)/3.
            var sumdiv = sum * (Vector3D.CrossProduct(a, b).Length / volume);
            return Point3D.Origin + sumdiv;
        }

        /// <summary>
        /// Finds the triangle volume.
        /// </summary>
        /// <param name="i">
        /// The index.
        /// </param>
        /// <param name="p0">
        /// The first point.
        /// </param>
        /// <param name="p1">
        /// The second point.
        /// </param>
        /// <param name="p2">
        /// The third point.
        /// </param>
        /// <param name="cornerThickness">
        /// The corner thickness.
        /// </param>
        /// <returns>
        /// The volume.
        /// </returns>
        public static double FindTriangleVolume(int i, Point3D p0, Point3D p1, Point3D p2, double[] cornerThickness)
        {
            Vector3D a = p1 - p0;
            Vector3D b = p2 - p0;
            // The cross product length is twice the triangle area, so this is A·(t0 + t1 + t2)/3,
            // area times mean corner thickness. Example: area 2 with thicknesses 1, 2, 3 gives
            // 4·6/6 = 4.
            var temp = (Vector3D.CrossProduct(a, b).Length * (cornerThickness[i] + cornerThickness[i + 1] + cornerThickness[i + 2]))
                   / 6;
            return temp;
        }

        /// <summary>
        /// Gets the mass matrix for a beam segment.
        /// </summary>
        /// <param name="p0">
        /// The first point.
        /// </param>
        /// <param name="p1">
        /// The second point.
        /// </param>
        /// <param name="density">
        /// The density.
        /// </param>
        /// <param name="area">
        /// The area.
        /// </param>
        /// <returns>
        /// The mass matrix.
        /// </returns>
        public static MassMatrix GetSegmentMassMatrix(Point3D p0, Point3D p1, double density, double area)
        {
            var x0 = p0.X;
            var y0 = p0.Y;
            var z0 = p0.Z;
            var x1 = p1.X;
            var y1 = p1.Y;
            var z1 = p1.Z;
            var length = (p1 - p0).Length;
            // The segment mass is length × area × density; a zero-length segment gives zero mass
            // and zero inertia, not an error.
            var mlocal = length * area * density;

            // Inertia about the global axes for mass spread evenly along the line: the integral of
            // y² + z² along the segment is (y0² + y0y1 + y1²)/3 + (z0² + z0z1 + z1²)/3.
            var ix1 = mlocal * ((y0 * y0) + (y0 * y1) + (y1 * y1) + (z0 * z0) + (z0 * z1) + (z1 * z1)) / 3;
            var iy1 = mlocal * ((x0 * x0) + (x0 * x1) + (x1 * x1) + (z0 * z0) + (z0 * z1) + (z1 * z1)) / 3;
            var iz1 = mlocal * ((x0 * x0) + (x0 * x1) + (x1 * x1) + (y0 * y0) + (y0 * y1) + (y1 * y1)) / 3;
            // The product integral for a line is (x0y0 + x1y1)/3 + (x0y1 + x1y0)/6; the halves
            // inside the /3 give the 1/6.
            var ixy = mlocal * ((x0 * y1 / 2) + (x1 * y0 / 2) + (x1 * y1) + (x0 * y0)) / 3;
            var ixz = mlocal * ((x0 * z1 / 2) + (x1 * z0 / 2) + (x1 * z1) + (x0 * z0)) / 3;
            var iyz = mlocal * ((y0 * z1 / 2) + (y1 * z0 / 2) + (y0 * z0) + (y1 * z1)) / 3;
            var midpoint = p0 + ((p1 - p0) * 0.5);

            // Products of inertia are stored negated, as in the shell and tetrahedron matrices, so
            // that all three can be summed together.
            MassMatrix m = new MassMatrix(mlocal, midpoint)
                                 {
                                     Ix = ix1,
                                     Iy = iy1,
                                     Iz = iz1,
                                     Ixy = -ixy,
                                     Ixz = -ixz,
                                     Iyz = -iyz
                                 };
            return m;
        }

        /// <summary>
        /// Gets the shell mass matrix.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="triangleIndices">
        /// The triangle indices.
        /// </param>
        /// <param name="cornerThickness">
        /// The corner thickness.
        /// </param>
        /// <param name="density">
        /// The density.
        /// </param>
        /// <returns>
        /// The mass matrix.
        /// </returns>
        public static MassMatrix GetShellMassMatrix(
            Point3D[] points,
            int[] triangleIndices,
            double[] cornerThickness,
            double density)
        {
            var result = new MassMatrix();

            // triangleIndices is read three at a time; a length not divisible by 3 reads past the
            // end and throws.
            for (var i = 0; i < triangleIndices.Length; i += 3)
            {
                var p0 = points[triangleIndices[i]];
                var p1 = points[triangleIndices[i + 1]];
                var p2 = points[triangleIndices[i + 2]];

                // The same i indexes the corner thicknesses, so cornerThickness must be parallel
                // to triangleIndices and have one entry per triangle corner.
                var v = FindTriangleVolume(i, p0, p1, p2, cornerThickness);

                // Triangles with no volume are skipped so FindTriangleCog is never asked for a
                // centroid it would return as Undefined.
                if (v == 0)
                {
                    continue;
                }

                var m = v * density;
                var cog = FindTriangleCog(i, p0, p1, p2, cornerThickness);

                var intXX = FindIntegralXX(i, p0, p1, p2, cornerThickness);
                var intYY = FindIntegralYY(i, p0, p1, p2, cornerThickness);
                var intZZ = FindIntegralZZ(i, p0, p1, p2, cornerThickness);

                var a = p1 - p0;
                var b = p2 - p0;
                var area = Vector3D.CrossProduct(a, b).Length;
                // The XX, YY and ZZ integrals lack the cross product factor, so it is applied
                // here. The product terms below already include it inside their helpers.
                var ix = density * area * (intYY + intZZ);
                var iy = density * area * (intXX + intZZ);
                var iz = density * area * (intXX + intYY);
                var ixy = density * FindTriangleVolumeIxy(i, p0, p1, p2, cornerThickness);
                var ixz = density * FindTriangleVolumeIxz(i, p0, p1, p2, cornerThickness);
                var iyz = density * FindTriangleVolumeIyz(i, p0, p1, p2, cornerThickness);
                // The per-triangle matrices are built around the global origin and combined
                // through Add; an empty index array returns the empty matrix.
                result.Add(new MassMatrix(m, cog)
                               {
                                   Ix = ix,
                                   Iy = iy,
                                   Iz = iz,
                                   Ixy = -ixy,
                                   Ixz = -ixz,
                                   Iyz = -iyz
                               });
            }

            return result;
        }

        /// <summary>
        /// Gets the tetrahedron mass matrix.
        /// </summary>
        /// <param name="p1">
        /// The first point.
        /// </param>
        /// <param name="p2">
        /// The second point.
        /// </param>
        /// <param name="p3">
        /// The third point.
        /// </param>
        /// <param name="p4">
        /// The fourth point.
        /// </param>
        /// <param name="density">
        /// The density.
        /// </param>
        /// <returns>
        /// The mass matrix.
        /// </returns>
        public static MassMatrix GetTetrahedronMassMatrix(Point3D p1, Point3D p2, Point3D p3, Point3D p4, double density)
        {
            var volume = TetrahedronHelper.Volume(p1, p2, p3, p4);

            // A degenerate tetrahedron gives an empty matrix rather than a zero-mass matrix with a
            // centroid.
            if (volume == 0)
            {
                return new MassMatrix();
            }

            var m = volume * density;
            var cog = TetrahedronHelper.Midpoint(p1, p2, p3, p4);

            var ix = density * TetrahedronHelper.Ixx(p1, p2, p3, p4);
            var iy = density * TetrahedronHelper.Iyy(p1, p2, p3, p4);
            var iz = density * TetrahedronHelper.Izz(p1, p2, p3, p4);
            var ixy = density * TetrahedronHelper.Ixy(p1, p2, p3, p4);
            var ixz = density * TetrahedronHelper.Ixz(p1, p2, p3, p4);
            var iyz = density * TetrahedronHelper.Iyz(p1, p2, p3, p4);

            // The signs are negated as in the beam and shell methods so the Add totals match.
            return new MassMatrix(m, cog) { Ix = ix, Iy = iy, Iz = iz, Ixy = -ixy, Ixz = -ixz, Iyz = -iyz };
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds the integral xx.
        /// </summary>
        /// <param name="currentIndex">
        /// The current index.
        /// </param>
        /// <param name="p0">
        /// The first point.
        /// </param>
        /// <param name="p1">
        /// The second point.
        /// </param>
        /// <param name="p2">
        /// The third point.
        /// </param>
        /// <param name="cornerThickness">
        /// The corner thickness.
        /// </param>
        /// <returns>
        /// The value
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Readability",
            "SA1123:DoNotPlaceRegionsWithinElements",
            Justification = "We like this setup.")]
        private static double FindIntegralXX(int currentIndex, Point3D p0, Point3D p1, Point3D p2, double[] cornerThickness)
        {
            var x0 = p0.X;
            var x1 = p1.X;
            var x2 = p2.X;
            var t0 = cornerThickness[currentIndex];
            var t1 = cornerThickness[currentIndex + 1];
            var t2 = cornerThickness[currentIndex + 2];
            // The second moment of x over the triangle, weighted by linear thickness: weights are
            // 1/20 for xi²·ti, 1/60 for xi²·tj, 1/30 for xi·xj·ti or tj, and 1/60 for xi·xj·tk. It
            // still needs multiplying by twice the area.
            var result = ((x2 * x0 * t2) / 30) + ((x2 * x0 * t0) / 30) + ((x1 * x2 * t0) / 60) + ((x1 * x1 * t1) / 20)
                         + ((x1 * x1 * t0) / 60) + ((x1 * x2 * t2) / 30) + ((x2 * x2 * t1) / 60) + ((x0 * x0 * t1) / 60)
                         + ((x1 * x2 * t1) / 30) + ((x2 * x2 * t0) / 60) + ((x0 * x0 * t0) / 20) + ((x0 * x0 * t2) / 60)
                         + ((x1 * x0 * t1) / 30) + ((x2 * x2 * t2) / 20) + ((x2 * x0 * t1) / 60) + ((x1 * x0 * t2) / 60)
                         + ((x1 * x0 * t0) / 30) + ((x1 * x1 * t2) / 60);

            return result;
        }

        /// <summary>
        /// Finds the integral yy.
        /// </summary>
        /// <param name="currentIndex">
        /// Index of the current.
        /// </param>
        /// <param name="p0">
        /// The point
        /// </param>
        /// <param name="p1">
        /// The p1.
        /// </param>
        /// <param name="p2">
        /// The p2.
        /// </param>
        /// <param name="cornerThickness">
        /// The corner thickness.
        /// </param>
        /// <returns>
        /// The Y integral
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Readability",
            "SA1123:DoNotPlaceRegionsWithinElements",
            Justification = "We like this setup.")]
        private static double FindIntegralYY(int currentIndex, Point3D p0, Point3D p1, Point3D p2, double[] cornerThickness)
        {
            var y0 = p0.Y;
            var y1 = p1.Y;
            var y2 = p2.Y;
            var t0 = cornerThickness[currentIndex];
            var t1 = cornerThickness[currentIndex + 1];
            var t2 = cornerThickness[currentIndex + 2];

            var result = ((y2 * y2 * t2) / 20) + ((y0 * y0 * t0) / 20) + ((y2 * y0 * t0) / 30) + ((y0 * y0 * t2) / 60)
                         + ((y1 * y1 * t0) / 60) + ((y1 * y1 * t2) / 60) + ((y2 * y0 * t2) / 30) + ((y0 * y0 * t1) / 60)
                         + ((y1 * y2 * t2) / 30) + ((y2 * y2 * t1) / 60) + ((y2 * y2 * t0) / 60) + ((y1 * y2 * t0) / 60)
                         + ((y1 * y0 * t0) / 30) + ((y1 * y1 * t1) / 20) + ((y2 * y0 * t1) / 60) + ((y1 * y2 * t1) / 30)
                         + ((y1 * y0 * t2) / 60) + ((y1 * y0 * t1) / 30);

            return result;
        }

        /// <summary>
        /// Finds the integral zz.
        /// </summary>
        /// <param name="currentIndex">
        /// Index of the current.
        /// </param>
        /// <param name="p0">
        /// The first point.
        /// </param>
        /// <param name="p1">
        /// The second point.
        /// </param>
        /// <param name="p2">
        /// The third point.
        /// </param>
        /// <param name="cornerThickness">
        /// The corner thickness.
        /// </param>
        /// <returns>
        /// The Z integral
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Readability",
            "SA1123:DoNotPlaceRegionsWithinElements",
            Justification = "We like this setup.")]
        private static double FindIntegralZZ(int currentIndex, Point3D p0, Point3D p1, Point3D p2, double[] cornerThickness)
        {
            var z0 = p0.Z;
            var z1 = p1.Z;
            var z2 = p2.Z;
            var t0 = cornerThickness[currentIndex];
            var t1 = cornerThickness[currentIndex + 1];
            var t2 = cornerThickness[currentIndex + 2];

            var result = ((z1 * z1 * t1) / 20) + ((z2 * z0 * t2) / 30) + ((z2 * z0 * t0) / 30) + ((z0 * z0 * t0) / 20)
                         + ((z0 * z0 * t2) / 60) + ((z2 * z2 * t1) / 60) + ((z2 * z2 * t0) / 60) + ((z2 * z2 * t2) / 20)
                         + ((z0 * z0 * t1) / 60) + ((z2 * z0 * t1) / 60) + ((z1 * z2 * t1) / 30) + ((z1 * z1 * t2) / 60)
                         + ((z1 * z0 * t2) / 60) + ((z1 * z1 * t0) / 60) + ((z1 * z0 * t1) / 30) + ((z1 * z2 * t0) / 60)
                         + ((z1 * z0 * t0) / 30) + ((z1 * z2 * t2) / 30);

            return result;
        }

        /// <summary>
        /// Finds the triangle volume ixy.
        /// </summary>
        /// <param name="currentIndex">
        /// Index of the current.
        /// </param>
        /// <param name="p0">
        /// The first point.
        /// </param>
        /// <param name="p1">
        /// The second point.
        /// </param>
        /// <param name="p2">
        /// The third point.
        /// </param>
        /// <param name="cornerThickness">
        /// The corner thickness.
        /// </param>
        /// <returns>
        /// The ixy.
        /// </returns>
        private static double FindTriangleVolumeIxy(int currentIndex, Point3D p0, Point3D p1, Point3D p2, double[] cornerThickness)
        {
            var x0 = p0.X;
            var y0 = p0.Y;
            var x1 = p1.X;
            var y1 = p1.Y;
            var x2 = p2.X;
            var y2 = p2.Y;
            var t0 = cornerThickness[currentIndex];
            var t1 = cornerThickness[currentIndex + 1];
            var t2 = cornerThickness[currentIndex + 2];
            // The mixed xy moment uses weights of 1/20, 1/60 and 1/120 depending on how the corner
            // indices of x, y and t coincide. Unlike the XX, YY and ZZ integrals, the twice-area
            // factor is applied here before returning.
            var result = (x0 * y0 * t2 / 60) + (x0 * y0 * t0 / 20) + (x0 * y2 * t2 / 60) + (x0 * y2 * t0 / 60)
                         + (x2 * y0 * t2 / 60) + (x2 * y0 * t0 / 60) + (x2 * y2 * t2 / 20) + (x2 * y2 * t0 / 60)
                         + (x1 * y1 * t0 / 60) + (x2 * y1 * t0 / 120) + (x2 * y2 * t1 / 60) + (x1 * y0 * t1 / 60)
                         + (x0 * y1 * t2 / 120) + (x0 * y0 * t1 / 60) + (x1 * y2 * t2 / 60) + (x0 * y2 * t1 / 120)
                         + (x2 * y1 * t2 / 60) + (x2 * y0 * t1 / 120) + (x1 * y0 * t2 / 120) + (x0 * y1 * t0 / 60)
                         + (x1 * y1 * t2 / 60) + (x0 * y1 * t1 / 60) + (x1 * y2 * t1 / 60) + (x2 * y1 * t1 / 60)
                         + (x1 * y2 * t0 / 120) + (x1 * y0 * t0 / 60) + (x1 * y1 * t1 / 20);
            Vector3D a = p1 - p0;
            Vector3D b = p2 - p0;
            return Vector3D.CrossProduct(a, b).Length * result;
        }

        /// <summary>
        /// Finds the triangle volume ixz.
        /// </summary>
        /// <param name="currentIndex">
        /// Index of the current.
        /// </param>
        /// <param name="p0">
        /// The first point.
        /// </param>
        /// <param name="p1">
        /// The second point.
        /// </param>
        /// <param name="p2">
        /// The third point.
        /// </param>
        /// <param name="cornerThickness">
        /// The corner thickness.
        /// </param>
        /// <returns>
        /// The ixz.
        /// </returns>
        private static double FindTriangleVolumeIxz(int currentIndex, Point3D p0, Point3D p1, Point3D p2, double[] cornerThickness)
        {
            var x0 = p0.X;
            var z0 = p0.Z;
            var x1 = p1.X;
            var z1 = p1.Z;
            var x2 = p2.X;
            var z2 = p2.Z;
            var t0 = cornerThickness[currentIndex];
            var t1 = cornerThickness[currentIndex + 1];
            var t2 = cornerThickness[currentIndex + 2];

            // Same weighting as the xy product with z in place of y; the twice-area factor is
            // included.
            var result = (x0 * z0 * t2 / 60) + (x0 * z0 * t0 / 20) + (x0 * z2 * t2 / 60) + (x0 * z2 * t0 / 60)
                         + (x2 * z0 * t2 / 60) + (x2 * z0 * t0 / 60) + (x2 * z2 * t2 / 20) + (x2 * z2 * t0 / 60)
                         + (x2 * z0 * t1 / 120) + (x1 * z0 * t0 / 60) + (x1 * z0 * t1 / 60) + (x1 * z2 * t1 / 60)
                         + (x1 * z1 * t2 / 60) + (x1 * z2 * t0 / 120) + (x1 * z2 * t2 / 60) + (x0 * z1 * t2 / 120)
                         + (x1 * z1 * t1 / 20) + (x2 * z2 * t1 / 60) + (x2 * z1 * t1 / 60) + (x2 * z1 * t2 / 60)
                         + (x0 * z0 * t1 / 60) + (x0 * z1 * t1 / 60) + (x1 * z0 * t2 / 120) + (x2 * z1 * t0 / 120)
                         + (x0 * z1 * t0 / 60) + (x1 * z1 * t0 / 60) + (x0 * z2 * t1 / 120);
            Vector3D a = p1 - p0;
            Vector3D b = p2 - p0;
            return Vector3D.CrossProduct(a, b).Length * result;
        }

        /// <summary>
        /// Finds the triangle volume iyz.
        /// </summary>
        /// <param name="currentIndex">
        /// Index of the current.
        /// </param>
        /// <param name="p0">
        /// The first point.
        /// </param>
        /// <param name="p1">
        /// The second point.
        /// </param>
        /// <param name="p2">
        /// The third point.
        /// </param>
        /// <param name="cornerThickness">
        /// The corner thickness.
        /// </param>
        /// <returns>
        /// The iyz.
        /// </returns>
        private static double FindTriangleVolumeIyz(int currentIndex, Point3D p0, Point3D p1, Point3D p2, double[] cornerThickness)
        {
            var y0 = p0.Y;
            var z0 = p0.Z;
            var y1 = p1.Y;
            var z1 = p1.Z;
            var y2 = p2.Y;
            var z2 = p2.Z;
            var t0 = cornerThickness[currentIndex];
            var t1 = cornerThickness[currentIndex + 1];
            var t2 = cornerThickness[currentIndex + 2];

            // Same weighting as the xy product using y and z; the twice-area factor is included.
            var result = (y0 * z0 * t2 / 60) + (y0 * z0 * t0 / 20) + (y0 * z2 * t2 / 60) + (y0 * z2 * t0 / 60)
                         + (y2 * z0 * t2 / 60) + (y2 * z0 * t0 / 60) + (y2 * z2 * t2 / 20) + (y2 * z2 * t0 / 60)
                         + (y1 * z2 * t1 / 60) + (y2 * z1 * t1 / 60) + (y1 * z2 * t2 / 60) + (y0 * z1 * t0 / 60)
                         + (y2 * z1 * t0 / 120) + (y1 * z2 * t0 / 120) + (y1 * z0 * t1 / 60) + (y2 * z0 * t1 / 120)
                         + (y2 * z1 * t2 / 60) + (y0 * z1 * t1 / 60) + (y0 * z1 * t2 / 120) + (y1 * z1 * t0 / 60)
                         + (y1 * z1 * t2 / 60) + (y1 * z0 * t0 / 60) + (y0 * z0 * t1 / 60) + (y1 * z1 * t1 / 20)
                         + (y0 * z2 * t1 / 120) + (y2 * z2 * t1 / 60) + (y1 * z0 * t2 / 120);
            Vector3D a = p1 - p0;
            Vector3D b = p2 - p0;
            return Vector3D.CrossProduct(a, b).Length * result;
        }
        #endregion
    }
}
