namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// Names shared by the program and the cloud jobs it starts.
    /// </summary>
    public static class CommonConstants
    {
        // The names of the user properties stored with a cloud job; callers use them through nameof.
        public const string JobDescription = nameof(JobDescription);

        public const string TimeStampedWorkspaceName = nameof(TimeStampedWorkspaceName);
    }
}
