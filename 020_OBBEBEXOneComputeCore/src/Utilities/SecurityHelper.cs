using System;
using System.Text.RegularExpressions;

namespace OBBEBEX.One.Compute.Core.Utilities
{
    public static class SecurityHelper
    {
        internal const string RedactedStringIndicator = "[redacted]";

        public static string CreateLogSafeBlobContainerUrl(string blobContainerUrl)
        {
            if (string.IsNullOrEmpty(blobContainerUrl))
            {
                throw new ArgumentNullException(nameof(blobContainerUrl));
            }

            // Keeps "&sig=" and the next four characters and drops everything after them; a
            // signature that is first in the query, after "?", is not matched.
            var re = new Regex(@"(\&sig=.{4}).*$");
            // Only the first match is replaced.
            blobContainerUrl = re.Replace(blobContainerUrl, @"$1" + RedactedStringIndicator, 1);
            return blobContainerUrl;
        }
    }
}
