/*
 * Represents a hull section model: a name, a symmetry flag, the aft and fore x-coordinates and an
 * ordered list of section patches. A model is built either through the constructor plus
 * AddSectionPatch, or through Load. Load wraps the stream in a PlnFileReader and copies the
 * results of a section model loader into the properties. Equality checks every field, with a 1e-10
 * tolerance on the coordinates, and compares patches in order, whereas ordering uses the name
 * alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    public class SectionModel : ICloneable, IComparable<SectionModel>
    {
        /// <summary>
        /// Null after the parameterless constructor until LoadInternal assigns it or SectionPatches
        /// creates it.
        /// </summary>
        private List<SectionPatch> internalSectionPatches;

        /// <summary>
        /// Used by Load, which fills every property afterwards.
        /// </summary>
        public SectionModel()
        {
        }

        /// <summary>
        /// Symmetry defaults to true when it is not given.
        /// </summary>
        public SectionModel(string name, double apX, double fpX, bool isSymmetric = true)
        {
            Name = name;
            ApX = apX;
            FpX = fpX;
            IsSymmetric = isSymmetric;
            internalSectionPatches = new List<SectionPatch>();
        }

        public string Name { get; private set; }

        public bool IsSymmetric { get; private set; }

        public double ApX { get; private set; }

        public double FpX { get; private set; }

        /// <summary>
        /// Returns the live list, so changes made through it affect the model, its equality and its
        /// hash.
        /// </summary>
        public List<SectionPatch> SectionPatches => internalSectionPatches ?? (internalSectionPatches = new List<SectionPatch>());

        public void AddSectionPatch(SectionPatch sectionPatch)
        {
            internalSectionPatches.Add(sectionPatch);
        }

        /// <summary>
        /// The caller's stream is closed by the time this returns, because disposing the reader
        /// disposes its StreamReader and so the stream.
        /// </summary>
        public static SectionModel Load(Stream stream)
        {
            var model = new SectionModel();
            model.LoadInternal(stream);
            return model;
        }

        private void LoadInternal(Stream stream)
        {
            using (var reader = new PlnFileReader(stream))
            {
                LoadInternal((IPLNReader) reader);
            }
        }

        /// <summary>
        /// Every property is overwritten from the loader, so anything set before is replaced.
        /// </summary>
        private void LoadInternal(IPLNReader reader)
        {
            var loader = new OBBEBEX.Belvara.Commons.ElementModel.SectionModelLoader();
            loader.Load(reader);

            internalSectionPatches = loader.SectionPatches;
            Name = loader.Name;
            IsSymmetric = loader.IsSymmetric;
            ApX = loader.ApX;
            FpX = loader.FpX;
        }

        /// <summary>
        /// A model without patches yields Rect3D.Empty.
        /// </summary>
        public Rect3D GetBoundingBox()
        {
            var bounds = Rect3D.Empty;
            foreach (var patch in SectionPatches)
            {
                Rect3D.Union(ref bounds, patch.GetBoundingBox());
            }

            return bounds;
        }

        public object Clone()
        {
            SectionModel sectionModelClone = new SectionModel(Name, ApX, FpX, IsSymmetric);

            // Patches are copied through their own Clone, and a null list becomes an empty list
            // rather than staying null.
            sectionModelClone.internalSectionPatches = internalSectionPatches?
                                                           .Select(patch => patch.Clone() as SectionPatch)
                                                           .ToList() ??
                                                       new List<SectionPatch>();

            return sectionModelClone;
        }

        public bool Equals(SectionModel other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;

            if (Name != other.Name)
                return false;
            if (IsSymmetric != other.IsSymmetric)
                return false;

            // The coordinate test is strict, so Ap values 10.0 and 10.0+2e-10 are unequal while
            // 10.0 and 10.0+5e-11 are equal.
            var epsilon = 1e-10;
            if (!(Math.Abs(ApX - other.ApX) < epsilon))
                return false;
            if (!(Math.Abs(FpX - other.FpX) < epsilon))
                return false;

            // Both are null
            if (internalSectionPatches == null && other.internalSectionPatches == null)
                return true;

            // One null and another not
            if (internalSectionPatches == null || other.internalSectionPatches == null)
                return false;

            // SequenceEqual uses each patch's default equality and requires the same count and the
            // same order.
            return internalSectionPatches.SequenceEqual(other.internalSectionPatches);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // Between SectionModel and object, == resolves to a reference comparison.
            if (this == obj)
                return true;

            var model = obj as SectionModel;
            return !ReferenceEquals(model, null) && Equals(model);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            hash = (hash * 23) + (Name?.GetHashCode() ?? 0);
            hash = (hash * 23) + IsSymmetric.GetHashCode();
            hash = (hash * 23) + ApX.GetHashCode();
            // ApX and FpX are hashed by their exact values, and each patch by its own hash, with
            // null patches adding 0.
            hash = (hash * 23) + FpX.GetHashCode();

            if (internalSectionPatches != null)
            {
                hash = internalSectionPatches.Aggregate(hash, (current, patch) => (current * 23) + (patch?.GetHashCode() ?? 0));
            }

            return hash;
        }

        public int CompareTo(SectionModel other)
        {
            if (ReferenceEquals(other, null))
                return 1;
            if (ReferenceEquals(this, other))
                return 0;

            // Comparison uses the ordinal name only, so two models with the same name but
            // different geometry compare as 0, and any model sorts after null.
            return string.Compare(Name, other.Name, StringComparison.Ordinal);
        }

        public static bool operator ==(SectionModel left, SectionModel right)
        {
            // Null equals only null; otherwise the typed Equals decides.
            if (ReferenceEquals(left, null))
                return ReferenceEquals(right, null);
            return left.Equals(right);
        }

        public static bool operator !=(SectionModel left, SectionModel right)
        {
            return !(left == right);
        }
    }
}
