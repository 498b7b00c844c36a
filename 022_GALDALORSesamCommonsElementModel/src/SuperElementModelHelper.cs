namespace GALDALOR.Sesam.Commons.ElementModel
{
    using System;
    using System.Globalization;
    using System.IO;
    using OBBEBEX.One.Geometry;
    using GALDALOR.Sesam.Commons.IO;
    using SifReader = GALDALOR.Sesam.Commons.IO.SifReader;
    using SifWriter = GALDALOR.Sesam.Commons.IO.SifWriter;

    /// <summary>
    /// Auxiliary utilities for working with <see cref="SuperElementModel"/> instances
    /// </summary>
    public static class SuperElementModelHelper
    {
        /// <summary>
        /// Transforms a super element model described by the stream so that all node coordinates as
        /// well as super-transformations are subjects to the specified transformation. If optional
        /// parameter targetElementType is set the elture, it will rename the model accordingly.
        /// </summary>
        /// <param name="source">Source stream containing the superelement</param>
        /// <param name="sourceElementType">Source stream superelement number</param>
        /// <param name="transform">Transformation to apply to the model</param>
        /// <param name="destination">Destination stream to write the stream into</param>
        /// <param name="destinationElementType">Superelement number to rename the superelement to</param>
        public static void TransformModel(
            Stream source,
            int sourceElementType,
            Matrix3D transform,
            Stream destination,
            int destinationElementType = 0)
        {
            // Stream and read super element path
            using (SifReader reader = new SifReader(source))
            using (SifWriter writer = new SifWriter(destination))
            {
                // Both reader and writer are disposed here, which may close the caller's streams.
                TransformModel(reader, sourceElementType, transform, writer, destinationElementType);
            }
        }

        /// <summary>
        /// Transforms a super element model described by the stream so that all node coordinates as
        /// well as super-transformations are subjects to the specified transformation. If optional
        /// parameter targetElementType is set the elture, it will rename the model accordingly.
        /// </summary>
        /// <param name="reader">The reader containing containing the model specification</param>
        /// <param name="sourceElementType">Source stream superelement number</param>
        /// <param name="transform">Transformation to apply to the model</param>
        /// <param name="writer">Destination stream to write the stream into</param>
        /// <param name="destinationElementType">Superelement number to rename the superelement to</param>
        public static void TransformModel(SifReader reader, int sourceElementType, Matrix3D transform, SifWriter writer, int destinationElementType = 0)
        {
            // Zero means keep the original number, so zero itself cannot be chosen as a target.
            if (destinationElementType == 0)
            {
                destinationElementType = sourceElementType;
            }

            // Cards are copied one by one until the reader returns null; unrecognised cards pass
            // through unchanged.
            while (true)
            {
                SifCard card = reader.ReadCard();
                if (card == null)
                {
                    break;
                }

                if (card.Ident == "IDENT")
                {
                    // Field 1 of IDENT carries the super element number.
                    card[1] = destinationElementType;
                }

                if (card.Ident == "GCOORD")
                {
                    // Node coordinates are in fields 1 to 3 of GCOORD.
                    Point3D point = new Point3D(card[1], card[2], card[3]);
                    var newPoint = transform.Transform(point);
                    card[1] = newPoint.X;
                    card[2] = newPoint.Y;
                    card[3] = newPoint.Z;
                }

                if (card.Ident == "HSUPTRAN")
                {
                    // Process super element translation
                    Matrix3D m = CreateTransform(card);

                    // The stored matrix maps parent to local coordinates, so the parent side is
                    // first moved back with the inverse of the given transform.
                    m = transform.Inverse() * m;

                    // Write back fields
                    card[2] = m.M11;
                    card[3] = m.M12;
                    card[4] = m.M13;
                    card[5] = m.M14;
                    card[6] = m.M21;
                    card[7] = m.M22;
                    card[8] = m.M23;
                    card[9] = m.M24;
                    card[10] = m.M31;
                    card[11] = m.M32;
                    card[12] = m.M33;
                    card[13] = m.M34;
                    card[14] = m.OffsetX;
                    card[15] = m.OffsetY;
                    card[16] = m.OffsetZ;
                    card[17] = m.M44;
                }

                // The modified card is written before the date comment, so the comment always
                // follows IDENT.
                writer.WriteCard(card);
                if (card.Ident == "IDENT")
                {
                    // Insert a date comment after the header
                    SifTextCard comment = new SifTextCard("DATE")
                    {
                        // Wrong spacing - but it follows the SIF-format
                        Text = string.Format(
                            CultureInfo.InvariantCulture,
                            "DATE:     {0}         TIME:         {1}\nTRANSFORMATION APPLIED",
                            DateTime.Now.ToString("dd-MMM-yyyy").ToUpperInvariant(),
                            DateTime.Now.ToString("HH:mm:ss"))
                    };
                    // The arguments to SetData follow SifTextCard's own layout for this card.
                    comment.SetData(1, 0, 2, 72);
                    writer.WriteCard(comment);
                }
            }
        }

        /// <summary>
        /// Builds a matrix from HSUPTRAN fields 2 to 17, row by row.
        /// </summary>
        private static Matrix3D CreateTransform(SifCard c)
        {
            return new Matrix3D(
                c[2],
                c[3],
                c[4],
                c[5],
                c[6],
                c[7],
                c[8],
                c[9],
                c[10],
                c[11],
                c[12],
                c[13],
                c[14],
                c[15],
                c[16],
                c[17]);
        }
    }
}
