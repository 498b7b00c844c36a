/*
 * Holds a named, ordered list of 3D points and supports a bounding box, a deep copy and value
 * equality. Equality compares names exactly and compares points pairwise in order, within an
 * absolute tolerance of 1e-10 per coordinate. The hash code, by contrast, is built from the exact
 * coordinate values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Class representing section in terms of geometry
    /// </summary>
    public class Section : ICloneable, IEquatable<Section>
    {
        /// <summary>
        /// Set by the constructor; Points recreates it lazily if it is ever null.
        /// </summary>
        private IList<Point3D> internalPoints;

        public Section(string sectionName)
        {
            Name = sectionName;
            internalPoints = new List<Point3D>();
        }

        public string Name { get; private set; }

        /// <summary>
        /// Returns the live list, so callers can add or remove points directly.
        /// </summary>
        public IList<Point3D> Points => internalPoints ?? (internalPoints = new List<Point3D>());

        public void AddPoint(Point3D point)
        {
            internalPoints.Add(point);
        }

        /// <summary>
        /// With no points the result stays Rect3D.Empty.
        /// </summary>
        public Rect3D GetBoundingBox()
        {
            var bounds = Rect3D.Empty;
            foreach (var p in internalPoints)
            {
                Rect3D.Union(ref bounds, p);
            }

            return bounds;
        }

        /// <summary>
        /// Points are copied into new Point3D values, while the name string is shared.
        /// </summary>
        public object Clone()
        {
            Section clone = new Section(Name);

            foreach (var p in internalPoints)
            {
                clone.AddPoint(new Point3D(p.X, p.Y, p.Z));
            }

            return clone;
        }

        public bool Equals(Section other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;
            if (Name != other.Name) return false;

            // Both are null
            if (internalPoints == null && other.internalPoints == null) return true;

            // One null and another not
            if (internalPoints == null || other.internalPoints == null) return false;

            // Order matters: the same points in a different order are unequal.
            if (internalPoints.Count != other.internalPoints.Count) return false;
            for (int i = 0; i < internalPoints.Count; i++)
            {
                var thisPoint = internalPoints[i];
                var otherPoint = other.internalPoints[i];

                // For example, (1,2,3) and (1+5e-11,2,3) match, but (1,2,3) and (1.001,2,3) do
                // not.
                if (!ArePointsEqual(thisPoint, otherPoint)) return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // Because obj is typed object, this == is a reference comparison, not the overloaded
            // operator.
            if (this == obj) return true;

            var section = obj as Section;
            return !ReferenceEquals(section, null) && Equals(section);
        }

        public override int GetHashCode()
        {
            // Combines the name and every coordinate with a multiply-by-23-and-add scheme;
            // overflow wraps, since C# arithmetic is unchecked by default.
            int hash = 17;
            hash = (hash * 23) + (Name?.GetHashCode() ?? 0);
            if (internalPoints != null)
            {
                foreach (var p in internalPoints)
                {
                    hash = (hash * 23) + p.X.GetHashCode();
                    hash = (hash * 23) + p.Y.GetHashCode();
                    hash = (hash * 23) + p.Z.GetHashCode();
                }
            }

            return hash;
        }

        /// <summary>
        /// Checks if two Sections are equal. 
        /// </summary>
        /// <remarks>Two if both sections are null they are considered to be equal.</remarks>
        /// <param name="left">First Section to compare.</param>
        /// <param name="right">Second Section to compare.</param>
        /// <returns></returns>
        public static bool operator ==(Section left, Section right)
        {
            // When left is null, the null-conditional yields null and ?? falls back to checking
            // whether right is null.
            return left?.Equals(right) ?? ReferenceEquals(right, null);
        }

        public static bool operator !=(Section left, Section right)
        {
            return !(left == right);
        }

        private static bool ArePointsEqual(Point3D point1, Point3D point2)
        {
            // The tolerance is absolute, not relative, and a difference of exactly 1e-10 counts as
            // unequal because the test is strict.
            const double epsilon = 1e-10;
            return (Math.Abs(point1.X - point2.X) < epsilon) &&
                   (Math.Abs(point1.Y - point2.Y) < epsilon) &&
                   (Math.Abs(point1.Z - point2.Z) < epsilon);
        }
    }
}
