/*
 * Writes one namelist block to a stream. The constructor writes the "&name" header, each Write
 * overload adds "key = value" lines formatted with the invariant culture, and Close writes the "/"
 * terminator. The order is therefore construct, write the parameters, then call Close before
 * disposing. Close here only writes the terminator; flushing is left to disposal.
 */
using System.Globalization;
using System.IO;

namespace GALDALOR.Sesam.Commons.IO
{
	public class NamelistWriter : StreamWriter
	{
		private const int MaxLineLength = 72;

		public NamelistWriter(Stream stream, string name)
			: base(stream)
		{
			this.WriteHeader(name);
		}

		public void Close()
		{
			this.WriteLine("/");
		}

		/// <summary>
		/// A null or empty string is written as a quoted 0, so Write("title", "") gives title =
		/// '0'.
		/// </summary>
		public void Write(string p, string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				value = "0";
			}

			this.WriteParam(p, string.Format("'{0}'", value));
		}

		public void Write(string p, bool value)
		{
			this.WriteParam(p, value ? "T" : "F");
		}

		public void Write(string p, int value)
		{
			this.WriteParam(p, value.ToString(CultureInfo.InvariantCulture));
		}

		public void Write(string p, double value)
		{
			this.WriteParam(p, value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// A line break comes before every eighth value (i = 7, 15, …) or when the next value would
		/// pass MaxLineLength; position then restarts at 0. For values 1 to 8 this writes "x = 1 2
		/// 3 4 5 6 7", then " 8" on the next line, because the joining space is added after the
		/// break.
		/// </summary>
		public void Write(string p, params double[] values)
		{
			string prefix = p + " = ";
			int position = prefix.Length;
			base.Write(prefix);
			for (int i = 0; i < values.Length; i++)
			{
				string value = values[i].ToString(CultureInfo.InvariantCulture);
				if ((i + 1) % 8 == 0 || position + value.Length > MaxLineLength)
				{
					this.WriteLine();
					position = 0;
				}

				if (i > 0)
				{
					value = " " + value;
				}

				base.Write(value);
				position += value.Length;
			}

			this.WriteLine();
		}

		public void WriteComment(string comment)
		{
			string line = string.Format("!    {0}", comment);
			this.WriteLine("!-----------------------------------------------------------------------");
			this.WriteLine(line);
			this.WriteLine("!-----------------------------------------------------------------------");
		}

		private void WriteHeader(string name)
		{
			this.WriteLine(string.Format("&{0}", name));
		}

		private void WriteParam(string p, string value)
		{
			string line = string.Format("{0} = {1}", p, value);
			this.WriteLine(line);
		}
	}
}
