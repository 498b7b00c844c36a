/*
 * Samples a function at evenly spaced points between two limits and writes the (x, f(x)) pairs
 * either as text lines of two padded columns or as binary data led by an Int32 count. It reads
 * either form back into a Spline. The step-based overloads turn the step into a sample count and
 * hand off to the count-based ones. Each Stream overload wraps the stream in a writer or reader
 * and disposes it at the end. Each reader expects exactly the layout its matching writer produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.IO;
using Weldetec.Framework;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Writes sampled functions to text or binary streams and reads them back as splines.
    /// </summary>
    public class FunctionSerializer
    {
        public static void Serialize(Func<double, double> f, TextWriter writer, double x0, double x1, double dx)
        {
            // The step is turned into a count by truncating, and the count overload then
            // recomputes the spacing so that the last sample lands on x1. For x0=0, x1=10 and
            // dx=0.3 this gives 33+1=34 samples spaced 10/33≈0.303 apart, not 0.3.
            int nsamples = (int)((x1 - x0) / dx) + 1;
            Serialize(f, writer, x0, x1, nsamples);
        }

        public static void Serialize(Func<double, double> f, TextWriter writer, double x0, double x1, int nSamples)
        {
            if (f == null)
                throw new WeldetecException("FunctionSerializer error: No function to serialize");
      
            // write the function as 2-column array (x f(x))
            double dx = (x1 - x0) / (nSamples > 1 ? nSamples - 1 : 1);
            // With one sample the divisor is 1 and only x0 is written; with a zero or negative
            // count the loop does not run.
            for (int i = 0; i < nSamples; i++)
            {
                double x = x0 + dx * i;
                // Each value is left-aligned in a 23-character field, and that padding supplies
                // the space Deserialize(TextReader) splits on.
                writer.Write("{0,-23:G}", x.ToString("G",CultureInfo.InvariantCulture));
                writer.Write("{0,-23:G}", f(x).ToString("G", CultureInfo.InvariantCulture));
                writer.Write(Environment.NewLine);
            }
        }

        public static void Serialize(Func<double, double> f, BinaryWriter writer, double x0, double x1, double dx)
        {
            int nsamples = (int)((x1 - x0) / dx) + 1;
            Serialize(f, writer, x0, x1, nsamples);
        }

        public static void Serialize(Func<double, double> f, BinaryWriter writer, double x0, double x1, int nSamples)
        {
            if (f == null)
                throw new WeldetecException("FunctionSerializer error: No function to serialize");

            // write the function as 2-column array (x f(x))
            double dx = (x1 - x0) / (nSamples > 1 ? nSamples - 1 : 1);
            // The count comes first so that Deserialize(BinaryReader) can size its arrays before
            // it reads the doubles that follow.
            writer.Write(nSamples);
            for (int i = 0; i < nSamples; i++)
            {
                double x = x0 + dx * i;
                writer.Write(x);
                writer.Write(f(x));
            }
        }

        public static void Serialize(Func<double, double> f, Stream stream, double x0, double x1, int nSamples, bool binary)
        {
            // write the function as 2-column array (x f(x))
            if (binary)
            {
                // Disposing a writer made with this constructor also closes the stream, so the
                // caller cannot use the stream afterwards; the readers in Deserialize(Stream,
                // bool) do the same.
                using (var writer = new BinaryWriter(stream))
                {
                    Serialize(f, writer, x0, x1, nSamples);
                }
            }
            else
            {
                using (var writer = new StreamWriter(stream))
                {
                    Serialize(f, writer, x0, x1, nSamples);
                }
            }
        }

        public static void Serialize(Func<double, double> f, Stream stream, double x0, double x1, double dx, bool binary)
        {
            // write the function as 2-column array (x f(x))
            if (binary)
            {
                using (var writer = new BinaryWriter(stream))
                {
                    Serialize(f, writer, x0, x1, dx);
                }
            }
            else
            {
                using (var writer = new StreamWriter(stream))
                {
                    Serialize(f, writer, x0, x1, dx);
                }
            }
        }

        public static Spline Deserialize(TextReader reader)
        {
            var x_list = new System.Collections.Generic.List<double>();
            var f_list = new System.Collections.Generic.List<double>();

            char[] delimiters = { ' ' };
            for (string input_line = reader.ReadLine(); input_line != null; input_line = reader.ReadLine())
            {                  
                // The first space separates x from f(x); a line without one, such as a blank line,
                // gives idx -1, and the Substring call throws.
                int idx = input_line.IndexOfAny(delimiters);
                string sx = input_line.Substring(0, idx);
                string sf = input_line.Substring(idx + 1, input_line.Length - idx - 1);

                // The second field still has its trailing padding, which double.Parse accepts as
                // surrounding whitespace.
                double x = double.Parse(sx, CultureInfo.InvariantCulture);
                double f = double.Parse(sf, CultureInfo.InvariantCulture);

                x_list.Add(x);
                f_list.Add(f);
            }

            return new Spline(x_list.ToArray(), f_list.ToArray());
        }

        public static Spline Deserialize(BinaryReader reader)
        {
            // An early end of stream makes ReadDouble throw EndOfStreamException.
            int nSamples = reader.ReadInt32();
            double[] x_list = new double[nSamples];
            double[] f_list = new double[nSamples];
            for (int i = 0; i < nSamples; i++)
            {
                double x = reader.ReadDouble();
                double f = reader.ReadDouble();
                x_list[i] = x;
                f_list[i] = f;
            }

            return new Spline(x_list, f_list);
        }

        public static Spline Deserialize(Stream stream, bool binary)
        {
            Spline res;
            if (binary)
            {
                using (var reader = new BinaryReader(stream))
                {
                    res = Deserialize(reader);
                }
            }
            else
            {
                using (var reader = new StreamReader(stream))
                {
                    res = Deserialize(reader);
                }
            }
            return res;
        }
    }
}
