namespace GALDALOR.Commons.IO
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;

	public class CsvResultReader : IDisposable
	{
		private readonly CsvReader csvReader;

		private readonly IFormatProvider resultFormat;


		public CsvResultReader(Stream s)
		{
			this.csvReader = new CsvReader(s);
			this.resultFormat = CultureInfo.InvariantCulture;
		}

		public CsvResultReader(Stream s, char separator, IFormatProvider format)
		{
			this.csvReader = new CsvReader(s, separator);
			this.resultFormat = format;
		}

		/// <summary>
		/// Gets the header. The header is read when the instance is created, so the property
		/// does not need to be enumerated.
		/// </summary>
		/// <value>The header.</value>
		public string[] Header
		{
			get { return this.csvReader.Header; }
		}

		public bool EndOfFile
		{
			get { return this.csvReader.EndOfStream; }
		}


		#region Methods

		/// <summary>
		/// Gets a record of results from the CSV file. The values are converted to doubles; non-parseable values
		/// are filled with NaN values.
		/// </summary>
		/// <returns>A list of doubles.</returns>
		public double[] ReadRecord()
		{
			if (this.EndOfFile)
			{
				return null;
			}

			// This reads the next line directly, so the header is never returned here; an empty
			// line yields one NaN element.
			var elements = this.csvReader.ReadRecord();

			var result = new double[elements.Length];
			for (int i = 0; i < elements.Length; i++)
			{
				double value;
				// NumberStyles.Any accepts thousands separators and currency symbols, so "1,000"
				// parses as 1000 under the invariant culture.
				if (double.TryParse(elements[i], NumberStyles.Any, this.resultFormat, out value))
				{
					result[i] = value;
				}
				else
				{
					result[i] = double.NaN;
				}
			}

			return result;
		}


		/// <summary>
		/// Lazily evaluated: each enumeration step consumes a line from the shared reader, so
		/// mixing it with ReadRecord calls interleaves rows.
		/// </summary>
		public IEnumerable<double[]> ReadAll()
		{
			while (!this.EndOfFile)
			{
				yield return this.ReadRecord();
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			this.csvReader.Dispose();
		}

		#endregion
	}
}
