/*
 * Writes SIF cards in the fixed-column layout that SifReader reads. Each line is an identifier
 * padded to 8 characters (blank on continuation lines) followed by four values, each right-aligned
 * in 16 columns in scientific notation. Text cards add their text lines, indented by 8 spaces,
 * after the numeric line.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GALDALOR.Sesam.Commons.IO
{
	using System.Globalization;
	using System.Linq;

	public class SifWriter : StreamWriter
	{
		public SifWriter(Stream stream)
			: base(stream)
		{
		}

		public void WriteCard(SifCard card)
		{
			var textCard = card as SifTextCard;
			if (textCard != null)
			{
				this.WriteTextCard(textCard.Ident, textCard.Text, textCard.Data);
			}
			else
			{
				this.WriteCard(card.Ident, card.Data);
			}
		}

		public void WriteCard(string id, IEnumerable<double> values)
		{
			this.WriteCard(id, values.ToArray());
		}

		public void WriteCard(string id, params double[] values)
		{
			bool isIend = id == "IEND";
			// ceil(n/4) lines, and at least one: 5 values give 2 lines with the last three slots
			// filled with 0, and 0 values give one line of zeros.
			int lines = ((values.Length - 1) / 4) + 1;
			for (int row = 0; row < lines; row++)
			{
				this.Write(id.PadRight(8) /*pad right with white space*/);

				// remove identifier after first writing
				if (row == 0)
				{
					id = string.Empty;
				}

				for (int i = 0; i < 4; i++)
				{
					var index = (row * 4) + i;
					var value = 0.0;
					if (index < values.Length)
					{
						value = values[index];
					}

					// 12.5 becomes "1.25000000E+01". Negative zero is written as positive zero.
					var s = string.Format(CultureInfo.InvariantCulture, "{0:0.00000000E+00}", value).Replace("-0.00000000E+00", "0.00000000E+00");
					this.Write(s.PadLeft(16));
				}

				// The last line of an IEND card gets no line break.
				if (isIend && row == lines - 1)
				{
					// no newline after last IEND card
					break;
				}

				this.WriteLine();
			}
		}

		public void WriteTextCard(string id, string text, params double[] values)
		{
			string[] lines = text.Replace("\r\n", "\n").Split('\n');
			this.WriteCard(id, values);
			foreach (string line in lines)
			{
				// The 8-space indent makes SifReader treat the line as a continuation.
				this.WriteLine("        " + line);
			}
		}
	}
}
