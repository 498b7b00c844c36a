/*
 * Exception for task execution failures treated as fatal, carrying only a message.
 */
namespace OBBEBEX.One.TaskExecution
{
  public class FatalTaskExecutionException : TaskExecutionException
  {
    public FatalTaskExecutionException(string msg)
      : base(msg)
    {
    }
  }
}
