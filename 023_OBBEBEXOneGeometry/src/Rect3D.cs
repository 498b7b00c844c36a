using System;
using System.Collections.Generic;

namespace OBBEBEX.One.Geometry
{
    /// <summary>
    /// An axis-aligned box in 3D space between the corner P1 (smallest coordinates) and the corner
    /// P2 (largest coordinates). The empty box has P1 at +infinity and P2 at -infinity, so that a
    /// union with anything gives that thing.
    /// </summary>
    public struct Rect3D
    {
        /// <summary>
        /// Initializes a new box spanning the two corners, in any order.
        /// </summary>
        public Rect3D(Point3D a, Point3D b)
        {
            this.P1 = new Point3D(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));
            this.P2 = new Point3D(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z));
        }

        /// <summary>
        /// The box that holds nothing.
        /// </summary>
        public static Rect3D Empty
        {
            get
            {
                Rect3D r = default(Rect3D);
                r.P1 = new Point3D(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity);
                r.P2 = new Point3D(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity);
                return r;
            }
        }

        /// <summary>
        /// The corner with the smallest coordinates.
        /// </summary>
        public Point3D P1 { get; private set; }

        /// <summary>
        /// The corner with the largest coordinates.
        /// </summary>
        public Point3D P2 { get; private set; }

        public bool IsEmpty => this.P1.X > this.P2.X || this.P1.Y > this.P2.Y || this.P1.Z > this.P2.Z;

        public double SizeX => this.IsEmpty ? 0 : this.P2.X - this.P1.X;

        public double SizeY => this.IsEmpty ? 0 : this.P2.Y - this.P1.Y;

        public double SizeZ => this.IsEmpty ? 0 : this.P2.Z - this.P1.Z;

        /// <summary>
        /// Grows the box to hold the point.
        /// </summary>
        public static void Union(ref Rect3D rect, Point3D p)
        {
            rect.P1 = new Point3D(Math.Min(rect.P1.X, p.X), Math.Min(rect.P1.Y, p.Y), Math.Min(rect.P1.Z, p.Z));
            rect.P2 = new Point3D(Math.Max(rect.P2.X, p.X), Math.Max(rect.P2.Y, p.Y), Math.Max(rect.P2.Z, p.Z));
        }

        /// <summary>
        /// Grows the box to hold the other box.
        /// </summary>
        public static void Union(ref Rect3D rect, Rect3D other)
        {
            if (other.IsEmpty)
            {
                return;
            }

            Union(ref rect, other.P1);
            Union(ref rect, other.P2);
        }

        /// <summary>
        /// The smallest box holding both boxes.
        /// </summary>
        public static Rect3D Union(Rect3D a, Rect3D b)
        {
            Union(ref a, b);
            return a;
        }

        /// <summary>
        /// The box of the points.
        /// </summary>
        public static Rect3D Union(IEnumerable<Point3D> points)
        {
            Rect3D r = Empty;
            foreach (Point3D p in points)
            {
                Union(ref r, p);
            }

            return r;
        }

        /// <summary>
        /// The box of the positions that the indices name.
        /// </summary>
        public static Rect3D Union(IEnumerable<int> indices, IList<Point3D> positions)
        {
            Rect3D r = Empty;
            foreach (int i in indices)
            {
                Union(ref r, positions[i]);
            }

            return r;
        }

        /// <summary>
        /// The box of the positions that the indices name, each transformed first.
        /// </summary>
        public static Rect3D Union(IEnumerable<int> indices, IList<Point3D> positions, Matrix3D transform)
        {
            Rect3D r = Empty;
            foreach (int i in indices)
            {
                Union(ref r, transform.Transform(positions[i]));
            }

            return r;
        }

        /// <summary>
        /// The box holding the eight transformed corners of the box.
        /// </summary>
        public static Rect3D Transform(Rect3D rect, Matrix3D transform)
        {
            if (rect.IsEmpty)
            {
                return rect;
            }

            Rect3D r = Empty;
            foreach (double x in new[] { rect.P1.X, rect.P2.X })
            {
                foreach (double y in new[] { rect.P1.Y, rect.P2.Y })
                {
                    foreach (double z in new[] { rect.P1.Z, rect.P2.Z })
                    {
                        Union(ref r, transform.Transform(new Point3D(x, y, z)));
                    }
                }
            }

            return r;
        }
    }
}
