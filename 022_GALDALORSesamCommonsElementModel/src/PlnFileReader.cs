/*
 * Reads a hull section model from a line-based text stream. The stream holds a header with a name,
 * a patch count, one orientation code per patch, a symmetry flag and the aft and fore
 * x-coordinates. For each patch it then holds a name, a section count and its sections, each a
 * header line with a point count and optional name followed by one x y z line per point.
 * ReadSectionModel takes these lines strictly in that order through the static parse helpers, each
 * of which reads one line of the shared reader when called or enumerated. Disposing the instance
 * disposes the reader and with it the stream.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    public class PlnFileReader : IPLNReader, IDisposable
    {
        private readonly StreamReader reader;

        /// <summary>
        /// The stream stays wrapped for the lifetime of this reader, and Dispose closes it.
        /// </summary>
        public PlnFileReader(Stream s)
        {
            reader = new StreamReader(s);
        }


        /// <summary>
        /// Calls follow the file order exactly; reordering any of them would shift every later
        /// field onto the wrong line.
        /// </summary>
        public SectionModel ReadSectionModel()
        {
            // Hull name
            string name = ParseLine(reader);

            // number of section patches
            int? sectionPatchesCount = ParseLineToInt(reader);

            // ToArray forces the lazy parse now, because deferring it would read the line later
            // and out of order. There must be one code for each patch, or the index below fails.
            int[] sectionOrientations = ParseLineToIntArray(reader, @"\s+").ToArray();

            // Only an exact 1 means symmetric; 0, 2 or a missing line all give false.
            bool isSymmetric = ParseLineToInt(reader) == 1;

            double[] factoredXCoordinates = ParseLineToDoubleArray(reader, @"\s+").ToArray(); // Ap/Fp x-coords

            // The line must hold at least two numbers: index 0 is taken as Ap and index 1 as Fp.
            double ApX = factoredXCoordinates[0];
            double FpX = factoredXCoordinates[1];

            var sectionModel = new SectionModel(name, ApX, FpX, isSymmetric);

            // A missing count line gives null, and the loop then runs zero times because comparing
            // an int with null is false.
            for (int spIndex = 0; spIndex < sectionPatchesCount; spIndex++)
            {
                string sectionPatchName = ParseLine(reader);
                SectionOrientation sectionOrientation = GetOrientation(sectionOrientations[spIndex]);
                var sectionPatch = new SectionPatch(sectionPatchName, sectionOrientation);

                int? sectionsCount = ParseLineToInt(reader);

                for (var i = 0; i < sectionsCount; i++)
                {
                    // A missing line still counts toward sectionsCount but adds no section.
                    string line = reader.ReadLine();
                    if (line == null)
                        continue;

                    string[] identifierAndNumberOfpoints = Regex.Split(line.Trim(), @"\s+");

                    // A header of "12 S5" gives 12 points and the name S5, while "12" alone gives
                    // a null name.
                    var section = new Section(identifierAndNumberOfpoints.Count() > 1
                        ? identifierAndNumberOfpoints[1]
                        : null);

                    // If the first token is not an integer, the section stays empty and no point
                    // lines are consumed, so the next line is read as the next section header.
                    if (int.TryParse(identifierAndNumberOfpoints[0], out int numberOfpoints))
                    {
                        for (int sPointNumber = 0; sPointNumber < numberOfpoints; sPointNumber++)
                        {
                            // Each point line needs at least three numbers; any extra ones are
                            // ignored.
                            double[] sPointCoordinates = ParseLineToDoubleArray(reader, @"\s+").ToArray();

                            var point = new Point3D(sPointCoordinates[0], sPointCoordinates[1], sPointCoordinates[2]);
                            section.AddPoint(point);
                        }
                    }

                    sectionPatch.AddSection(section);
                }

                sectionModel.AddSectionPatch(sectionPatch);
            }

            return sectionModel;
        }

        private static string ParseLine(TextReader reader)
        {
            string retVal = reader.ReadLine();
            if (retVal != null)
                return retVal.Trim();

            return string.Empty;
        }

        /// <summary>
        /// Returns null only at end of stream; a line that is not an integer makes int.Parse throw
        /// a FormatException.
        /// </summary>
        private static int? ParseLineToInt(TextReader reader)
        {
            var plSectionPatchesCount = reader.ReadLine();
            if (plSectionPatchesCount != null)
                return int.Parse(plSectionPatchesCount.Trim(), NumberStyles.Integer,
                    CultureInfo.InvariantCulture);

            return null;
        }

        /// <summary>
        /// Empty tokens are skipped, so a blank line yields no values.
        /// </summary>
        private static IEnumerable<int> ParseLineToIntArray(TextReader reader, string separator)
        {
            string line = reader.ReadLine();
            if (line != null)
            {
                string[] plArray = Regex.Split(line.Trim(), separator);
                foreach (string obj in plArray)
                {
                    if (obj.Length == 0)
                        continue;
                    yield return int.Parse(obj, NumberStyles.Integer,
                        CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Every token is parsed. These styles accept "1,234.5" as 1234.5 and a trailing sign, so
        /// "2.5-" becomes -2.5.
        /// </summary>
        private static IEnumerable<double> ParseLineToDoubleArray(TextReader reader, string separator)
        {
            string line = reader.ReadLine();
            if (line != null)
            {
                string[] plArray = Regex.Split(line.Trim(), separator);
                foreach (string obj in plArray)
                {
                    yield return double.Parse(obj,
                        NumberStyles.Float | NumberStyles.AllowThousands | NumberStyles.AllowTrailingSign,
                        CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Codes not listed here fall back to None, the same as 0.
        /// </summary>
        private static SectionOrientation GetOrientation(int orientation)
        {
            switch (orientation)
            {
                case 0:
                    return SectionOrientation.None;
                case 1:
                    return SectionOrientation.PartiallyWetPortSide;
                case -1:
                    return SectionOrientation.PartiallyWetStarboardSide;
                case 2:
                    return SectionOrientation.TotallyDry;
                case 10:
                    return SectionOrientation.PartiallyWetPortSideNotContributingToWaterline;
                case -10:
                    return SectionOrientation.PartiallyWetStarboardSideNotContributingToWaterline;
                default:
                    return SectionOrientation.None;
            }
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
