/*
 * Reads and writes a plain-text time series of body motions: a title line, a variables line and a
 * zone line, then one line of whitespace-separated numbers per time step. Each data line becomes a
 * TimeRecord whose fixed positions give time, the six motion components and wave elevation. Save
 * writes the three header lines back in a form that Load strips again, then writes eight
 * fixed-width columns per record. Load adds to Records without clearing it.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace GALDALOR.Sesam.Commons.IO.Hydro
{

    public class MotionFile
    {

        public MotionFile()
        {
            this.Title = "response";
            // The default names list the eight columns in the order the TimeRecord properties read
            // them.
            this.Variables = "t,d1,d2,d3,d4,d5,d6,wav";
            this.Zone = "zone";
            this.Records = new Collection<TimeRecord>();
        }

        public Collection<TimeRecord> Records { get; private set; }

        public string Title { get; set; }

        public string Variables { get; set; }

        public string Zone { get; set; }
        
        public void Load(Stream stream)
        {
            using (var reader = new StreamReader(stream))
            {
                var title = reader.ReadLine();
                if (title == null)
                {
                    throw new FormatException("Missing title.");
                }
                // Removes the "title=" prefix and any surrounding double quotes that Save writes.
                this.Title = title.Replace("title=", string.Empty).Trim(new char[] { '"' });
                var variables = reader.ReadLine();
                if (variables == null)
                {
                    throw new FormatException("Missing variable names.");
                }
                // Trim also removes the leading space that Save writes before "variables=".
                this.Variables = variables.Replace("variables=", string.Empty).Trim();
                // The zone line is kept as it stands. It is null if the stream ends after the
                // variables line.
                this.Zone =reader.ReadLine();
                while (!reader.EndOfStream)
                {
                    var data = reader.ReadLine();
                    if (!string.IsNullOrWhiteSpace(data))
                    {
                        // Trimming first avoids empty leading or trailing tokens from Split. Blank
                        // lines are skipped.
                        data = data.Trim();
                        var doubles = SplitDoubles(data);
                        this.Records.Add(new TimeRecord(doubles));
                    }
                }
            }
        }
        public void Save(Stream stream)
        {
            using (var writer = new StreamWriter(stream))
            {
                writer.WriteLine("title=\"" + this.Title + "\"");
                writer.WriteLine(" variables=" + this.Variables);
                writer.WriteLine(this.Zone);
                // Time is written with six fixed decimals, and the other seven columns with
                // six-decimal exponents, each right-aligned in 14 characters. For example, time
                // 1.5 gives "      1.500000" and heave 0.0123 gives "  1.230000E-02".
                var format = "{0,14:0.000000}";
                for (int i = 1; i <= 7; ++i)
                {
                    format = format + "{" + i + ",14:0.000000E+00}";
                }
                foreach (var tr in this.Records)
                {
                    // Each record must hold at least eight values, or the property reads throw
                    // IndexOutOfRangeException.
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, format, tr.Time, tr.Surge, tr.Sway, tr.Heave, tr.Roll, tr.Pitch, tr.Yaw, tr.WaveElevation));
                }
            }
        }
        private static readonly Regex WhitespaceExpression = new Regex(@"\s+");


        /// <summary>
        /// The input is trimmed first, so the regex split yields no empty tokens.
        /// </summary>
        private static double[] SplitDoubles(string value)
        {
            var c = WhitespaceExpression.Split(value);
            var z = new double[c.Length];
            for (int i = 0; i < c.Length; i++)
            {
                z[i] = Convert.ToDouble(c[i], CultureInfo.InvariantCulture);
            }
            return z;
        }

        public class TimeRecord
        {
	        private readonly double[] data;
            /// <summary>
            /// The array is stored without copying. Its index order is fixed: 0 is time, 1 to 6 are
            /// the motion components and 7 is wave elevation.
            /// </summary>
            public TimeRecord(double[] data)
            {
                this.data = data;
            }

            public double[] Data
            {
                get
                {
                    return this.data;
                }
            }
            public double Heave
            {
                get
                {
                    return data[3];
                }
            }
            public double Pitch
            {
                get
                {
                    return data[5];
                }
            }
            public double Roll
            {
                get
                {
                    return data[4];
                }
            }
            public double Surge
            {
                get
                {
                    return data[1];
                }
            }
            public double Sway
            {
                get
                {
                    return data[2];
                }
            }
            public double Time
            {
                get
                {
                    return data[0];
                }
            }
            public double WaveElevation
            {
                get
                {
                    return data[7];
                }
            }
            public double Yaw
            {
                get
                {
                    return data[6];
                }
            }
        }
    }
}
