using System;
using System.Text.RegularExpressions;

namespace SesamWindManager.Helpers
{
	public static class InputCheck
	{

        /// <summary>
        /// This is the absolute threshold used by IsZero; SetTolerance changes it process-wide.
        /// </summary>
        static double mTolerance = 1.0e-5;

        public static double GetDirectionBetween0And359(double direction, int decimals = 1)
        {
            // The C# remainder keeps the sign, so a negative value is shifted up; for example -30
            // gives -30 and then 330. Rounding can still return 360, for example for 359.96.
            direction %= (360);

            if (direction < 0)
            {
                direction = 360 + direction;
            }

            return Math.Round(direction, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The sign is kept and the magnitude is reduced modulo 360, for example -370 gives -10 and
        /// 725 gives 5, rounded to one decimal.
        /// </summary>
        public static double GetDirectionBetweenMinus359And359(double direction)
        {
            if (direction < 0)
            {
                direction = -(Math.Abs(direction) % 360);
            }

            if (direction > 0)
            {
                direction %= (360);
            }

            return Math.Round(direction, 1, MidpointRounding.AwayFromZero);
        }

        public static bool IsInteger(string inputString)
        {
            /**********************
            check pass number: -123,123
            Negative integer regex is "^-[1-9]\d*$"
            Non-negative integer regex is "^[1-9]\d*|0$"
            **********************/
            return Regex.IsMatch(inputString, "^-?[1-9]\\d*$");
        }
        public static bool IsPositiveInt(string inputString)
        {
            /**********************
            check pass number: 123
            positive integer regex is "^[1-9]\d*$"
            **********************/
            return Regex.IsMatch(inputString, "^[1-9]\\d*$");
        }
        public static bool IsDouble(string inputString)
        {
            /**********************
            check pass numberic number, like 0.5, 1.2, -1.2. -0.1, 0, 12
            * Description of the integer and decimal segments
            [-\+]?    symbol + or - does not appear, or appears once
                \d+
                \.?   The end time of the integer may have a decimal point or no decimal point
                \d*  decimal separator may appear or not appear, or may appear multiple times
            |    represents or
            \.\d+:    the decimal separator onset
                .  matches a decimal point
            **********************/
            return Regex.IsMatch(inputString, "^([-\\+]?\\d+(\\.\\d*)?|\\.\\d+)$");
        }
        public static bool IsPositiveDouble(string inputString)
        {
            /**********************
            check pass number, like 0.5, 1.2
            positive decimal regex is "^[1-9]\d*\.\d*|0\.\d*[1-9]\d*$"
            **********************/
            return Regex.IsMatch(inputString, "^([1-9]\\d*\\.\\d*|0\\.\\d*[1-9]\\d*)$");
        }

        public static void SetTolerance(double tolerance)
        {
            mTolerance = tolerance;
        }

        public static bool IsDegree(string inputString)
        {
            // "0" is not accepted as positive, so it is allowed separately, matching the range
            // below.
            if (IsPositiveNumber(inputString) || inputString == "0")
            {
                double angle = Convert.ToDouble(inputString);
                if (angle >= 0 && angle < 360)
                {
                    return true;
                }
            }
            return false;
        }
        public static bool IsZero(double inputDouble)
        {
            if (Math.Abs(inputDouble) < mTolerance)
            {
                return true;
            }
            return false;
        }
        public static bool IsPositiveNumber(string inputString)
        {
            if (IsPositiveDouble(inputString) || IsPositiveInt(inputString))
            {
                return true;
            }
            return false;
        }
        public static bool OnlyEnglishLetters(string inputString)
        {
            return Regex.IsMatch(inputString, "^[A-Za-z]+$");
        }
        public static bool IsEmail(string inputString)
        {
            // This pattern is not anchored, so it matches any string that merely contains
            // something address-like.
            return Regex.IsMatch(inputString, "\\w+([-+.]\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*");
        }

    }
}
