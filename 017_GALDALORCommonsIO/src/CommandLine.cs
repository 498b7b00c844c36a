/*
 * Parses command-line arguments into a name-to-value dictionary and offers typed lookups with
 * defaults. The constructor walks the arguments once and holds a pending name until a value
 * arrives. A name never followed by a value is stored as "true", and the first value stored for a
 * name wins over later ones.
 */
namespace GALDALOR.Commons.IO
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Text.RegularExpressions;

	public class CommandLine
	{
		public CommandLine(IEnumerable<string> arguments)
		{
			this.Parameters = new Dictionary<string, string>();

			// Splitting is limited to 3 parts, so "-a:b:c" gives "", "a", "b:c", while "-flag"
			// gives two parts and a bare word gives one.
			var splitter = new Regex(@"^-{1,2}|^/|=|:", RegexOptions.IgnoreCase);
			// Strips one optional quote from each end of a value.
			var remover = new Regex(@"^['""]?(.*?)['""]?$", RegexOptions.IgnoreCase);

			string parameter = null;

			foreach (var txt in arguments)
			{
				// While a name is pending, an argument is taken whole as its value unless it
				// starts with - or /. "-5" and slash paths like "/a/b" still count as values, so
				// "-x -5" stores x = "-5".
				var parts = (parameter != null && (!txt.StartsWith("-") && !txt.StartsWith("/") || Regex.IsMatch(txt, @"^-\d|^/[^=:]*/")))
					? new[] { txt }
					: splitter.Split(txt, 3);
				switch (parts.Length)
				{
					// Found a value (for the last parameter found (space separator))
					case 1:
						// A value with no pending name is dropped.
						if (parameter != null)
						{
							if (!this.Parameters.ContainsKey(parameter))
							{
								parts[0] = remover.Replace(parts[0], "$1");
								this.Parameters.Add(parameter, parts[0]);
							}

							parameter = null;
						}
						break;

					// Found a parameter name (with : or = separator)
					case 2:
						if ((parameter != null) && (!this.Parameters.ContainsKey(parameter)))
						{
							this.Parameters.Add(parameter, "true");
						}
						parameter = parts[1];
						break;

					// Found a parameter name with value (with : or = separator)
					case 3:
						if ((parameter != null) && (!this.Parameters.ContainsKey(parameter)))
						{
							this.Parameters.Add(parameter, "true");
						}
						parameter = parts[1];
						if (!this.Parameters.ContainsKey(parameter))
						{
							parts[2] = remover.Replace(parts[2], "$1");
							this.Parameters.Add(parameter, parts[2]);
						}
						parameter = null;
						break;
				}
			}

			// Stores a trailing name that has no value, such as a final "-v".
			if ((parameter != null) && (!this.Parameters.ContainsKey(parameter)))
			{
				this.Parameters.Add(parameter, "true");
			}
		}


		public Dictionary<string, string> Parameters { get; private set; }


		public string this[string name]
		{
			// Throws KeyNotFoundException for an absent name, whereas the GetValue overloads
			// return the given default.
			get { return this.Parameters[name]; }
		}

		public string GetValue(string name, string defaultValue)
		{
			if (!this.Parameters.ContainsKey(name))
			{
				return defaultValue;
			}
			return this.Parameters[name];
		}

		public bool GetValue(string name, bool defaultValue)
		{
			if (!this.Parameters.ContainsKey(name))
			{
				return defaultValue;
			}
			return Convert.ToBoolean(this[name]);
		}

		public double GetValue(string name, double defaultValue)
		{
			if (!this.Parameters.ContainsKey(name))
			{
				return defaultValue;
			}
			return double.Parse(this[name], CultureInfo.InvariantCulture);
		}

		public int GetValue(string name, int defaultValue)
		{
			if (!this.Parameters.ContainsKey(name))
			{
				return defaultValue;
			}
			return int.Parse(this[name]);
		}

		public T GetValue<T>(string name, T defaultValue)
			where T : struct , IConvertible
		{
			var type = typeof(T);
			if (!type.IsEnum)
			{
				throw new ArgumentException("T must be an enumerated type");
			}

			string value;
			if (this.Parameters.TryGetValue(name, out value))
			{
				T result;
				if (Enum.TryParse(value, true, out result))
				{
					return result;
				}
			}

			return defaultValue;
		}
	}
}
