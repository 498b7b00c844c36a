/*
 * Holds a named, oriented group of sections in the order they were added. The bounding box, clone,
 * equality and hash all walk that same ordered list. Two patches are equal when their name, their
 * orientation and their section sequence all match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// A named group of sections of a section model sharing one orientation.
    /// </summary>
    public class SectionPatch : ICloneable, IEquatable<SectionPatch>
    {
        /// <summary>
        /// Insertion order matters: Equals and GetHashCode compare sections position by position,
        /// so the same sections in a different order are not equal.
        /// </summary>
        private readonly List<Section> internalSections;

        public SectionPatch(string name, SectionOrientation orientation)
        {
            Name = name;
            Orientation = orientation;
            internalSections = new List<Section>();
        }

        public string Name { get; private set; }

        public SectionOrientation Orientation { get; private set; }

        public IEnumerable<Section> Sections => internalSections;

        public void AddSection(Section section)
        {
            internalSections.Add(section);
        }

        /// <summary>
        /// The box of all sections' points; an empty patch returns Rect3D.Empty.
        /// </summary>
        public Rect3D GetBoundingBox()
        {
            var bounds = Rect3D.Empty;
            foreach (var section in internalSections)
            {
                // Union of boxes skips any empty box, so a section with empty bounds leaves the
                // result unchanged.
                Rect3D.Union(ref bounds, section.GetBoundingBox());
            }

            return bounds;
        }

        public object Clone()
        {
            var clone = new SectionPatch(Name, Orientation);
            foreach (var section in internalSections)
            {
                // The clone gets its own list, so adding sections to it later leaves this patch
                // unchanged.
                clone.AddSection(section.Clone() as Section);
            }

            return clone;
        }

        /// <summary>
        /// Sections are compared in order, using the section's own Equals.
        /// </summary>
        public bool Equals(SectionPatch other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Name == other.Name && Orientation == other.Orientation && internalSections.SequenceEqual(other.internalSections);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SectionPatch);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            hash = (hash * 23) + (Name?.GetHashCode() ?? 0);
            hash = (hash * 23) + Orientation.GetHashCode();
            // Sections are folded into the hash in order, to match Equals; a null section adds 0.
            return internalSections.Aggregate(hash, (current, section) => (current * 23) + (section?.GetHashCode() ?? 0));
        }
    }
}
