/*
 * Checks that an id is 1 to 1,024 characters long and contains none of the reserved characters or
 * control ranges. Null or empty input throws rather than returning an invalid result. Validate is
 * virtual so that stricter validators can layer further checks on top.
 */
using System;
using System.Text.RegularExpressions;

namespace OBBEBEX.One.Compute.Core.IdValidation
{
    public class BasicIdValidator : IIdValidator
    {
        private const int RegexTimeoutInMilliseconds = 250;

        public virtual ValidationResult Validate(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("Id can not be null or empty", nameof(id));
            }

            Exception exception = null;
            bool validId;
            try
            {
                TimeSpan matchTimeout = TimeSpan.FromMilliseconds(RegexTimeoutInMilliseconds);
                // For example "user_1" passes and "a/b" fails. If matching takes longer than 250
                // ms, the id is reported invalid and the timeout exception is attached.
                validId = Regex.IsMatch(id, @"^[^\\\\#%+/?\u0000-\u001F\u007F-\u009F]{1,1024}$", RegexOptions.None, matchTimeout);
            }
            catch (RegexMatchTimeoutException e)
            {
                validId = false;
                exception = e;
            }

            return new ValidationResult(validId, "The user Id must be a validly formatted string that does not exceed 1,024 characters long and additionally cannot contain the following reserved characters: '\\', '#', '%', '+', '/', '?', or control characters in the range U+0000 to U+001F or U+007F to U+009F.", exception);
        }
    }
}
