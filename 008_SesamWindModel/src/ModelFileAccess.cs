/*
 * Normalises the load factors and wave parameters of a wave/wind combination, which are strings
 * holding one or two semicolon-separated numbers, and reads those factors back as doubles.
 * CheckAndUpdateSomeDlcVariables rewrites each string field through
 * UpdateSemicolonSeparatedStringWithDoubles. That method parses with GetListOfEntriesAsDouble,
 * substitutes defaults, keeps at most two entries and reformats them in invariant culture. The
 * getters parse the gravity and buoyancy strings again and pick the first or last entry, so a run
 * with a second permanent load gets the second factor when two are given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
// ReSharper disable All

namespace SesamWindModel
{
    public static class ModelFileAccess
    {
        #region Constants

        /// <summary>
        /// Threshold below which the rounded environmental factor counts as zero; the string
        /// normaliser uses its own 1e-9 threshold instead.
        /// </summary>
        private const double ToleranceAroundZero = 1e-13;

        #endregion
        #region Helper methods
        private static bool IsZero(double value, double tolerance = ToleranceAroundZero)
        {
            return Math.Abs(value) < tolerance;
        }

        /// <summary>
        /// Rounds the environmental factor to 3 digits and formats the other factors, to remove fuss
        /// when we compare them
        /// </summary>
        /// <param name="combination"></param>
        public static void CheckAndUpdateSomeDlcVariables(
            SesamWindExtensionSetUpWaveWindCombination combination)
        {
            // An exception from any step leaves the fields not yet reached unchanged, and nothing
            // is reported to the caller.
            try
            {
                // Rounding
                double envr = Math.Round(combination.LoadFactorEnvironment, 3, MidpointRounding.AwayFromZero);
                // A factor that rounds to zero, e.g. 0.0004 to 0.000, is replaced by 1; 0.0005
                // rounds away from zero to 0.001 and is kept.
                combination.LoadFactorEnvironment = IsZero(envr, ToleranceAroundZero) ? 1 : envr;
                // Fix the others
                combination.LoadFactorGravity = UpdateSemicolonSeparatedStringWithDoubles(combination.LoadFactorGravity);
                combination.LoadFactorBuoyancy = UpdateSemicolonSeparatedStringWithDoubles(combination.LoadFactorBuoyancy);
                // Wave parameters use default 0, which also skips the zero replacement, so a 0
                // stays 0; up to eight decimals survive, e.g. 12.123456789 becomes 12.12345679.
                combination.WaveHeight = UpdateSemicolonSeparatedStringWithDoubles(combination.WaveHeight, 0, "{0:######0.########}");
                combination.ZeroCrossingPeriod = UpdateSemicolonSeparatedStringWithDoubles(combination.ZeroCrossingPeriod, 0, "{0:######0.########}");
                combination.Gamma = UpdateSemicolonSeparatedStringWithDoubles(combination.Gamma, 0, "{0:######0.########}");
                combination.WaveHeight2 = UpdateSemicolonSeparatedStringWithDoubles(combination.WaveHeight2, 0, "{0:######0.########}");
                combination.ZeroCrossingPeriod2 = UpdateSemicolonSeparatedStringWithDoubles(combination.ZeroCrossingPeriod2, 0, "{0:######0.########}");
                combination.Gamma2 = UpdateSemicolonSeparatedStringWithDoubles(combination.Gamma2, 0, "{0:######0.########}");
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Keeps the first maxLength characters; null, empty and short strings come back as given.
        /// </summary>
        private static string Truncate(this string value, int maxLength = 30)
        {
            try
            {
                if (string.IsNullOrEmpty(value) || value.Length <= maxLength) return value;
                return value.Substring(0, maxLength);
            }
            catch
            {
                return value;
            }
        }

        /// <summary>
        /// Replaces zero entries (and negative ones, if these are not allowed) by the default value,
        /// and on return sends out at most two entries, separated by a semicolon
        /// </summary>
        internal static string UpdateSemicolonSeparatedStringWithDoubles(string inputString, int defaultValue = 1, string numberFormat = "{0:######0.###}", int maximumNumberOfCharactersInNumber = 100, bool canBeNegative = true)
        {
            double MakeSureItIsNotNegativeIfThatIsRequired(double value)
            {
                // With canBeNegative false, a negative such as -2 becomes defaultValue; otherwise
                // the value passes through unchanged.
                return canBeNegative ? value : (value < 0) ? defaultValue : value;
            }

            double MakeSureItIsNotZero(double value)
            {
                // Values within 1e-9 of zero count as zero and become defaultValue; callers skip
                // this step when defaultValue is 0, so zeros stay zeros there.
                if (Math.Abs(value) < 1e-9)
                {
                    value = defaultValue;
                }
                return value;
            }
            try
            {
                // If nothing, 1.0 if defaultValue != 0, otherwise 0.0
                var doubles = GetListOfEntriesAsDouble(inputString, defaultValue);
                // The list is empty only when the trimmed text holds nothing but semicolons, e.g.
                // ";;", because any other input yields at least one entry; the result is then the
                // plain default, such as "1".
                if (doubles.Count <= 0)
                {
                    inputString = defaultValue.ToString();
                }
                // if two or more digits are specified, make it semicoloned with two entries in a string
                else if (doubles.Count >= 2)
                {
                    // Only the first two entries are used and later ones are dropped, e.g.
                    // "0;1.23456;7" with default 1 becomes "1;1.235".
                    string first = String.Format(CultureInfo.InvariantCulture, numberFormat,
                        MakeSureItIsNotNegativeIfThatIsRequired(
                            defaultValue == 0 ?
                                doubles.FirstOrDefault() :
                                MakeSureItIsNotZero(doubles.FirstOrDefault())));
                    string last =
                        String.Format(CultureInfo.InvariantCulture, numberFormat,
                            MakeSureItIsNotNegativeIfThatIsRequired(
                                defaultValue == 0
                                    ? doubles![1]
                                    : MakeSureItIsNotZero(doubles![1])));
                    // Each formatted number is cut to maximumNumberOfCharactersInNumber characters
                    // before the two are joined with a semicolon.
                    inputString = first.Truncate(maximumNumberOfCharactersInNumber) + ";"
                                                                                  + last.Truncate(
                                                                                      maximumNumberOfCharactersInNumber);
                }
                // And one entry is kept as a single entry
                else
                {
                    string first = String.Format(CultureInfo.InvariantCulture, numberFormat,
                        MakeSureItIsNotNegativeIfThatIsRequired(defaultValue == 0
                            ? doubles.FirstOrDefault()
                            : MakeSureItIsNotZero(doubles.FirstOrDefault())));
                    inputString =
                        first.Truncate(
                            maximumNumberOfCharactersInNumber);
                }
            }
            catch (Exception)
            {
            }

            // When parsing or formatting throws before the reassignment, the input string is
            // returned as it came in.
            return inputString;
        }

        public static List<double> GetListOfEntriesAsDouble(string entries, int defaultValue = 1)
        {
            void AddEntryAsDouble(string entry, List<double> doubles)
            {
                // A comma is taken as the decimal point and thousands separators are refused, so
                // "2,5" parses as 2.5; surrounding spaces are allowed by NumberStyles.Any, and
                // text that still fails to parse is stored as defaultValue.
                if (Double.TryParse(entry.Replace(',', '.'), NumberStyles.Any & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double value))
                {
                    doubles.Add(value);
                }
                else
                {
                    doubles.Add(defaultValue);
                }
            }

            try
            {
                var tmp = new List<double>();
                if (!String.IsNullOrEmpty(entries))
                {
                    entries = entries.Trim(); // Make sure no unwanted garbage is there
                    if (entries.Contains(';'))
                    {
                        // Empty pieces between semicolons are skipped, so "1;;2" gives two
                        // entries, not three.
                        foreach (var entry in entries.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            AddEntryAsDouble(entry, tmp);
                        }
                    }
                    else
                    {
                        AddEntryAsDouble(entries, tmp);
                    }
                }
                else
                {
                    // Null or empty input yields a single default entry rather than an empty list.
                    return new List<double>() { defaultValue };
                }

                return tmp;
            }
            catch (Exception)
            {
                return new List<double>() { defaultValue };
            }
        }

        public static double GetLastfBuo(SesamWindExtensionSetUpWaveWindCombination c)
        {
            // Last and first are the same entry when only one factor is given, so a single value
            // serves both kinds of run.
            return GetListOfEntriesAsDouble(c.LoadFactorBuoyancy).Last();
        }

        public static double GetFirstfBuo(SesamWindExtensionSetUpWaveWindCombination c)
        {
            return GetListOfEntriesAsDouble(c.LoadFactorBuoyancy).FirstOrDefault();
        }

        public static double GetLastfGrav(SesamWindExtensionSetUpWaveWindCombination c)
        {
            return GetListOfEntriesAsDouble(c.LoadFactorGravity).Last();
        }

        public static double GetFirstfGrav(SesamWindExtensionSetUpWaveWindCombination c)
        {
            return GetListOfEntriesAsDouble(c.LoadFactorGravity).FirstOrDefault();
        }

        public static double GetBuoyancyForThisRun(bool isUlsRunWithSecondPermLoad, SesamWindExtensionSetUpWaveWindCombination dlc)
        {
            // For example, with buoyancy "1.1;0.9" an ordinary run gets 1.1, and a run with
            // isUlsRunWithSecondPermLoad set gets 0.9.
            return !isUlsRunWithSecondPermLoad ? GetFirstfBuo(dlc) : GetLastfBuo(dlc);
        }
        public static double GetGravityForThisRun(bool isUlsRunWithSecondPermLoad, SesamWindExtensionSetUpWaveWindCombination dlc)
        {
            // Gravity follows the same first/last choice, e.g. "1;1.35" gives 1 for an ordinary
            // run and 1.35 for a run with the second permanent load.
            return !isUlsRunWithSecondPermLoad ? GetFirstfGrav(dlc) : GetLastfGrav(dlc);
        }

        #endregion
    }
}
