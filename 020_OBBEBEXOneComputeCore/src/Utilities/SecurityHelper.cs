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

            // Keeps "?sig=" or "&sig=" (in any case) and the next four characters and drops
            // everything after them.
            var re = new Regex(@"([?&]sig=.{4}).*$", RegexOptions.IgnoreCase);
            // Only the first match is replaced.
            blobContainerUrl = re.Replace(blobContainerUrl, @"$1" + RedactedStringIndicator, 1);
            return blobContainerUrl;
        }
    }
}
