// Stand-in for the Sesam Insight web API client's error (SesamInsight.Explore.WebApi.Client): the
// HTTP status the in-process service answers with.
using System;

namespace SesamInsight.Explore.WebApi.Client.Client
{
    /// <summary>
    /// A call the service refused; the error code is the HTTP status (401 not signed in, 404 not
    /// found).
    /// </summary>
    public class ApiException : Exception
    {
        public ApiException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }
}
