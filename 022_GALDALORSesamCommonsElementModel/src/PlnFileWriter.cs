/*
 * Writes a SectionModel as text in the line layout that PlnFileReader parses: the header lines
 * first, then each patch with its sections and their points. As a StreamWriter, it buffers output
 * until it is flushed or disposed.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    public class PlnFileWriter : StreamWriter
    {
        public PlnFileWriter(Stream stream) : base(stream)
        {
        }

        public void WritePln(SectionModel sectionModel)
        {
            WriteLine(sectionModel.Name);
            int sectionPatchesCount = sectionModel.SectionPatches.Count;
            WriteLine(sectionPatchesCount);
            // Orientations are written as their enum integer values, separated by single spaces,
            // one per patch.
            IEnumerable<int> plSectionPatchOrientations = sectionModel.SectionPatches.Select(s => (int) s.Orientation);
            string sectionPatchOrientationString = string.Join(" ", plSectionPatchOrientations);
            WriteLine(sectionPatchOrientationString);
            // Symmetry is written as 1 or 0.
            WriteLine(sectionModel.IsSymmetric ? 1 : 0);

            // Ap and Fp share one line, separated by a space. Invariant culture keeps a decimal
            // point whatever the machine locale is.
            Write(string.Format(CultureInfo.InvariantCulture, "{0} ", sectionModel.ApX));
            WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}", sectionModel.FpX));
            foreach (var patch in sectionModel.SectionPatches)
            {
                WritePatchBlock(patch);
            }

        }

        private void WritePatchBlock(SectionPatch patch)
        {
            WriteLine(patch.Name);
            int sectionsCount = patch.Sections.Count();
            WriteLine(sectionsCount);
            foreach (var section in patch.Sections)
            {
                WriteSectionBlock(section);
            }
        }

        /// <summary>
        /// The header holds the point count, then the section name when there is one.
        /// </summary>
        private void WriteSectionBlock(Section section)
        {
            int pointsCount = section.Points.Count;
            // TrimEnd drops the trailing space when Name is null or empty, so 4 points with no
            // name are written as "4".
            WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1}", pointsCount, section.Name).TrimEnd());
            foreach (var point in section.Points)
            {
                // Coordinates are rounded to three decimals, so 1.23456 is written as 1.235, with
                // four spaces after each value.
                Write(string.Format(CultureInfo.InvariantCulture, "{0:0.000}    ", point.X));
                Write(string.Format(CultureInfo.InvariantCulture, "{0:0.000}    ", point.Y));
                WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:0.000}", point.Z));
            }
        }
    }
}
