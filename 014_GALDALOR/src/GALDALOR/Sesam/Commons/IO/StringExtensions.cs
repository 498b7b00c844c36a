namespace GALDALOR.Sesam.Commons.IO
{
	using System.Collections;
	using System.Text;

	/// <summary>
	/// Provides extension methods for built-in string classes.
	/// </summary>
	public static class StringExtensions
	{
		/// <summary>
		/// Creates a list of items and joins them into a string, separated by the <c>separator</c>.
		/// </summary>
		/// <param name="items">The items to create the list of.</param>
		/// <param name="separator">The separator to splits the items by (optional).</param>
		/// <returns>A list of all of the specified items.</returns>
		public static string ListToString(this IEnumerable items, string separator = ", ")
		{
			var sb = new StringBuilder();

			foreach (object item in items)
			{
				if (sb.Length > 0)
				{
					sb.Append(separator);
				}

				sb.Append(item);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Pad both left and right with spaces so to center the string.
		/// </summary>
		/// <param name="input">The source string.</param>
		/// <param name="width">The width.</param>
		/// <returns>A new string, or input if the length of input already exceeds the width specified.</returns>
		public static string PadCenter(this string input, int width)
		{
			int strLen = input.Length;
			if (strLen >= width)
			{
				return input;
			}

			// Extra space goes to the right; for example "ab" at width 5 gives " ab  ".
			return input.PadLeft((width + strLen) / 2).PadRight(width);
		}

		public static string Repeat(this string input, int n)
		{
			// A negative n throws from the StringBuilder capacity.
			var builder = new StringBuilder(input.Length * n);
			for (int i = 0; i < n; ++i)
			{
				builder.Append(input);
			}

			return builder.ToString();
		}
	}
}
