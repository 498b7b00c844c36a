/*
 * Reads SIF cards from fixed-column text. The first line of a card has an 8-character identifier
 * followed by 16-character numeric fields, and a card goes on across following lines that start
 * with a space. ReadCard gathers every field of a card into the shared buffer and then copies it
 * into the card. Text cards also take their following lines as text. lineNumber is a running count
 * shared with ReadText, and when a handler is attached, progress is reported every 100 lines as
 * position over length.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Globalization;

namespace GALDALOR.Sesam.Commons.IO
{
	public class SifReader : ISifReader, IDisposable
	{
		private const int ProgressChangedNotificationInterval = 100;
		private readonly StreamReader reader = null;

		private int lineNumber;
		private readonly List<double> buffer = new List<double>(32);

		/// <summary>
		/// -1 means the stream length has not been read yet; it is read once, on the first
		/// ReadCard.
		/// </summary>
		private long length = -1;

		public SifReader(Stream s)
		{
			Debug.Assert(s != null);
			this.reader = new StreamReader(s);
			this.lineNumber = 0;
		}

		public event EventHandler<ReadProgressEventArgs> ProgressChanged;

		[Obsolete]
		public bool EndOfFile
		{
			get { return this.reader.EndOfStream; }
		}

		public void Dispose()
		{
			this.reader.Dispose();
		}

		/// <summary>
		/// Reads a full SIF card, including text lines.
		/// </summary>
		/// <returns>A SIF card.</returns>
		public SifCard ReadCard()
		{
			SifCard card = null;

			if (this.length < 0)
			{
				this.length = this.reader.BaseStream.Length;
			}

			long length = this.length;
			// The local length set to -1 turns off the progress block, so BaseStream.Position is
			// only read when a handler is attached.
			if (this.ProgressChanged == null)
			{
				// Set to -1 to prevent BaseStream.Position property to be accessed by loop
				length = -1;
			}

			this.buffer.Clear();
			// Records the 1-based line where this card starts, before the loop advances the count.
			int lineNumber = this.lineNumber + 1;
			while (!this.reader.EndOfStream)
			{
				++this.lineNumber;
				if (length > 0)
				{
					if (this.lineNumber % ProgressChangedNotificationInterval == 0)
					{
						long position = this.reader.BaseStream.Position;
						this.OnProgressChanged((double)position / (double)length);
					}
				}

				// Trailing blanks are dropped, so the field loop stops after the last value
				// written on the line.
				string line = this.reader.ReadLine()?.TrimEnd(' ');
				if (line == null)
				{
					break;
				}

				int lineLength = line.Length;
				if (card == null)
				{
					// The identifier comes only from columns 0 to 7 of the card's first line; the
					// same columns on continuation lines are skipped.
					string ident = line.Substring(0, 8).Trim();
					card = this.CreateCard(ident);
				}

				int i = 8;
				while (i < lineLength && line[i] != '\r')
				{
					// A NUL character at a field's start is read as 0.0 without parsing.
					if (line[i] == 0)
					{
						this.buffer.Add(0.0);
					}
					else
					{
						// A field such as "  1.25000000E+01" parses to 12.5. A full line of 72
						// characters holds four fields.
						this.buffer.Add(double.Parse(line.Substring(i, 16), CultureInfo.InvariantCulture));
					}

					i += 16;
				}

				if (card is SifTextCard txt)
				{
					// The text lines follow the first numeric line directly, so a text card takes
					// only that one numeric line.
					txt.Text = this.ReadText();
				}

				// A next line that starts with anything other than a space, or end of stream (-1),
				// ends the card.
				if (this.reader.Peek() != ' ')
				{
					break;
				}
			}

			if (card != null)
			{
				card.SetData(this.buffer.ToArray());
				card.LineNumber = lineNumber;
			}

			return card;
		}

		protected virtual SifCard CreateCard(string ident)
		{
			// "DATE" and every identifier starting with 'T' become text cards.
			if (ident == "DATE" || (ident.Length > 0 && ident[0] == 'T'))
			{
				return new SifTextCard(ident);
			}
			else
			{
				return new SifCard(ident);
			}
		}

		/// <summary>
		/// Always takes at least one line. It then goes on while the next line starts with a space,
		/// trimming each line and joining them with "\n".
		/// </summary>
		private string ReadText()
		{
			var text = new StringBuilder();
			while (true)
			{
				string line = this.reader.ReadLine();
				if (line == null)
				{
					break;
				}

				++this.lineNumber;
				if (text.Length > 0)
				{
					text.Append("\n");
				}

				text.Append(line.Trim());
				if (this.reader.Peek() != ' ')
				{
					break;
				}
			}

			return text.ToString();
		}

		private void OnProgressChanged(double progress)
		{
			EventHandler<ReadProgressEventArgs> handler = this.ProgressChanged;
			if (handler != null)
			{
				var args = new ReadProgressEventArgs { Progress = progress };
				handler(this, args);
			}
		}

		public class ReadProgressEventArgs : EventArgs
		{
			public double Progress { get; set; }
		}
	}
}
