namespace GALDALOR.Commons.IO
{
	using System;
	using System.Globalization;
	using System.Text.RegularExpressions;

	public class WhitespaceParser
	{
		/// <summary>
		/// Whitespace matching regular expression
		/// </summary>
		private static readonly Regex RegexWhiteSpace = new Regex(@"\s+");

		/// <summary>
		/// Parses the specified input.
		/// </summary>
		/// <param name="input">The input.</param>
		/// <returns>System.String[].</returns>
		public static string[] Parse(string input)
		{
			// Trimming first keeps leading whitespace from producing an empty first element; an
			// all-whitespace input still yields one empty string.
			return RegexWhiteSpace.Split(input.Trim());
		}

		/// <summary>
		/// Parses to double.
		/// </summary>
		/// <param name="input">The input.</param>
		/// <returns>System.Double[].</returns>
		public static double[] ParseToDouble(string input)
		{
			return ParseToDouble(input, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Parses to double.
		/// </summary>
		/// <param name="input">The input.</param>
		/// <param name="provider">The provider.</param>
		/// <returns>System.Double[].</returns>
		public static double[] ParseToDouble(string input, IFormatProvider provider)
		{
			var vector = RegexWhiteSpace.Split(input.Trim());
			var number = new double[vector.Length];
			for (var i = 0; i < vector.Length; i++)
			{
				// Throws FormatException on any non-numeric token; thousands separators are not
				// accepted.
				number[i] = double.Parse(vector[i], NumberStyles.Float, provider);
			}

			return number;
		}
	}
}
