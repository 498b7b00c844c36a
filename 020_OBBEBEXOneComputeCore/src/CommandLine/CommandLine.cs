using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;

namespace OBBEBEX.One.Compute.Core.CommandLine
{
  /// <summary>
  /// Parses -name, --name and /name arguments, with the value after '=' or ':' or in the next
  /// argument; a name given without a value becomes "true".
  /// </summary>
  public class CommandLine
  {
    public CommandLine(IEnumerable<string> arguments)
    {
      this.Parameters = new Dictionary<string, string>();

      // Splits off the leading dash or slash, then the name and value at the first '=' or ':'; for
      // example "--a=b" gives "", "a", "b".
      var splitter = new Regex("^-{1,2}|^/|=|:", RegexOptions.IgnoreCase);
      // Removes one pair of outer quotes, for example "\"x\"" becomes x.
      var remover = new Regex(@"^['""]?(.*?)['""]?$", RegexOptions.IgnoreCase);

      string currentName = null;

      foreach (var argument in arguments)
      {
        // A limit of 3 keeps later ':' or '=' inside the value, as in URLs.
        // Only an argument that starts with a dash or slash is split into a name; a dash before a
        // digit, or a path with a second slash before any '=' or ':', while a name is waiting is a
        // value. Anything else is a value.
        var parts = (argument.StartsWith("-", StringComparison.Ordinal) || argument.StartsWith("/", StringComparison.Ordinal)) && !(currentName != null && Regex.IsMatch(argument, @"^-\d|^/[^=:]*/"))
          ? splitter.Split(argument, 3)
          : new[] { argument };

        switch (parts.Length)
        {
          // Found a value (for the last parameter found (space separator))
          case 1:
            // A bare value with no name waiting is dropped.
            if (currentName != null)
            {
              // Only the first value of a repeated name is kept.
              if (!this.Parameters.ContainsKey(currentName))
              {
                parts[0] = remover.Replace(parts[0], "$1");
                this.Parameters.Add(currentName, parts[0]);
              }

              currentName = null;
            }

            break;
          // Found just a name
          case 2:
            // The last parameter is still waiting. With no value, set it to true.
            if (currentName != null && !this.Parameters.ContainsKey(currentName))
            {
              this.Parameters.Add(currentName, "true");
            }

            currentName = parts[1];
            break;
          // Found a name and value
          case 3:
            // The last parameter is still waiting. With no value, set it to true.
            if (currentName != null && !this.Parameters.ContainsKey(currentName))
            {
              this.Parameters.Add(currentName, "true");
            }

            currentName = parts[1];

            // Skip duplicates.
            if (!this.Parameters.ContainsKey(currentName))
            {
              parts[2] = remover.Replace(parts[2], "$1");
              this.Parameters.Add(currentName, parts[2]);
            }

            currentName = null;
            break;
        }
      }

      // In case a parameter is still waiting
      if (currentName != null)
      {
        if (!this.Parameters.ContainsKey(currentName))
        {
          this.Parameters.Add(currentName, "true");
        }
      }
    }

    public Dictionary<string, string> Parameters { get; }

    /// <summary>
    /// Throws KeyNotFoundException for a name that was not given.
    /// </summary>
    public string this[string name] => this.Parameters[name];

    #region Get value

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <param name="name">Name of the parameter.</param>
    /// <param name="defaultValue">The value returned if the parameter was not found.</param>
    /// <returns></returns>
    public string GetValue(string name, string defaultValue)
    {
      if (!this.Parameters.ContainsKey(name))
      {
        return defaultValue;
      }

      return this.Parameters[name];
    }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <param name="name">Name of the parameter.</param>
    /// <param name="defaultValue">The value returned if the parameter was not found.</param>
    /// <returns></returns>
    public bool GetValue(string name, bool defaultValue)
    {
      if (!this.Parameters.ContainsKey(name))
      {
        return defaultValue;
      }

      // Throws when the value is not "true" or "false" in any case.
      return Convert.ToBoolean(this[name]);
    }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <param name="name">Name of the parameter.</param>
    /// <param name="defaultValue">The value returned if the parameter was not found.</param>
    /// <returns></returns>
    public double GetValue(string name, double defaultValue)
    {
      if (!this.Parameters.ContainsKey(name))
      {
        return defaultValue;
      }

      return Double.Parse(this[name], CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <param name="name">Name of the parameter.</param>
    /// <param name="defaultValue">The value returned if the parameter was not found.</param>
    /// <returns></returns>
    public int GetValue(string name, int defaultValue)
    {
      if (!this.Parameters.ContainsKey(name))
      {
        return defaultValue;
      }

      // Parses with the current culture, unlike the double overload.
      return Int32.Parse(this[name]);
    }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <param name="name">Name of the parameter.</param>
    /// <param name="defaultValue">The value returned if the parameter was not found or could not be parsed.</param>
    /// <returns></returns>
    public T GetValue<T>(string name, T defaultValue) where T : struct
    {
      // Only enum types are accepted, even though the constraint allows any struct.
      if (!typeof(T).GetTypeInfo().IsEnum)
      {
        throw new ArgumentException("T must be an enumerated type");
      }

      string value;
      T result;
      // Case-insensitive; a value that cannot be parsed gives the default.
      if (this.Parameters.TryGetValue(name, out value) && Enum.TryParse(value, true, out result))
      {
        return result;
      }

      return defaultValue;
    }

    #endregion
  }
}
