/*
 * Renders a sequence of items as a fixed-width text table or as CSV, with each Column turning an
 * item into text through its getter and optional format. ToString first sizes every column, then
 * writes the header row, unit row, dashed separator, one row per item and a legend of
 * descriptions. Width lives on each Column and is set only by ToString, which Pad relies on. items
 * is enumerated once per column while sizing and again for the rows, so a lazy sequence must give
 * the same items each time.
 */
namespace GALDALOR.Sesam.Commons.IO
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Globalization;

	public class Table<T>
	{
		private readonly List<Column> columns = new List<Column>();
		private readonly IEnumerable<T> items;

		public Table(IEnumerable<T> items)
		{
			this.items = items;
			this.ColumnSeparator = " | ";
		}

		public string ColumnSeparator { get; set; }

		/// <summary>
		/// Unit defaults to "" because ToString reads Unit.Length, so neither header nor unit may
		/// be null.
		/// </summary>
		public void AddColumn(string header, string description, Func<T, object> getter, string unit = "", string format = null, Alignment alignment = Alignment.Right, Alignment headerAlignment = Alignment.Center)
		{
			this.columns.Add(new Column { Header = header, Description = description, Unit = unit, Getter = getter, Format = format, Alignment = alignment, HeaderAlignment = headerAlignment });
		}

		public override string ToString()
		{
			foreach (Column column in this.columns)
			{
				// Header "Mass", unit "kg" and values "12.5" and "1000.25" give a width of 7.
				column.Width = Math.Max(column.Header.Length, column.Unit.Length);

				foreach (T item in this.items)
				{
					string value = column.GetValue(item);
					if (value.Length > column.Width)
					{
						column.Width = value.Length;
					}
				}
			}

			int columnCount = this.columns.Count;

			var builder = new StringBuilder();

			// write headers
			for (int i = 0; i < columnCount; i++)
			{
				Column column = this.columns[i];
				builder.Append(column.Pad(column.Header, column.HeaderAlignment));
				if (i != columnCount - 1)
				{
					builder.Append(this.ColumnSeparator);
				}
			}
			builder.AppendLine();

			// write units
			for (int i = 0; i < columnCount; i++)
			{
				Column column = this.columns[i];
				builder.Append(column.Pad(column.Unit, column.HeaderAlignment));
				if (i != columnCount - 1)
				{
					builder.Append(this.ColumnSeparator);
				}
			}
			builder.AppendLine();

			// write seperator line
			string colSep = this.ColumnSeparator.Replace('|', '+').Replace(" ", "-");
			for (int i = 0; i < columnCount; i++)
			{
				builder.Append("-".Repeat(this.columns[i].Width));
				if (i != columnCount - 1)
				{
					builder.Append(colSep);
				}
			}

			builder.AppendLine();

			// write lines
			foreach (T item in this.items)
			{
				for (int i = 0; i < columnCount; i++)
				{
					Column column = this.columns[i];
					string value = column.GetValue(item);
					builder.Append(column.Pad(value, column.Alignment));
					if (i != columnCount - 1)
					{
						builder.Append(this.ColumnSeparator);
					}
				}

				builder.AppendLine();
			}

			// write descriptions
			builder.AppendLine();
			// With no columns, Max throws InvalidOperationException.
			int headerLength = this.columns.Max(c => c.Header.Length);
			foreach (Column column in this.columns)
			{
				// Headers are padded to the longest one plus 2. With "Mass" longest, this gives
				// "Mass: " before the description.
				builder.Append((column.Header + ":").PadRight(headerLength + 2));
				builder.Append(column.Description);
				builder.AppendLine();
			}

			return builder.ToString();
		}

		// Write comma or semicolon separated file
		public void WriteCsv(Stream s, string separator = ";")
		{
			using (var writer = new StreamWriter(s, Encoding.UTF8))
			{
				for (int i = 0; i < this.columns.Count; i++)
				{
					// Header and unit are joined by a space, so "Mass" with unit "kg" gives "Mass
					// kg"; values are written with no quoting.
					writer.Write(this.columns[i].Header);
					if (!string.IsNullOrEmpty(this.columns[i].Unit))
					{
						writer.Write(" " + this.columns[i].Unit);
					}

					if (i < this.columns.Count - 1)
					{
						writer.Write(separator);
					}
				}

				writer.WriteLine();

				// write lines
				foreach (T item in this.items)
				{
					for (int i = 0; i < this.columns.Count; i++)
					{
						writer.Write(this.columns[i].GetValue(item));
						if (i < this.columns.Count - 1)
						{
							writer.Write(separator);
						}
					}

					writer.WriteLine();
				}
			}
		}

		public class Column
		{
			public Alignment Alignment { get; set; }

			public string Description { get; set; }

			public string Format { get; set; }

			public Func<T, object> Getter { get; set; }

			public string Header { get; set; }

			public Alignment HeaderAlignment { get; set; }

			public string Unit { get; set; }

			public int Width { get; set; }

			/// <summary>
			/// Without Format, IFormattable values use the invariant culture and others use
			/// ToString(). With Format, "F2" becomes the composite "{0:F2}".
			/// </summary>
			public string GetValue(T item)
			{
				object value = this.Getter(item);
				if (this.Format == null)
				{
					return (value as IFormattable)?.ToString(null, CultureInfo.InvariantCulture) ?? value.ToString();
				}

				var format = "{0:" + this.Format + "}";
				// An exact "-0", as -0.3 can give with format "0", is written as "0".
				if (string.Format(CultureInfo.InvariantCulture, format, value) == "-0")
				{
					return "0";
				}

				return string.Format(CultureInfo.InvariantCulture, format, value);
			}

			public string Pad(string text, Alignment alignment)
			{
				switch (alignment)
				{
					case Alignment.Left:
						return text.PadRight(this.Width);
					case Alignment.Right:
						return text.PadLeft(this.Width);
					case Alignment.Center:
						return text.PadCenter(this.Width);
				}

				// An alignment other than the three cases gives null, which StringBuilder.Append
				// adds as nothing.
				return null;
			}
		}
	}
}
