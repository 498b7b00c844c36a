namespace GALDALOR.Commons.IO
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;

	public class CsvWriter<T> : IDisposable
	{
		private StreamWriter writer;

		/// <summary>
		/// Initializes a new instance of the <see cref="CsvWriter&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="s">The s.</param>
		public CsvWriter(Stream s)
		{
			// Numbers are written in the current culture by default, so a comma decimal separator
			// can clash with a comma Separator; the ';' default avoids that.
			this.FormatProvider = CultureInfo.CurrentCulture;
			this.writer = new StreamWriter(s);
			this.ColumnDefinitions = new List<ColumnDefinition>();
			this.Separator = ';';
		}

		/// <summary>
		/// Closes the stream and the underlying data provider for the instance.
		/// </summary>
		public void Close()
		{
			if (this.writer != null)
			{
				if (this.writer != null)
				{
					this.writer.Dispose();
				}
			}
			this.writer = null;
		}

		/// <summary>
		/// Disposes the instance and the underlying data provider for the instance.
		/// </summary>
		public void Dispose()
		{
			this.Close();
		}

		/// <summary>
		/// Gets or sets the separator.
		/// </summary>
		/// <value>The separator.</value>
		public char Separator { get; set; }

		/// <summary>
		/// Gets the column definitions.
		/// </summary>
		/// <value>The column definitions.</value>
		public IList<ColumnDefinition> ColumnDefinitions { get; private set; }

		/// <summary>
		/// Gets or sets the format provider.
		/// </summary>
		/// <value>The format provider.</value>
		public IFormatProvider FormatProvider { get; set; }

		/// <summary>
		/// Adds a column definition.
		/// </summary>
		/// <param name="header">The header.</param>
		/// <param name="getter">The getter.</param>
		public void AddColumn(string header, Func<T, object> getter)
		{
			this.AddColumn(header, getter, null);
		}

		/// <summary>
		/// Adds the column.
		/// </summary>
		/// <param name="header">The header.</param>
		/// <param name="getter">The getter.</param>
		/// <param name="formatString">The format string.</param>
		public void AddColumn(string header, Func<T, object> getter, string formatString)
		{
			if (string.IsNullOrEmpty(formatString))
			{
				formatString = "{0}";
			}

			// A bare specifier such as "F2" becomes "{0:F2}"; a string already holding "{0" is
			// used as given, so "x={0}" works.
			if (!formatString.Contains("{0"))
			{
				formatString = string.Format("{{0:{0}}}", formatString);
			}

			this.ColumnDefinitions.Add(
				new ColumnDefinition
					{
						Header = header,
						Getter = getter,
						FormatString = formatString
					});
		}


		/// <summary>
		/// Exports the specified source.
		/// </summary>
		/// <param name="source">The source.</param>
		public void Export(IEnumerable<T> source)
		{
			// The header row is written on every Export call, so exporting twice into one writer
			// repeats the header.
			for (int i = 0; i < this.ColumnDefinitions.Count; i++)
			{
				this.writer.Write(this.ColumnDefinitions[i].Header);
				// The last column ends the line instead of getting a separator. With zero columns
				// nothing is written, not even a newline.
				if (i < (this.ColumnDefinitions.Count - 1))
				{
					this.writer.Write(this.Separator);
				}
				else
				{
					this.writer.WriteLine();
				}
			}

			foreach (var item in source)
			{
				// Null items are skipped entirely rather than written as empty rows.
				if (item == null)
				{
					continue;
				}

				for (int i = 0; i < this.ColumnDefinitions.Count; i++)
				{
					// Values are not escaped, so a formatted value containing the separator or a
					// newline shifts the columns.
					var element = string.Format(
						this.FormatProvider,
						this.ColumnDefinitions[i].FormatString,
						this.ColumnDefinitions[i].Getter(item));
					this.writer.Write(element);
					if (i < (this.ColumnDefinitions.Count - 1))
					{
						this.writer.Write(this.Separator);
					}
					else
					{
						this.writer.WriteLine();
					}
				}
			}

			this.writer.Flush();
		}

		/// <summary>
		/// Class ColumnDefinition.
		/// </summary>
		public class ColumnDefinition
		{
			/// <summary>
			/// Gets or sets the header.
			/// </summary>
			/// <value>The header.</value>
			public string Header { get; set; }

			/// <summary>
			/// Gets or sets the getter.
			/// </summary>
			/// <value>The getter.</value>
			public Func<T, object> Getter { get; set; }

			/// <summary>
			/// Gets or sets the format string.
			/// </summary>
			/// <value>The format string.</value>
			public string FormatString { get; set; }
		}
	}
}
