/*
 * Checks that an id has GUID form. It does not derive from BasicIdValidator, so it applies no
 * reserved-character or length rules of its own beyond the pattern.
 */
using System;
using System.Text.RegularExpressions;

namespace OBBEBEX.One.Compute.Core.IdValidation
{
    public class GuidValidator : IIdValidator
    {
        private const int RegexTimeoutInMilliseconds = 250;

        public ValidationResult Validate(string id)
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
                // The pattern needs 32 hex digits in 8-4-4-4-12 groups, with optional hyphens and
                // an optional brace or parenthesis at either end. For example, 32 bare hex digits
                // pass.
                validId = Regex.IsMatch(id, @"^[{(]?[0-9A-F]{8}[-]?([0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase, matchTimeout);
            }
            catch (RegexMatchTimeoutException e)
            {
                validId = false;
                exception = e;
            }

            return new ValidationResult(validId, "The user Id must be a validly formatted GUID", exception);
        }
    }
}
