/*
 * Abstract base for API error descriptions, holding an integer status code, its description text
 * and an optional message, all fixed at construction.
 */
namespace OBBEBEX.One.Compute.Core.PlatformClient.ApiErrors
{
    public abstract class ApiErrorInfo
    {
        protected ApiErrorInfo(int statusCode, string statusDescription, string message = null)
        {
            StatusCode = statusCode;
            StatusDescription = statusDescription;
            Message = message;
        }

        public int StatusCode { get; }
        public string StatusDescription { get; }
        public string Message { get; }
    }
}
