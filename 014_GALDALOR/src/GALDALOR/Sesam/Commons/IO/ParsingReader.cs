/*
 * Reads whitespace-separated fields one at a time from a text stream, loading the next non-blank
 * line whenever the current one runs out, and parses them as bool, double or int with the
 * invariant culture. Parse failures are rethrown as FormatException carrying LineNumber. The
 * buffer holds the current trimmed line and bufferPos is the start of the next field. ReadLine and
 * ReadFields bypass the field buffer and empty it, so fields left unread on the current line are
 * lost.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace GALDALOR.Sesam.Commons.IO
{
	public class ParsingReader : StreamReader
	{
		private static readonly Regex RegexWhiteSpace = new Regex(@"\s+");
		private string buffer = string.Empty;
		/// <summary>
		/// -1 together with an empty buffer means no line is loaded, so the next field read refills
		/// it.
		/// </summary>
		private int bufferPos = -1;

		public ParsingReader(Stream stream)
			: base(stream)
		{
			this.Initialize();
		}

		public int LineNumber { get; set; }

		/// <summary>
		/// Drops any unread fields so the next field read starts on a new line.
		/// </summary>
		public void NextLine()
		{
			this.buffer = string.Empty;
			this.bufferPos = -1;
		}

		public bool ReadBool()
		{
			string value = null;
			try
			{
				// Dots are trimmed so ".TRUE." and ".t." match the fixed words. Any other text
				// goes to bool.Parse, and at end of input the empty field fails there and becomes
				// a FormatException.
				value = this.ReadField().Trim('.').ToUpper();
				if (value == "1" || value == "T" || value == "TRUE")
				{
					return true;
				}
				else if (value == "0" || value == "F" || value == "FALSE")
				{
					return false;
				}

				return bool.Parse(value);
			}
			catch (Exception e)
			{
				throw new FormatException(string.Format("Cannot parse bool '{0}' on line {1}.", value, this.LineNumber), e);
			}
		}

		public double ReadDouble()
		{
			string str = null;
			try
			{
				str = this.ReadField();
				// NumberStyles.Float accepts a sign, a decimal point and an exponent such as
				// "1.5E-03".
				return double.Parse(str, NumberStyles.Float, CultureInfo.InvariantCulture);
			}
			catch (Exception e)
			{
				throw new FormatException(string.Format("Cannot parse double '{0}' on line {1}.", str, this.LineNumber), e);
			}
		}

		public string[] ReadFields()
		{
			// Reads a whole new line and ignores the field buffer. Trimming first keeps empty
			// entries off the ends, so "  1  2 " gives ["1", "2"].
			var line = this.ReadLine().Trim();
			return RegexWhiteSpace.Split(line);
		}

		public int ReadInt()
		{
			string s = null;
			try
			{
				s = this.ReadField();
				return int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture);
			}
			catch (Exception ex)
			{
				throw new FormatException(string.Format("Cannot parse int '{0}' on line {1}.", s, this.LineNumber), ex);
			}
		}

		public override string ReadLine()
		{
			// Every line counts, including blank ones that FillBuffer skips, so LineNumber stays
			// the physical line number of the last line read.
			++this.LineNumber;
			this.buffer = string.Empty;
			return base.ReadLine();
		}

		/// <summary>
		/// Gets the non whitespace from a string.
		/// </summary>
		/// <param name="s">The source string.</param>
		/// <param name="startIndex">The start index.</param>
		/// <returns>The part of the string starting at startIndex and ending at the first whitespace encountered.</returns>
		private static string GetNonWhite(string s, int startIndex)
		{
			int i = startIndex;
			bool isString = false;

			for (; i < s.Length; i++)
			{
				// Quotes toggle the in-string state, so whitespace inside them does not end the
				// field. "'a b' c" read from 0 gives "'a b'".
				if (s[i] == '\'')
				{
					isString = !isString;
				}

				if (!isString && char.IsWhiteSpace(s[i]))
				{
					break;
				}
			}

			return i > startIndex ? s.Substring(startIndex, i - startIndex) : string.Empty;
		}

		/// <summary>
		/// Skips any whitespace from a string.
		/// </summary>
		/// <param name="s">The source.</param>
		/// <param name="startIndex">The start index.</param>
		/// <returns>The index of the first non-whitespace character found.</returns>
		private static int SkipWhite(string s, int startIndex)
		{
			int i = startIndex;
			for (; i < s.Length && char.IsWhiteSpace(s[i]); i++)
			{
			}

			return i;
		}

		private void FillBuffer()
		{
			// A refill happens when no line is loaded or the position has reached the end. The
			// loop skips blank lines, and at end of stream the buffer stays empty.
			if (this.buffer == string.Empty || this.bufferPos == this.buffer.Length)
			{
				do
				{
					this.buffer = this.EndOfStream ? string.Empty : this.ReadLine().Trim();
				}
				while (this.buffer == string.Empty && !this.EndOfStream);

				this.bufferPos = 0;
			}
		}

		private void Initialize()
		{
			this.LineNumber = 0;
		}

		private string ReadField()
		{
			this.FillBuffer();

			// An empty buffer after a refill only happens at end of stream, and each numeric or
			// bool parse then fails on the empty field.
			if (this.buffer == string.Empty)
			{
				// EOF
				return string.Empty;
			}

			string str = GetNonWhite(this.buffer, this.bufferPos);
			if (!string.IsNullOrEmpty(str))
			{
				// Moves past the field and the whitespace after it, so bufferPos lands on the next
				// field or on buffer.Length, which triggers a refill next time.
				this.bufferPos = SkipWhite(this.buffer, this.bufferPos + str.Length);
				return str;
			}

			return str;
		}
	}
}
