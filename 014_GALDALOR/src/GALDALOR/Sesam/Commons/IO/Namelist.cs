namespace GALDALOR.Sesam.Commons.IO
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Text.RegularExpressions;

	/// <summary>
	/// Reads and writes a keyword-value list that opens with a name token and holds key = value
	/// pairs; keys are stored lower-case.
	/// </summary>
	public class Namelist
	{
		private readonly Dictionary<string, object> values;

		public Namelist()
		{
			this.values = new Dictionary<string, object>();
		}

		public string Name { get; set; }

		public IEnumerable<KeyValuePair<string, object>> Content
		{
			get
			{
				return this.values;
			}
		}

		public T Get<T>(string key)
		{
			// Throws if the key is missing or the stored value is not a T.
			return (T)this.values[key];
		}

		/// <summary>
		/// Returns a double value for a specified key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="defaultValue">The value to return if key does not exist.</param>
		/// <returns>The value corresponding to key, or defaultValue if key does not exist.</returns>
		public double GetDouble(string key, double defaultValue)
		{
			if (!this.values.ContainsKey(key))
			{
				return defaultValue;
			}

			return Convert.ToDouble(this.values[key], CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Values are split on whitespace; returns null when the key is missing and the default is
		/// null.
		/// </summary>
		public double[] GetDoubles(string key, string defaultValue)
		{
			string keys = this.GetString(key, defaultValue);

			if (keys == null)
			{
				return null;
			}

			string[] splitted = Regex.Split(keys, @"\s+");
			if (splitted.Length == 0)
			{
				return new double[0];
			}

			var arr = new double[splitted.Length];
			for (int i = 0; i < splitted.Length; i++)
			{
				arr[i] = Convert.ToDouble(splitted[i], CultureInfo.InvariantCulture);
			}

			return arr;
		}

		/// <summary>
		/// Returns an int value for a specified key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="defaultValue">The value to return if key does not exist.</param>
		/// <returns>The value corresponding to key, or defaultValue if key does not exist.</returns>
		public int GetInt(string key, int defaultValue)
		{
			if (!this.values.ContainsKey(key))
			{
				return defaultValue;
			}

			return Convert.ToInt32(this.values[key]);
		}

		public string GetString(string key, string defaultValue)
		{
			if (!this.values.ContainsKey(key))
			{
				return defaultValue;
			}

			// Surrounding single quotes are dropped from the value.
			return Convert.ToString(this.values[key]).Trim('\'');
		}

		public void Save(Stream stream)
		{
			using (var writer = new NamelistWriter(stream, this.Name))
			{
				foreach (KeyValuePair<string, object> pair in this.values)
				{
					// Dynamic binding picks the NamelistWriter overload for the value's run-time type.
					writer.Write(pair.Key, (dynamic)pair.Value);
				}

				writer.Close();
			}
		}

		public void Set(string key, object value)
		{
			this.values[key] = value;
		}

		/// <summary>
		/// Parses the specified text.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <returns>An <see cref="IEnumerable{T}"/> of strings representing the words in the text.</returns>
		private static IEnumerable<string> Parse(string text)
		{
			var list = new List<string>();
			int k = 0;
			var comentaryChars = " '!&\r\n=,".ToCharArray();
			// Splits text into words, skipping ! up to the end of the line and keeping quoted
			// strings whole with their quotes; & only ends a word, so &NAME gives the name. The last
			// character is never examined on its own.
			while (k + 1 < text.Length)
			{
				if (text[k] == '!')
				{
					int index = text.IndexOf('\n', k + 1);
					if (index < 0)
					{
						index = text.Length;
					}

					k = index + 1;
				}
				else if (text[k] == '\'')
				{
					int separatorIndex = text.IndexOf('\'', k + 1);
					if (separatorIndex < 0)
					{
						// An unclosed quote runs to the end of the text.
						separatorIndex = text.Length - 1;
					}

					if (separatorIndex - k + 1 > 0)
					{
						string word = text.Substring(k, separatorIndex - k + 1);
						list.Add(word);
					}

					k = separatorIndex + 1;
				}
				else
				{
					// Spaces, quotes, commas, equals signs and line breaks end a bare word and are
					// dropped, so "=" never reaches Load as a token.
					int spaceIndex = text.IndexOfAny(comentaryChars, k);
					if (spaceIndex < 0)
					{
						spaceIndex = text.Length;
					}

					if (spaceIndex - k > 0)
					{
						string word = text.Substring(k, spaceIndex - k);
						if (word.Length > 0)
						{
							list.Add(word);
						}
					}

					k = spaceIndex + 1;
				}
			}

			return list.ToArray();
		}

		/// <summary>
		/// Collapses each run of spaces to one space.
		/// </summary>
		private static string RemoveExcessiveSpaces(string value)
		{
			while (true)
			{
				int k = value.IndexOf("  ", StringComparison.OrdinalIgnoreCase);
				if (k < 0)
				{
					break;
				}

				value = value.Remove(k, 1);
			}

			return value;
		}

		private void Add(string key, object value)
		{
			if (key == null)
			{
				return;
			}

			if (value is string)
			{
				value = RemoveExcessiveSpaces(value as string);
			}

			key = key.ToLower();
			// The first value for a key wins; later duplicates are ignored.
			if (!this.values.ContainsKey(key))
			{
				this.values.Add(key, value);
			}
		}

		/// <summary>
		/// Loads data from stream.
		/// </summary>
		/// <param name="stream">The stream.</param>
		public void Load(Stream stream)
		{
			this.values.Clear();
			this.Name = null;

			using (var reader = new StreamReader(stream))
			{
				// The first non-comment token becomes Name; each word starting with a letter then
				// starts a new key and flushes the previous one.
				IEnumerable<string> stokens = Parse(reader.ReadToEnd());

				string key = null;
				string value = null;
				bool isEquals = false;

				foreach (string token in stokens)
				{
					if (IsComment(token))
					{
						continue;
					}

					if (this.Name == null)
					{
						this.Name = token;
					}
					else if (token == "=")
					{
						isEquals = true;
					}
					else if (ParseBool(token))
					{
						value = token;
						this.Add(key, value);
					}
					else
					{
						if (IsKey(token) && !isEquals)
						{
							this.Add(key, value);
							key = token;
							value = string.Empty;
						}

						if (IsString(token) || ParseBool(token))
						{
							if (value != null)
							{
								if (value.Length > 0)
								{
									value += " ";
								}

								value += token;
							}

							isEquals = false;
						}

						if (IsNumber(token))
						{
							if (value != null)
							{
								if (value.Length > 0)
								{
									value += " ";
								}

								value += token;
							}

							isEquals = false;
						}
					}
				}

				// Flushes the last key; a null key from an empty list is ignored by Add.
				this.Add(key, value);
			}
		}

		private static bool ParseBool(string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return false;
			}

			s = s.ToLower();
			return s == "t" || s == "f" || s == ".true." || s == ".false.";
		}

		private static bool IsComment(string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return false;
			}

			return s[0] == '!';
		}

		private static bool IsKey(string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return false;
			}

			return char.IsLetter(s[0]);
		}

		private static bool IsNumber(string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return false;
			}

			// A word starting with a digit, a minus sign or a dot counts as a number.
			return char.IsNumber(s[0]) || char.IsDigit(s[0]) || s[0] == '-' || s[0] == '.';
		}

		private static bool IsString(string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return false;
			}

			return s[0] == '\'';
		}
	}
}
