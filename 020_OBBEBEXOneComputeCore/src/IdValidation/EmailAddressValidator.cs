/*
 * Adds an email-format check on top of the basic id rules. The base validator runs first, so null
 * or empty input still throws. Ids that fail the basic rules return the base result unchanged.
 * Only ids that pass the basic rules reach the email pattern.
 */
using System;
using System.Text.RegularExpressions;

namespace OBBEBEX.One.Compute.Core.IdValidation
{
    public class EmailAddressValidator : BasicIdValidator
    {
        private const int RegexTimeoutInMilliseconds = 250;

        public override ValidationResult Validate(string id)
        {
            // Running the base check first keeps the length and reserved-character limits in
            // force; the email pattern alone does not cap length.
            ValidationResult result = base.Validate(id);

            if (!result.IsValid)
            {
                return result;
            }

            Exception exception = null;
            bool validId;
            try
            {
                // The match ignores case. The pattern takes a quoted or unquoted local part before
                // '@', then either a bracketed dotted-number literal or a dotted domain name. A
                // timeout counts as invalid.
                TimeSpan matchTimeout = TimeSpan.FromMilliseconds(RegexTimeoutInMilliseconds);
                // "Valid" email address as determined by .NET regex
                validId = Regex.IsMatch(id, @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=(?:[0-9a-z]|[^\x20-\x7E]))@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase, matchTimeout);
            }
            catch (RegexMatchTimeoutException e)
            {
                validId = false;
                exception = e;
            }

            return new ValidationResult(validId, "The user Id must be a validly formatted email address that does not exceed 1,024 characters long and additionally cannot contain the following reserved characters: '\\', '#', '%', '+', '/', '?', or control characters in the range U+0000 to U+001F or U+007F to U+009F.", exception);
        }
    }
}
