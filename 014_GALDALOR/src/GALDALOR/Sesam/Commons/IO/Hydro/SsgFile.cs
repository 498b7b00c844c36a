/*
 * Reads a whitespace-separated text stream into header properties plus a list of sheets, each
 * holding a grid of 3D points. Load handles two header layouts, chosen by whether the first line
 * starts with "version". Both layouts give the same properties: a transform (translation, heel,
 * trim, Z rotation) and a sheet count. Each sheet's point grid is then read one point per line.
 * Sheet.Validate checks the KP/MP pairing after loading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.IO.Hydro
{
    public class SsgFile
    {
        /// <summary>
        /// Splits on runs of whitespace, so "version   2" yields two tokens.
        /// </summary>
        private readonly Regex regexWhiteSpace = new Regex(@"\s+");

        public SsgFile()
        {
            Sheets = new List<Sheet>();
        }

        public string FreesurfaceType { get; set; }
        public double Heel { get; set; }
        public bool RotateFirst { get; set; }
        public double RotationZ { get; set; }
        public List<Sheet> Sheets { get; private set; }
        public int SymmetryFlag { get; set; }
        public string Title { get; set; }
        public Vector3D Translation { get; set; }
        public double Trim { get; set; }
        public double Version { get; set; }

        public void Load(Stream stream)
        {
            using (var pr = new ParsingReader(stream))
            {
                // A null first line means an empty stream: Load returns with default properties
                // and no sheets.
                var str = pr.ReadLine();
                if (str == null)
                    return;

                str = str.Trim(); // 1st line

                if (str.StartsWith("version", StringComparison.OrdinalIgnoreCase))
                {
                    var matches = regexWhiteSpace.Split(str);
                    // Needs a second token after "version"; the invariant culture parses "1.5" the
                    // same under any locale.
                    Version = InvariantParse(matches[1]);
                    Title = pr.ReadLine(); // 2nd line
                }
                else
                {
                    Title = str;
                    Version = 1; // Old format didn't have this.
                }

                // The first field is the symmetry flag. An optional second field is the
                // freesurface type with its single quotes stripped, so 'X' becomes X.
                var fields = pr.ReadFields(); // 3rd line
                SymmetryFlag = int.Parse(fields[0]);
                if (fields.Length > 1)
                {
                    FreesurfaceType = fields[1].Trim('\'');
                }

                int numSheets;
                // Newer layouts read the sheet count, translation x y z, heel, trim, Z rotation
                // and a rotate-first flag. The legacy layout reads only the count, and reads z
                // translation, trim and x translation (in that order) only when a freesurface type
                // was given; every other value stays zero.
                if (Version > 1)
                {
                    numSheets = pr.ReadInt();
                    Translation = new Vector3D(
                        pr.ReadDouble(),
                        pr.ReadDouble(),
                        pr.ReadDouble());
                    Heel = pr.ReadDouble();
                    Trim = pr.ReadDouble();
                    RotationZ = pr.ReadDouble();
                    RotateFirst = pr.ReadBool();
                }
                else
                {
                    numSheets = pr.ReadInt();
                    double sx = 0;
                    double sy = 0;
                    double sz = 0;
                    RotateFirst = false;
                    Heel = 0;
                    Trim = 0;
                    RotationZ = 0;
                    if (FreesurfaceType != null)
                    {
                        sz = pr.ReadDouble();
                        Trim = pr.ReadDouble();
                        sx = pr.ReadDouble();
                    }
                    Translation = new Vector3D(sx, sy, sz);
                }

                for (var j = 0; j < numSheets; j++)
                {
                    var rows = pr.ReadInt();
                    var columns = pr.ReadInt();
                    var kp = pr.ReadInt();
                    var mp = pr.ReadInt();
                    pr.NextLine();
                    // Array dimensions are one more than the file's counts, so rows=3 and
                    // columns=4 give a 4x5 grid.
                    var sheet = new Sheet( 1 + rows, 1 + columns)
                    {
                        KP = kp,
                        MP = mp
                    };
                    Sheets.Add(sheet);
                    // The outer index walks the second array dimension and the inner walks the
                    // first, so points fill column by column. For a 4x5 grid, the first four lines
                    // go to Positions[0..3, 0].
                    for (var row = 0; row < columns + 1; row++)
                    {
                        for (var i = 0; i < rows + 1; i++)
                        {
                            var fx = pr.ReadDouble();
                            var fy = pr.ReadDouble();
                            var fz = pr.ReadDouble();
                            pr.NextLine();
                            sheet.Positions[i, row] = new Point3D(fx, fy, fz);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the float number style with the invariant culture, so the decimal separator is
        /// always a period.
        /// </summary>
        private static double InvariantParse(string p) =>
            double.Parse(p, NumberStyles.Float, CultureInfo.InvariantCulture);

        public class Sheet
        {
            public Sheet(int m, int n)
            {
                Rows = m;
                Columns = n;
                Positions = new Point3D[m, n];
            }

            public int Columns { get; set; }
            public int KP { get; set; }
            public int MP { get; set; }
            public Point3D[,] Positions { get; private set; }
            public int Rows { get; set; }

            /// <summary>
            /// Returns the message for the first broken rule, or null when none applies. KP 2
            /// requires MP 1 and KP 3 requires MP 0; other KP values pass unchecked.
            /// </summary>
            public string Validate()
            {
                if ((KP == 2) && (MP != 1))
                {
                    return "MP should be 1";
                }

                if ((KP == 3) && (MP != 0))
                {
                    return "MP should be 0";
                }
                return null;
            }
        }
    }
}
