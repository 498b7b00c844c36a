using System;
using System.Text.RegularExpressions;

namespace OBBEBEX.One.Compute.StorageLibrary.MessageQueue
{
    /// <summary>
    /// Utility class for common queue operations.
    /// </summary>
    public static class MessageQueueHelper
    {
        /// <summary>
        /// Returns a valid queue name based on the job ID and input name. This removes invalid 
        /// characters, and truncates the queue name if it is too long.
        /// </summary>
        /// <param name="messageQueue"></param>
        /// <param name="jobId"></param>
        /// <returns></returns>
        public static string GetJobMessageQueueName(string messageQueue, string jobId)
        {
            // Example: ("Work", "Job_42!") gives "work-job42".
            string queueName = (messageQueue + "-" + jobId).ToLower();

            queueName = Regex.Replace(queueName, "[^0-9a-z-]+", string.Empty);
            queueName = Regex.Replace(queueName, "[-]+", "-");
            queueName = queueName.TrimStart('-');
            queueName = queueName.TrimEnd('-');
            // Cut to at most 63 characters after hyphens are collapsed and trimmed.
            queueName = queueName.Substring(0, Math.Min(queueName.Length, 63));

            // A GUID string is 36 lowercase hex digits and hyphens, so the fallback always meets
            // the minimum length.
            if (queueName.Length < 3)
            {
                // Name too short, we make it longer by adding a GUID
                queueName = Guid.NewGuid().ToString();
            }

            return queueName;
        }
    }
}
